/*
 * Fades the skybox between materials by driving its "_Tint" colour from a static step counter.
 * RestartTransition stores the next material, resets the camera and marker rotations, and starts a
 * fade-out. Update then dims the current skybox to clear, swaps in the new material, and brightens
 * it back to grey.
 */
using UnityEngine;

public class SkyBoxLerp : MonoBehaviour
{
    //NICE FADE IN /OUT
    //https://forum.unity3d.com/threads/straightforward-method-to-fade-skybox.490633/
    public static float step = 1f;
    public static float duration = 0.75f;
    public static bool fadeIn = true;

    private Color defaultColor = new Color32(128, 128, 128, 128);

    public Material defaultSkyMaterial;
    public static Material newSkyMaterial;

    // Start is called before the first frame update
    void Start()
    {
        newSkyMaterial = defaultSkyMaterial;
    }

    // Update is called once per frame
    void Update()
    {

        if (!fadeIn)
        {
            RenderSettings.skybox.SetColor("_Tint", Color.Lerp(defaultColor, Color.clear, step));

            // Step grows by deltaTime / duration each frame, so with 0.75 each half of the fade
            // takes about 0.75 seconds.
            if (step > 1)
            {
                step = 0;
                fadeIn = true;
            }

        }
        else
        {
            // Color.Lerp clamps its factor, so past 1 the tint holds at default. The material and
            // camera reset keep being applied until step passes 1.1.
            if (step < 1.1f)
            {
                //Reset camera for new sky box since we change it
                transform.Find("Main Camera0").transform.localEulerAngles = new Vector3(0, 0, 0);

                RenderSettings.skybox = newSkyMaterial;
                RenderSettings.skybox.SetColor("_Tint", Color.Lerp(Color.clear, defaultColor, step));

            }

        }


        step += Time.deltaTime / duration;

    }

    public static void RestartTransition(Material skyMaterial)
    {
        newSkyMaterial = skyMaterial;
        GameObject.Find("CameraPivot0").GetComponent<CameraRotater>().ResetCameraPositions();

        foreach (GameObject go in AnglePoint.MAP_POINTS)
        {

            go.transform.parent.gameObject.transform.localEulerAngles = new Vector3(0, 0, go.GetComponent<AnglePoint>().defaultAngle);

        }
        step = 0;
        fadeIn = false;

    }
}
