/*
 * Creates one instance of each tower prefab on the first GetRandomTower call and returns a random
 * one of those instances on every call. A theme change repaints each created tower with the
 * theme's odd and even colours.
 */
using UnityEngine;

/// <summary>
/// Хранит башни уровня и перекрашивает их по цветовой схеме
/// </summary>
public class TowerManager : Singleton<TowerManager>
{
    [SerializeField] private Tower[] towerPrefabs;

    private Tower[] towers;

    protected override void Awake()
    {
        base.Awake();

        ColorThemeManager.Instance.EventOnColorThemeChanged += OnColorThemeChanged;
    }

    public Tower GetRandomTower()
    {
        if (towers == null)
        {
            towers = new Tower[towerPrefabs.Length];
            for (int i = 0; i < towers.Length; i++)
            {
                towers[i] = Instantiate(towerPrefabs[i]);
            }
        }

        return towers.GetRandom();
    }

    private void OnColorThemeChanged(ColorTheme theme)
    {
        // Before the first GetRandomTower call no towers exist, so a theme change is skipped, and
        // towers created later are not painted here until the next change.
        if (towers == null)
            return;

        foreach (var tower in towers)
            tower.Paint(theme.oddColor, theme.evenColor);
    }
}
