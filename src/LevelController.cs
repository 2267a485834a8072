/*
 * HUD for the level number, the score and a row of island indicators. When a level is generated,
 * the pool supplies one indicator per island in the inactive colour and hides any surplus. Each
 * end-of-island transition colours the next indicator active, and a restart turns them back to the
 * inactive colour. SimplePool hands out its instances in list order on each refill pass, so the
 * visible indicators always form a prefix of its list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] Image islandTogglePrefab = null;
    [SerializeField] RectTransform layout = null;
    [SerializeField] Text level = null;
    [SerializeField] Text score = null;

    [Header("Settings")]
    [SerializeField] Color inactiveColor = default;
    [SerializeField] Color activeColor = default;

    SimplePool<Image> pool;
    bool isInitialized;

    int nextIsland;

    void Awake()
    {
        Singleton<LevelGenerator>.Instance.EventOnLevelGenerated += OnLevelGenerated;
        Singleton<InputManager>.Instance.EventOnRestartGame += OnLevelReset;
        Singleton<Level>.Instance.EventOnEndIslandTransition += ActivateNextIsland;

        Singleton<Game>.Instance.EventOnLevelChanged += OnLevelChanged;
        Singleton<Game>.Instance.EventOnScoreChanged += OnScoreChanged;
    }

    private void Start()
    {
        // The level event fires only on change, so the current level is read once here to fill the
        // label.
        OnLevelChanged(Singleton<Game>.Instance.CurrentLevel);
    }

    private void OnScoreChanged(int newScore)
    {
        score.text = newScore.ToString();
    }

    /// <summary>
    /// nextIsland is reset to 0 on generation and on restart. pool is null until the first level is
    /// generated, so this must not run before that.
    /// </summary>
    void ActivateNextIsland()
    {
        pool.Instances[nextIsland++].color = activeColor;
    }

    void OnLevelGenerated(int levelLength)
    {
        // The pool is created lazily on the first generated level.
        if (!isInitialized) Initialize();

        nextIsland = 0;

        // A pool of 5 with levelLength 3 reuses 3 indicators and hides 2; with levelLength 7 it
        // reuses all 5 and creates 2 more.
        pool.OnStartPooling();
        for (int i = 0; i < levelLength; i++)
        {
            pool.Get().color = inactiveColor;
        }
        pool.OnEndPooling();

    }

    void Initialize()
    {
        // The method group resolves to this class's parameterless Instantiate, so every indicator
        // is a prefab copy parented under layout. The pool starts with 5 indicators.
        pool = new SimplePool<Image>(Instantiate, 5);
        isInitialized = true;
    }

    Image Instantiate()
    {
        var t = Instantiate(islandTogglePrefab);

        t.rectTransform.SetParent(layout);

        return t;
    }

    public void OnLevelReset()
    {
        nextIsland = 0;

        for(int i = 0; i < pool.Instances.Count; i++)
        {
            // Active indicators fill a prefix of the list, so the first inactive one ends the run.
            if (!pool.Instances[i].gameObject.activeSelf) break;
            pool.Instances[i].color = inactiveColor;
        }
    }

    void OnLevelChanged(int newLevel)
    {
        level.text = string.Format("LEVEL {0}", newLevel);
    }
}

/// <summary>
/// Reuses instances in list order per pass. OnStartPooling rewinds, each Get activates the next
/// instance (or creates one when the list is exhausted), and OnEndPooling deactivates everything
/// not handed out in that pass.
/// </summary>
public class SimplePool<T> where T : MonoBehaviour
{
    List<T> instances = new List<T>();
    /// <summary>
    /// Number of instances handed out since the last OnStartPooling; this is also the index that
    /// the next Get returns.
    /// </summary>
    int lastActive;
    System.Func<T> instantiate;

    public SimplePool(System.Func<T> instantiate, int startCount)
    {
        this.instantiate = instantiate;
        for (int i = 0; i < startCount; i++)
        {
            instances.Add(instantiate());
        }
    }

    public List<T> Instances => instances;

    public T Get()
    {
        T tmp = null;

        if (lastActive < instances.Count) tmp = instances[lastActive];
        else
        {
            tmp = instantiate();
            instances.Add(tmp);
        }

        lastActive++;
        tmp.gameObject.SetActive(true);

        return tmp;
    }

    public void OnStartPooling()
    {
        lastActive = 0;
    }

    public void OnEndPooling()
    {
        // Starting at lastActive hides exactly the instances this pass did not use.
        for (int i = lastActive; i < instances.Count; i++)
        {
            instances[i].gameObject.SetActive(false);
        }
    }
}
