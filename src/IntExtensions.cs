public static class IntExtensions
{
    public static string[] cachedInts;

    static IntExtensions()
    {
        cachedInts = new string[150];
        for (int i = 0; i < cachedInts.Length; i++)
        {
            cachedInts[i] = i.ToString();
        }
    }

    public static string CachedString(this int i)
    {
        if (i < cachedInts.Length && i > -1)
        {
            return cachedInts[i];
        }

        return i.ToString();
    }
}
