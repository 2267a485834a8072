using System;
using UnityEngine;

/// <summary>
/// This class controls the reward (usually box). Manages its states and properties.
/// </summary>
public abstract class Reward : MonoBehaviour, IPoolable
{
    [Header("Settings")] [SerializeField] private int minHardness = 3;
    [SerializeField] private float hardnessRandomness = 0.5f;
    private int currentHanrdness;

    #region Implementations of IPoolable

    public abstract void Pool();

    public virtual void OnGet()
    {
        gameObject.SetActive(true);

        Amount = currentHanrdness = CalculateHardness();
    }

    public void OnPut()
    {
        gameObject.SetActive(false);
    }

    #endregion

    #region Events

    public abstract event Action EventOnOpened;

    #endregion

    #region Public methods

    public int CurrentHardness
    {
        get { return currentHanrdness; }
    }

    /// <summary>
    /// Handles the shot with the given power.
    /// </summary>
    /// <param name="power">Power of the attack.</param>
    public void OnShot(int power)
    {
        currentHanrdness -= power;

        if (currentHanrdness > 0)
            OnShot();
        else
            OnOpen();
    }

    public int CalculateHardness()
    {
        return currentHanrdness = minHardness + (int) (UnityEngine.Random.value * hardnessRandomness * minHardness);
    }

    #endregion

    #region Protected methods

    protected abstract void OnShot();

    protected abstract void OnOpen();

    #endregion

    /// <summary>
    /// Reward of the current instance.
    /// </summary>
    public int Amount { get; private set; }
}
