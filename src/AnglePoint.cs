/*
 * Selectable map markers that switch the panorama. Each marker lights or dims both its own
 * Animator and its parent's Animator through a "lightUp" bool. The marker whose reference is 1
 * fills the shared MAP_POINTS array and starts lit. Selecting an unlit marker takes a static lock,
 * lights that marker, dims the others, and hands its sky material to SkyBoxLerp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnglePoint : MonoBehaviour
{
    /// <summary>
    /// CameraRotater reads this every frame to pick which marker's parent follows the camera yaw.
    /// It starts at 1 to match the marker lit in Awake.
    /// </summary>
    public static int CURRENT_MAPPOINT_REF = 1;
    public static bool TRANSITION_LOCK = false;

    public static GameObject[] MAP_POINTS; //no other map points position 0
    float transitionDuration = 1f; //make sure below turn off is less then this.

    public int mapPointReference = 0; //used for opening and closing map pings
    public float defaultAngle = 0; //used for setting default view angle
    public Material skyMaterial;

    void Awake()
    {
        if (mapPointReference == 1)
        {
            MAP_POINTS = GameObject.FindGameObjectsWithTag("mapPoint");
            ChangeMapTrigger(gameObject, true);
        }

        // The parent's resting z rotation. CameraRotater and SkyBoxLerp.RestartTransition both set
        // that parent's rotation relative to it.
        defaultAngle = transform.parent.gameObject.transform.localEulerAngles.z;
    }

    public void TurnMapOn()
    {

        Debug.Log("Map point " + mapPointReference + " selected");

        //check if already on if yes skip
        bool lightUp = gameObject.GetComponent<Animator>().GetBool("lightUp");
        // Ignores a selection while another transition runs, or when this marker is already lit.
        if (!TRANSITION_LOCK && !lightUp)
        {
            TRANSITION_LOCK = true;
            StartCoroutine(MiniMapTrigger(lightUp));
        }
    }

    public IEnumerator MiniMapTrigger(bool lightUp)
    {

        CURRENT_MAPPOINT_REF = this.mapPointReference;

        //turn off other map markers.
        foreach (GameObject go in MAP_POINTS)
        {
            if (go == gameObject)
            {
                ChangeMapTrigger(go, true);
            }
            else
            {
                ChangeMapTrigger(go, false);
            }

        }

        // With transitionDuration 1, the sky fade starts 0.25 s after the markers switch, and the
        // lock clears 1 s later.
        yield return new WaitForSeconds(transitionDuration / 4f);

        SkyBoxLerp.RestartTransition(skyMaterial);
        yield return new WaitForSeconds(transitionDuration);
        TRANSITION_LOCK = false;


    }

    public void ChangeMapTrigger(GameObject go, bool lightUp)
    {

        Animator lightAndImage = go.GetComponent<Animator>();
        Animator rotationAngle = go.transform.parent.gameObject.GetComponent<Animator>();
        lightAndImage.SetBool("lightUp", lightUp);
        rotationAngle.SetBool("lightUp", lightUp);
    }

}
