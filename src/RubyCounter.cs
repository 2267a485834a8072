/*
 * Keeps a persistent ruby total in PlayerPrefs, mirrored in a text label. Each cleared island adds
 * its reward, and the setter saves the value and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class RubyCounter : Singleton<RubyCounter>
{
    public const string memoryKey = "ruby_count";
    [SerializeField] Text text = null;

    public int Count
    {
        get => PlayerPrefs.GetInt(memoryKey);
        set
        {
            PlayerPrefs.SetInt(memoryKey, value);
            text.text = Count.CachedString();
        }
    }

    private void Start()
    {
        Singleton<Level>.Instance.EventOnIslandCleared += (int r) => Count += r;
        // Reassigning the stored value refreshes the label at startup; PlayerPrefs returns 0 when
        // the key is absent.
        Count = Count;
    }
}
