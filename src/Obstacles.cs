/*
 * Fills rings of walls on a point budget that grows with the current level, moves the group to a
 * given position, raises it, and then moves the active rows each frame until a bullet hits a wall.
 * Enable charges points as follows: the first row activation costs putWallPoints, each later one
 * costs activateAnotherRowPoints plus a random movement's cost, and each wall on an already active
 * row costs putWallPoints. Disable lowers the group and clears rows afterward, while a restart
 * clears them immediately. A resume event restarts rotation, and theme changes repaint only active
 * rows.
 */
using UnityEngine;

public class Obstacles : Singleton<Obstacles>
{
    /// <summary>
    /// Object containing all walls to collide.
    /// </summary>
    [SerializeField] private WallsLine[] wallRows;
    [SerializeField] private ObstacleAnimator animator;

    private bool isRotating;

    #region Settings

    [Header("Settings")] [SerializeField] private int putWallPoints = 10;
    [SerializeField] private int activateAnotherRowPoints = 20;
    [Range(0f, 1f)] [SerializeField] private float maxRowOccupancy = 0.5f;
    [SerializeField] private float maxOverallOccupancy = 1;
    [Range(0f, 1f)] [SerializeField] private float randomness = 0.5f;

    #endregion

    #region Private methods

    protected override void Awake()
    {
        base.Awake();

        BulletsManager.Instance.EventOnBulletHitWall += OnBulletHitWall;
        InputManager.Instance.EventOnRestartGame += OnReset;
        ColorThemeManager.Instance.EventOnColorThemeChanged += OnColorThemeChanged;
        FinalMenuController.Instance.EventOnResumeGame += OnResumeGame;
    }

    private void Start()
    {
        // The row setter converts this fraction into an arc length of that row's ring.
        foreach (var wallRow in wallRows)
            wallRow.MaxOccupancy = maxRowOccupancy;
    }

    /// <summary>
    /// Sums the normalized fill of active rows. Each row is capped at maxRowOccupancy, so several
    /// rows can together reach maxOverallOccupancy.
    /// </summary>
    private float OverallOccupancy()
    {
        float overallOccupancy = 0;

        foreach (var wallRow in wallRows)
            if (wallRow.Active)
                overallOccupancy += wallRow.NormalizedOccupancy;

        return overallOccupancy;
    }

    #endregion


    #region Public methods

    /// <summary>
    /// Puts walls on their well-known position.
    /// </summary>
    /// <param name="position">Position of the obstacle. Must be the position of the bridge.</param>
    public void Enable(Vector3 position)
    {
        int points = Game.Instance.CurrentLevel;
        // Level 10, randomness 0.5 and Random.value 0.6 give 10 + (int)3 = 13 points.
        points += (int)(Random.value * randomness * points);

        bool isFirst = true;

        // Ends when points run out, the overall cap is reached, or no row can accept a wall.
        while (points > 0)
        {
            float overallOccupancy = OverallOccupancy();
            if (overallOccupancy >= maxOverallOccupancy)
                break;

            // CanPutWall also reserves a wall on each row it tests. The remaining overall capacity
            // limits which walls fit, and -1 means no row qualified.
            int wallRowIndex = wallRows.GetRandomByParameter(r => r.CanPutWall(maxOverallOccupancy - overallOccupancy));

            if (wallRowIndex != -1)
            {
                WallsLine wallRow = wallRows[wallRowIndex];

                // isFirst tracks the first activation in this call. With 13 points, that
                // activation leaves 3 before the movement cost is taken.
                if (!wallRow.Active)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        points -= putWallPoints;
                    }
                    else
                        points -= activateAnotherRowPoints;

                    wallRow.Active = true;
                    // The movement is chosen with the points left after the activation charge, and
                    // then its cost is deducted.
                    wallRow.Movement = MovementsManager.Instance.GetRandomMovement(points, out int cost);
                    points -= cost;
                }
                else
                    points -= putWallPoints;

                // The reserved wall is placed even if this iteration drove points to zero or
                // below; the loop then stops.
                wallRow.PutNextWall(ColorThemeManager.Instance.CurrentTheme.obstaclesColor);
            }
            else
                break;
        }

        transform.position = position;
        // Row movement starts only once the rise has finished.
        animator.EnableAnimation(() => isRotating = true);
    }

    public void Disable()
    {
        isRotating = false;
        // Rows are cleared in the callback, after the lowering completes.
        animator.DisableAnimation(OnReset);
    }

    private void OnReset()
    {
        foreach (var wallRow in wallRows)
        {
            if (wallRow.Active)
            {
                wallRow.OnReset();
                wallRow.Active = false;
            }
        }
    }

    #endregion

    private void Update()
    {
        if (!isRotating)
            return;

        foreach (var wallRow in wallRows)
        {
            if (wallRow.Active)
                wallRow.Upd();
        }
    }

    /// <summary>
    /// Inactive rows are painted when PutNextWall places their walls.
    /// </summary>
    private void OnColorThemeChanged(ColorTheme theme)
    {
        foreach (var wallsLine in wallRows)
        {
            if (wallsLine.Active)
                wallsLine.Paint(theme.obstaclesColor);
        }
    }

    private void OnBulletHitWall()
    {
        isRotating = false;
    }

    private void OnResumeGame()
    {
        isRotating = true;
    }

    public WallsLine[] WallsRows
    {
        get { return wallRows; }
    }
}
