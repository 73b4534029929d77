// The start: lays out the scene that the scripts expect and plays the engine's part from typed commands.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    const float Frame = 1 / 60f;
    public static bool running;
    static AnglePoint[] markers;
    static Camera camera;
    static Text progress, log;
    static EndApp endApp;

    static void Main(string[] args)
    {
        Build(args);
        Console.Write(Show(0));
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            Console.Write(Step(line));
        }
    }

    public static void Build(string[] urls)
    {
        MonoBehaviour.LoadEmptyScene();
        GameObject pivot = new GameObject("CameraPivot0");
        GameObject cameraObject = new GameObject("Main Camera0");
        cameraObject.transform.parent = pivot.transform;
        camera = cameraObject.AddComponent<Camera>();
        camera.fieldOfView = 60;
        pivot.AddComponent<CameraRotater>().MainCamera = camera;
        SkyBoxLerp skyBoxLerp = pivot.AddComponent<SkyBoxLerp>();
        progress = new GameObject("Progress").AddComponent<Text>();
        log = new GameObject("DebugLog").AddComponent<Text>();
        markers = new AnglePoint[urls.Length];
        for (int i = 1; i <= urls.Length; i++)
        {
            GameObject parent = new GameObject("MapPoint" + i);
            parent.AddComponent<Animator>();
            parent.transform.localEulerAngles = new Vector3(0, 0, 90 * (i - 1));
            GameObject marker = new GameObject("Marker" + i);
            marker.tag = "mapPoint";
            marker.transform.parent = parent.transform;
            marker.AddComponent<Animator>();
            markers[i - 1] = marker.AddComponent<AnglePoint>();
            markers[i - 1].mapPointReference = i;
            markers[i - 1].skyMaterial = new Material { name = "sky" + i };

            GameObject download = new GameObject("Download" + i);
            download.tag = "anglePoint";
            AssetDownload assetDownload = download.AddComponent<AssetDownload>();
            assetDownload.downloadOrder = i;
            assetDownload.url = urls[i - 1];
            assetDownload.pngFilename = "angle" + i + "-high.png";
            assetDownload.thisCubeTexture = markers[i - 1].skyMaterial;
            assetDownload.DEBUGLOG = log.gameObject;
            assetDownload.txtDownload = progress;
        }
        skyBoxLerp.defaultSkyMaterial = markers[0].skyMaterial;
        endApp = new GameObject("QuitButton").AddComponent<EndApp>();
        running = true;
        Application.quitting += () => running = false;
        MonoBehaviour.RunFrame(Frame);
    }

    public static string Step(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int logLength = log.text.Length;
        switch (word.Length == 0 ? "" : word[0])
        {
            case "click":
                markers[int.Parse(word[1]) - 1].TurnMapOn();
                break;
            case "drag":
                Input.leftButton = true;
                MonoBehaviour.RunFrame(Frame);
                Input.mousePosition.x += float.Parse(word[1]);
                Input.mousePosition.y += float.Parse(word[2]);
                MonoBehaviour.RunFrame(Frame);
                Input.leftButton = false;
                MonoBehaviour.RunFrame(Frame);
                break;
            case "scroll":
                Input.scrollWheel = float.Parse(word[1]);
                MonoBehaviour.RunFrame(Frame);
                Input.scrollWheel = 0;
                break;
            case "wait":
                for (float time = 0; time < float.Parse(word[1]); time += Frame)
                {
                    MonoBehaviour.RunFrame(Frame);
                    Thread.Sleep(16);
                }
                break;
            case "quit":
                endApp.QuitAPP();
                break;
        }
        return Show(logLength);
    }

    public static string Show(int logLength)
    {
        Material sky = RenderSettings.skybox;
        string text = "sky " + sky.name + " tint " + sky.GetColor("_Tint") + " tex " + sky.GetTexture("_Tex")?.name + "\n";
        text += "camera fov " + camera.fieldOfView + " angles " + camera.transform.localEulerAngles + "\n";
        foreach (AnglePoint marker in markers)
        {
            bool lit = marker.GetComponent<Animator>().GetBool("lightUp");
            text += "marker " + marker.mapPointReference + (lit ? " lit" : " dim") + " z " + marker.transform.parent.localEulerAngles.z + "\n";
        }
        text += "progress " + progress.text;
        return text + log.text.Substring(logLength) + "\n";
    }
}
