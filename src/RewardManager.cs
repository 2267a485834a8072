using UnityEngine;

/// <summary>
/// Manages rewards (Box, Ruby, etc.)
/// </summary>
public class RewardManager : Singleton<RewardManager>
{
    /// <summary>
    /// Prefab of the reward (ruby).
    /// </summary>
    [SerializeField] private Ruby rubyPrefab;

    /// <summary>
    /// The instance of Box.
    /// </summary>
    [SerializeField] private Box box;

    /// <summary>
    /// The pool of Ruby.
    /// </summary>
    private Pool<Ruby> rubyPool;

    [SerializeField] private int startPoolSize = 4;


    /// <summary>
    /// Returns the instance of Box.
    /// </summary>
    public Box Box
    {
        get
        {
            box.OnGet();
            return box;
        }
    }

    /// <summary>
    /// Gets a prefab of a ruby.
    /// </summary>
    /// <returns>A ruby instance.</returns>
    public GameReward.Reward GetRuby()
    {
        if (rubyPool == null)
            rubyPool = new Pool<Ruby>(rubyPrefab, startPoolSize);
        return rubyPool.Get();
    }

    /// <summary>
    /// Puts the reward instance to the pool.
    /// </summary>
    /// <param name="instance">Instance to pool.</param>
    public void PutRuby(Ruby instance)
    {
        rubyPool.Put(instance);
    }
}
