/*
 * Opens a configurable store link through Application.OpenURL when ButtonListener is called.
 */
using UnityEngine;

public class LinkOpener : MonoBehaviour
{
        [SerializeField]
        private string link = "market://details?id=com.VeltaNix.StackBalls";

        public void ButtonListener()
        {
                Application.OpenURL(link);
        }
}
