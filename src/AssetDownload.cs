using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


/// <summary>
/// Downloads chain by downloadOrder: order 1 starts itself, and each finished download, failed or
/// not, starts the object whose order is one higher.
/// </summary>
public class AssetDownload : MonoBehaviour
{
    public GameObject DEBUGLOG;
    public string url = "https://downloads.example/panorama/angle1.1";
    public string pngFilename = "angle0-high.png"; //make sure changed for multi download
    public Material thisCubeTexture;
    public Text txtDownload;

    public int downloadOrder;

    private bool downloadInProgress = false;

    private UnityWebRequest www;

    // Use this for initialization
    void Start()
    {
        if(downloadOrder == 1){ //open start automatically.
            StartCoroutine(load_img_url());
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (downloadInProgress)
        {
            // Progress from 0 to 1 shown as a whole percentage, e.g. 0.437 becomes 44.
            txtDownload.text = Convert.ToInt16(www.downloadProgress * 100).ToString();
        }
    }

    //https://forum.unity3d.com/threads/resolved-webrequest-www-not-loaded-completely.340558/

    IEnumerator load_img_url()
    {
        Text DLOG = DEBUGLOG.GetComponent<Text>();

        AssetBundle bundle = new AssetBundle();

        downloadInProgress = true;
        DLOG.text = DLOG.text + "\n set download : " + url;

        www = UnityWebRequest.GetAssetBundle(url);

        DLOG.text = DLOG.text + "\n start download : " + url;

        // Wait for download to complete
        yield return www.Send();

        downloadInProgress = false;
        txtDownload.text = string.Empty;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            // assign texture
            DLOG.text = DLOG.text + "\n file download successful";

            DLOG.text = DLOG.text + "\nmaking texture";
            bundle = DownloadHandlerAssetBundle.GetContent(www);

            DLOG.text = DLOG.text + "\nmaking texture";
            // Asset name inside the bundle; each downloader needs its own pngFilename.
            Cubemap cubeMap = (Cubemap)bundle.LoadAsset(pngFilename , typeof(Cubemap));

            DLOG.text = DLOG.text + "\nset texture to cube material";
            // apply texture to material on renderer
            thisCubeTexture.SetTexture("_Tex", cubeMap);

        }
        else
        {
            DLOG.text = DLOG.text + "\n" + www.error;
        }
        www.Dispose();

        int nextDownload = downloadOrder + 1;

        // Every object tagged "anglePoint" must have an AssetDownload component or this loop
        // throws.
        GameObject[] goAngles = GameObject.FindGameObjectsWithTag("anglePoint");

        foreach (GameObject go in goAngles)
        {
            AssetDownload assetDownload = go.GetComponent<AssetDownload>();
            if (assetDownload.downloadOrder == nextDownload)
            {
                //Start next download.
                // Started on this component, so the next download lives as long as this object
                // rather than the target.
                StartCoroutine(assetDownload.load_img_url());
            }
        }
    }
}
