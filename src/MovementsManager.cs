using UnityEngine;

/// <summary>
/// Выбирает движение для линии стен по очкам сложности
/// </summary>
public class MovementsManager : Singleton<MovementsManager>
{
    /// <summary>
    /// Движения; первое должно стоить 0 очков
    /// </summary>
    [SerializeField] private Movement[] movements;

    public Movement GetRandomMovement(int points, out int cost)
    {
        int index = movements.GetRandomByParameter(m => m.Cost <= points);
        if (index == -1)
            index = 0;

        cost = movements[index].Cost;
        return movements[index].Copy(Random.value < 0.5f ? -1 : 1);
    }
}
