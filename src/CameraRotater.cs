/*
 * Drives the panorama camera from the mouse. The scroll wheel zooms, and a left-button drag
 * rotates the camera. Each frame, the current map marker's parent is turned against the camera
 * yaw. ResetCameraPositions restores the starting zoom and clears the stored angle.
 */
using UnityEngine;

public class CameraRotater : MonoBehaviour
{

    public Vector3 newAngle = new Vector3(0, 0, 0);
    private Vector3 lastMousePosition;

    public Camera MainCamera;

    public float defaultFieldOfView = 0;

    void Awake () {
        defaultFieldOfView = MainCamera.fieldOfView;
    }

    void Update()
    {


        float dir = Input.GetAxis("Mouse ScrollWheel");

        // Each scroll unit changes the field of view by 20 degrees, so a wheel value of 0.1
        // narrows it by 2. The clamp keeps it between 12 and 90.
        float newFieldOfView = MainCamera.fieldOfView - (dir * 20);
        MainCamera.fieldOfView = Mathf.Clamp(newFieldOfView, 12, 90);


        if (Input.GetMouseButtonDown(0))
        {
            newAngle = MainCamera.transform.localEulerAngles;
            lastMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            // Rotation is 0.1 degree per pixel, so dragging 50 pixels right lowers the yaw by 5
            // degrees.
            newAngle.y -= (Input.mousePosition.x - lastMousePosition.x) * 0.1f;
            newAngle.x += (Input.mousePosition.y - lastMousePosition.y) * 0.1f;
            MainCamera.gameObject.transform.localEulerAngles = newAngle;
            lastMousePosition = Input.mousePosition;
        }

        //HACK CAUSED BY INABILITY TO ROTATE IMAGE AND CAMERA

        //BEST SUIT TO ZERO FOR SET DEFAULT CAMERA

        foreach (GameObject go in AnglePoint.MAP_POINTS)
        {

            if (go.GetComponent<AnglePoint>().mapPointReference == AnglePoint.CURRENT_MAPPOINT_REF)
            {
                //rotate left and right
                go.transform.parent.gameObject.transform.localEulerAngles = new Vector3(0, 0, go.GetComponent<AnglePoint>().defaultAngle - newAngle.y);


            }

        }


    }

    public void ResetCameraPositions()
    {
        gameObject.GetComponent<CameraRotater>().MainCamera.fieldOfView = defaultFieldOfView;
        // After this, the marker rotation below falls back to its defaultAngle until the next
        // drag.
        newAngle = new Vector3(0, 0, 0);

    }



}
