/*
 * Switches a button's image and text between fixed "on" colours and the colours they had when IsOn
 * was first set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    [Header("References")]
    [SerializeField] Graphic image = null;
    [SerializeField] Graphic text = null;

    Color imageStartColor;
    Color textStartColor;
    bool isInitialized;

    [Header("Settings")]
    [SerializeField] Color isOnImageColor = new Color32(255, 255, 255, 215);
    [SerializeField] Color isOnTextColor = new Color32(0, 0, 0, 175);
    
    public bool IsOn
    {
        set
        {
            // Start colours are captured on the first assignment, before it can change them. Later
            // edits made elsewhere to the graphics are not picked up as the off colours.
            if (!isInitialized) Initialize();
            if(value)
            {
                image.color = isOnImageColor;
                text.color = isOnTextColor;
            }
            else
            {
                image.color = imageStartColor;
                text.color = textStartColor;
            }
        }
    }
    
    protected void Initialize()
    {
        imageStartColor = image.color;
        textStartColor = text.color;
        isInitialized = true;
    }
}
