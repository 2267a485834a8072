/*
 * Manages a tower of stacked pooled elements that bullets destroy from the bottom upward, with a
 * reward object placed on top. Build grows or shrinks the stack to the requested count, resets
 * each element's transform, reactivates destroyed ones and runs a generator over the list before
 * starting the animator. OnBulletHit advances lastActive, the count of elements destroyed from the
 * bottom, and passes any leftover hits to the reward. Count is the stack height and lastActive
 * marks the lowest surviving element; elements past Count stay in the list, inactive, for reuse.
 * Paint may run before Start, so both it and Start initialize lazily.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Tower : PoolableMonoBehaviour
{
    public TowerAnimatior Animator { get { return animator; } }

    public event Action<int> EventOnTowerCountChanged;
    public event Action EventOnTowerDestroyed;

    public int Count { get; private set; }

    /// <summary>
    /// The highest active piece.
    /// </summary>
    public TowerElement TopElement { get { return elements[Count - 1]; } }

    /// <summary>
    /// Hits still needed to clear the tower: surviving elements plus the reward's hardness, clamped
    /// at zero.
    /// </summary>
    public int BulletsCapacity
    {
        get 
        {
            int result = Count - lastActive + reward.CurrentHardness;
            if (result < 0)
            {
                return 0;
            }
            return result;
        }
    }

    /// <summary>
    /// Assumes every element shares the base element's height; Build uses this to place the reward
    /// on top.
    /// </summary>
    public float Height { get { return baseElement.transform.localScale.y * Count; } }

    [Header("References")]
    [SerializeField]
    private TowerElement baseElement;
    [SerializeField]
    private Mesh originalMesh;
    [SerializeField]
    private TowerGenerationBehaviour[] generators;
    [SerializeField]
    private TowerAnimatior animator;
    [Header("Debug")]
    [SerializeField]
    private TowerGenerationBehaviour debugGenerator;

    private Pool<TowerElement> pool;
    private List<TowerElement> elements;
    /// <summary>
    /// Number of elements destroyed so far, counted from index 0; elements below it are inactive
    /// until Enable.
    /// </summary>
    private int lastActive = 0;
    private Vector3 originPostion;
    private float moveDownTime = 0.0f;
    private GameReward.Reward reward;
    private Color32 oddColor;
    private Color32 evenColor;
    private MeshPainter oddMesh;
    private MeshPainter evenMesh;
    private TowerGenerationBehaviour currentGenerator;
    private bool isInitialized = false;

    public const float towerRadius = 0.30f;

    private void Start()
    {
        if (!isInitialized)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        // The animator reports a count that leaves out the reward, so its hardness is added before
        // the event is raised again.
        animator.EventOnTowerCountChanged += (int count) =>
        {
            if (EventOnTowerCountChanged != null)
            {
                EventOnTowerCountChanged(count + reward.CurrentHardness);
            }
        };

        // Two separate mesh copies let odd and even rows be recolored without touching the shared
        // original mesh.
        oddMesh = new MeshPainter(UnityEngine.Object.Instantiate(originalMesh));
        evenMesh = new MeshPainter(UnityEngine.Object.Instantiate(originalMesh));

        isInitialized = true;
    }

    public void Build(Vector3 position, int newCount, GameReward.Reward reward)
    {
        // A debug generator, when assigned, replaces the random pick; the choice is stored so
        // Rebuild reuses it.
        currentGenerator = debugGenerator != null ? debugGenerator : generators.GetRandom();
        Build(position, currentGenerator, newCount, reward);
    }

    private void Build(Vector3 position, TowerGenerationBehaviour generator, int newCount, GameReward.Reward reward)
    {
        transform.position = position;
        originPostion = position;

        if (elements == null)
        {
            elements = new List<TowerElement>();
        }

        if (pool == null)
        {
            pool = new Pool<TowerElement>(baseElement, 45);
        }

        if (Count < newCount)
        {
            AddTower(elements, newCount);
        }
        else if (Count > newCount)
        {
            CutTower(elements, newCount);
            // lastActive is clamped so that Enable does not reactivate elements above newCount
            // that CutTower just turned off.
            if (lastActive > newCount)
            {
                lastActive = newCount;
            }
        }

        // Setting the default values
        for (int i = 0; i < newCount; ++i)
        {
            var point = elements[i].transform;

            point.localPosition = baseElement.transform.localPosition;
            point.localRotation = baseElement.transform.localRotation;
            point.localScale = baseElement.transform.localScale;
        }

        // Enable must run after the resize and before the generator, so destroyed elements are
        // active again and lastActive is back to 0.
        Enable();

        generator.GenerateRandom(elements, baseElement);

        this.reward = reward;
        reward.transform.SetParent(this.transform);
        reward.transform.localPosition = new UnityEngine.Vector3(0.0f, Height, 0.0f);

        animator.StartAnimation();
    }

    public void Rebuild(UnityEngine.Vector3 position, int newCount, GameReward.Reward reward)
    {
        Build(position, currentGenerator, newCount, reward);
    }

    internal bool CheckCollisionWithBullet(Bullet bullet)
    {
        // Compares horizontal (XZ) distance only, reduced by half the bullet's Z scale, with the
        // fixed tower radius.
        return ((transform.position - bullet.transform.position).ToXZ().magnitude - bullet.transform.localScale.z / 2) < Tower.towerRadius;
    }

    private void MoveDownElements(int elementIndex)
    {
        if (elementIndex < Count)
        {
            var t = elements[elementIndex].transform;
            
            // Moves the tower down by the height of the top of the given element above the origin,
            // which is the total height of the destroyed block.
            animator.MoveDown(t.position.y - originPostion.y + t.localScale.y);
            if (elementIndex + 1 == Count && EventOnTowerDestroyed != null)
            {
                EventOnTowerDestroyed();
            }
        }

    }

    public void OnBulletHit(int elementsCutCount)
    {
        // Example: Count 10, lastActive 8, cut 5 gives 13, clamped to 10; elements 8 and 9 are
        // destroyed, MoveDownElements(9) raises the destroyed event, and the reward receives 5 + 8
        // - 10 = 3.
        int newActive = elementsCutCount + lastActive;
        bool spillsIntoReward = newActive > Count;

        if (spillsIntoReward)
        {
            newActive = Count;
        }
        
        // Once the tower is fully destroyed nothing is moved, and every hit goes to the reward.
        if (lastActive < Count)
        {
            for (int i = lastActive; i < newActive; ++i)
            {
                DestroyElement(i);
            }

            MoveDownElements(newActive - 1);
        }

        if (spillsIntoReward)
        {
            // Uses the unclamped sum, so the reward gets only the hits that went past the top
            // element.
            reward.OnShot(elementsCutCount + lastActive - Count);
        }

        lastActive = newActive;

        if (EventOnTowerCountChanged != null)
        {
            EventOnTowerCountChanged(BulletsCapacity);
        }
    }

    private void DestroyElement(int index)
    {
        elements[index].OnHit();
        elements[index].Active = false;
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Enable()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < lastActive; ++i)
        {
            elements[i].Active = true;
        }

        lastActive = 0;
    }

    private void CutTower(List<TowerElement> list, int to)
    {
        for (int i = Count; i > to; --i)
        {
            list[i-1].Active = false;
        }

        Count = to;
    }

    /// <summary>
    /// Reuses elements already in the list where it can and takes new ones from the pool only past
    /// its end.
    /// </summary>
    private void AddTower(List<TowerElement> list, int to)
    {
        for (int i = Count; i < to; ++i)
        {
            if (i < elements.Count)
            {
                elements[i].Active = true;
            }
            else
            {
                var te = GetNewTowerElement(i);

                list.Add(te);
                te.transform.SetParent(this.transform);
            }

            // Even indices get evenColor and odd ones oddColor, matching the parity rule in Paint
            // and GetNewTowerElement.
            elements[i].Color = i % 2 == 0 ? evenColor : oddColor;
        }

        Count = to;
    }

    /// <summary>
    /// Also recolors the shared odd and even meshes, so pooled elements created later pick up the
    /// new colors.
    /// </summary>
    public void Paint(UnityEngine.Color32 odd, UnityEngine.Color32 even)
    {
        if (!isInitialized)
        {
            Initialize();
        }

        oddColor = odd;
        evenColor = even;

        oddMesh.Color = odd;
        evenMesh.Color = even;

        for (int i = 0; i < Count; ++i)
        {
            elements[i].Color = i % 2 == 0 ? evenColor : oddColor;
        }
    }

    private TowerElement GetNewTowerElement(int index)
    {
        var te = pool.Get();

        bool isEven = index % 2 == 0;
        // A mesh is set only when an element is first created; since its index in the list never
        // changes, its parity stays right.
        te.Mesh = isEven ? evenMesh.Mesh : oddMesh.Mesh;

        return te;
    }
}
