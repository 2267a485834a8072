/// <summary>
/// Остров, на котором стоит башня с наградой
/// </summary>
public class Island : PoolableMonoBehaviour
{
    public GameReward.Reward Reward { get; set; }
}
