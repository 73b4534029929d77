using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts' statics and the engine's scene are shared, so the tests run one at a time, as one class.
public class ViewerTests
{
    const string FullTint = "tint RGBA(0.502, 0.502, 0.502, 0.502)";

    public ViewerTests()
    {
        // As a new run of the program starts them.
        AnglePoint.CURRENT_MAPPOINT_REF = 1;
        AnglePoint.TRANSITION_LOCK = false;
        SkyBoxLerp.step = 1f;
        SkyBoxLerp.fadeIn = true;
    }

    static void Start(int mapPoints)
    {
        Program.Build(Enumerable.Range(1, mapPoints).Select(i => "file:///nowhere/" + i).ToArray());
    }

    [Fact]
    public void StartLightsPointOneShowsTheDefaultSkyAndStartsDownloadOne()
    {
        Start(2);
        string shown = Program.Show(0);
        Assert.Contains("sky sky1 " + FullTint, shown);
        Assert.Contains("marker 1 lit z 0\nmarker 2 dim z 90", shown);
        Assert.Contains("start download : file:///nowhere/1\n", shown);
    }

    [Fact]
    public void SelectingAMapPointLightsItAndCrossfadesToItsSky()
    {
        Start(2);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Assert.Contains("marker 1 dim z 0\nmarker 2 lit z 90", Program.Step("click 2"));
        Assert.Contains("Map point 2 selected", output.ToString());
        Assert.True(GameObject.Find("MapPoint2").GetComponent<Animator>().GetBool("lightUp"));
        Assert.Contains("sky sky2 " + FullTint, Program.Step("wait 2"));
    }

    [Fact]
    public void CrossfadeFadesTheOldSkyOutThenTheNewInWithTheViewReset()
    {
        Start(2);
        Program.Step("wait 0.1");
        Program.Step("drag 50 20");
        Program.Step("scroll 0.5");
        Program.Step("click 2");
        string partway = Program.Step("wait 0.5");
        Assert.Contains("sky sky1 tint RGBA(0.3", partway);
        Assert.Contains("camera fov 60 angles (2.0, -5.0, 0.0)\nmarker 1 dim z 0", partway);
        Assert.Contains("sky sky2 " + FullTint + " tex \ncamera fov 60 angles (0.0, 0.0, 0.0)", Program.Step("wait 1.5"));
    }

    [Fact]
    public void DraggingTurnsTheCameraAndTheLitMarkerAndTheWheelZooms()
    {
        Start(2);
        Program.Step("wait 0.1");
        Assert.Contains("camera fov 60 angles (2.0, -5.0, 0.0)\nmarker 1 lit z 5\nmarker 2 dim z 90", Program.Step("drag 50 20"));
        Assert.Contains("camera fov 58 ", Program.Step("scroll 0.1"));
    }

    [Fact]
    public void ZoomStopsAt12And90()
    {
        Start(1);
        Assert.Contains("camera fov 12 ", Program.Step("scroll 10"));
        Assert.Contains("camera fov 90 ", Program.Step("scroll -10"));
    }

    [Fact]
    public void DownloadsChainAndAFailureIsLoggedAndSkipped()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach (int i in new[] { 1, 3 })
        {
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, i + ".zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntry("angle" + i + "-high.png");
            }
        }
        Program.Build(new[] { 1, 2, 3 }.Select(i => new Uri(Path.Combine(folder, i + ".zip")).AbsoluteUri).ToArray());
        string shown = Program.Step("wait 1");
        Assert.Contains("tex angle1-high.png", shown);
        Assert.Contains("Could not find file", shown);
        Assert.Contains("progress \n", shown);
        Assert.Equal("angle3-high.png", GameObject.Find("Marker3").GetComponent<AnglePoint>().skyMaterial.GetTexture("_Tex").name);
    }

    [Fact]
    public void ClicksOnTheLitPointOrDuringTheTransitionChangeNothing()
    {
        Start(3);
        Program.Step("click 1");
        Assert.False(AnglePoint.TRANSITION_LOCK);
        Program.Step("click 2");
        Assert.Contains("marker 2 lit z 90\nmarker 3 dim z 180", Program.Step("click 3"));
        Assert.Contains("sky sky2 " + FullTint, Program.Step("wait 2"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Start(1);
        Program.Step("quit");
        Assert.False(Program.running);
    }
}
