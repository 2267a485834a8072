/// <summary>
/// Caches decimal strings for 0 to 149 and two-digit strings for 0 to 59, so frequent conversions
/// reuse the same string objects. Values outside those ranges are formatted with ToString.
/// </summary>
public static class IntExtensions
{
    public static string[] cachedInts;
    public static string[] cachedTimerStrings;

    static IntExtensions()
    {
        cachedInts = new string[150];
        for (int i = 0; i < cachedInts.Length; i++)
        {
            cachedInts[i] = i.ToString();
        }

        cachedTimerStrings = new string[60];
        for (int i = 0; i < cachedTimerStrings.Length; i++)
        {
            // The "00" format pads to two digits, e.g. 7 becomes "07".
            cachedTimerStrings[i] = i.ToString("00");
        }
    }

    /// <summary>
    /// Two digits for a timer: "00".."59"
    /// </summary>
    public static string CachedTimerString(this int i)
    {
        // Negative values and values of 60 or more are formatted each call, e.g. 75 gives "75" and
        // -3 gives "-03".
        if (i < cachedTimerStrings.Length && i > -1)
        {
            return cachedTimerStrings[i];
        }

        return i.ToString("00");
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
