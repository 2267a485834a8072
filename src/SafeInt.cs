/// <summary>
/// Целое, которое не хранится в памяти в открытом виде
/// </summary>
public class SafeInt
{
    private static readonly System.Random keys = new System.Random();

    private int key;
    private int hidden;

    public SafeInt(int value)
    {
        Value = value;
    }

    public int Value
    {
        get { return hidden ^ key; }
        set
        {
            key = keys.Next();
            hidden = value ^ key;
        }
    }
}
