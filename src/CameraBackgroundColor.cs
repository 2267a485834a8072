using UnityEngine;


//this script attaches to a camera, and sets its background color to the fogcolor
[ExecuteInEditMode]
public class CameraBackgroundColor : MonoBehaviour 
{
    Camera camera;

    void Start()
    {
        camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // With fog off, the background keeps whatever colour it last had.
        if(RenderSettings.fog)
        {
            camera.backgroundColor = RenderSettings.fogColor;
        }
    }
}
