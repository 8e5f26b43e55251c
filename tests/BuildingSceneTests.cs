using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildingSceneTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a newly built scene that
    /// has already run one frame.
    /// </summary>
    private readonly BuildingScene scene = new BuildingScene();

    private Transform View
    {
        get { return scene.main.transform; }
    }

    private void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // An empty reply means the command was read and, for a click, that the button was
            // shown; anything else fails the test.
            Assert.Equal("", scene.Do(command));
        }
    }

    private GameObject[] ShownRows()
    {
        return scene.apartaments.apartamentsObjects.Where(row => row.activeInHierarchy).ToArray();
    }

    [Fact]
    public void FlyInGlidesToTheBuildingThenShowsTheMainPanel()
    {
        // wait 3 runs 180 frames, long enough for the fly-in to end at its resting view.
        Do("wait 3");
        Assert.Equal(new Vector3(0, 10, 0), View.position);
        Assert.Equal(new Vector3(25, 0, 0), View.eulerAngles);
        Assert.True(scene.main.mainPanel.activeInHierarchy);
        Assert.Equal("9", scene.main.floorUI.text);
        Assert.All(scene.main.floors, floor => Assert.True(floor.activeSelf));
        Assert.False(scene.main.apartamentsPanel.activeInHierarchy);
    }

    [Fact]
    public void FlyInWaitsHalfASecond()
    {
        // 27 frames, 0.45 s: the view must still be at the rig's starting position.
        Do("wait 0.45");
        Assert.Equal(new Vector3(0, 40, -60), View.position);
        // Six more frames bring the total to 33, or 0.55 s, past half a second, and by then the
        // view must have moved.
        Do("wait 0.1");
        Assert.NotEqual(new Vector3(0, 40, -60), View.position);
    }

    [Fact]
    public void DragOrbitsTheViewAboutTheBuilding()
    {
        Do("wait 3", "drag 100 -100");
        // Moving right 100 and down 100 must raise the yaw above 1 and the pitch above 26 while
        // the position stays the same.
        Assert.True(View.eulerAngles.y > 1);
        Assert.True(View.eulerAngles.x > 26);
        Assert.Equal(new Vector3(0, 10, 0), View.position);
    }

    [Fact]
    public void TurnGoesOnAfterReleaseAndSlowsToAStop()
    {
        Do("wait 3", "drag 100 0");
        float last = View.eulerAngles.y;
        // The first step only needs to exceed 0.01. Each later step must be at least 0.01 smaller
        // than the one before, so the turn keeps going but slows.
        float lastStep = float.MaxValue;
        for (int i = 0; i < 3; i++)
        {
            Do("wait 0.25");
            float step = View.eulerAngles.y - last;
            Assert.InRange(step, 0.01f, lastStep - 0.01f);
            last = View.eulerAngles.y;
            lastStep = step;
        }
        // After a further half second, the yaw must not change over a whole second.
        Do("wait 0.5");
        float stopped = View.eulerAngles.y;
        Do("wait 1");
        Assert.Equal(stopped, View.eulerAngles.y);
    }

    [Fact]
    public void PitchStaysWithin25And75WithNoRoll()
    {
        // A drag far larger than needed must leave the pitch at exactly 75, then at 25 the other
        // way, with the roll at 0 both times.
        Do("wait 3", "drag 0 -2000", "wait 1");
        Assert.Equal(75, View.eulerAngles.x);
        Assert.Equal(0, View.eulerAngles.z);
        Do("drag 0 3000", "wait 1");
        Assert.Equal(25, View.eulerAngles.x);
        Assert.Equal(0, View.eulerAngles.z);
    }

    [Fact]
    public void LeftAltOrTwoFingersHoldTheViewStill()
    {
        // With LeftAlt held, and then with two touches, a drag must leave the view at its resting
        // angles; one touch lets it turn again.
        Do("wait 3", "press LeftAlt", "drag 100 -100", "wait 1");
        Assert.Equal(new Vector3(25, 0, 0), View.eulerAngles);
        Do("release LeftAlt", "touches 2", "drag 100 -100", "wait 1");
        Assert.Equal(new Vector3(25, 0, 0), View.eulerAngles);
        Do("touches 1", "drag 100 -100");
        Assert.NotEqual(new Vector3(25, 0, 0), View.eulerAngles);
    }

    [Fact]
    public void UpAndDownStepFloorsAndListTheirApartments()
    {
        // Two steps down from floor 9 give floor 7: seven floor objects active, index 7 (floor 8)
        // hidden, and 6 rows shown, the count for floor 7 in the scene's table.
        Do("wait 3", "click Button_Down", "click Button_Down");
        Assert.Equal("7", scene.main.floorUI.text);
        Assert.Equal(7, scene.main.floors.Count(floor => floor.activeSelf));
        Assert.False(scene.main.floors[7].activeSelf);
        GameObject[] rows = ShownRows();
        Assert.Equal(6, rows.Length);
        Assert.Equal("Ет. 7, ап. №: 33А", rows[0].transform.GetChild(0).GetComponent<Text>().text);
        // Colours are compared as the Color32 conversion gives them, each byte divided by 255.
        Assert.Equal((Color)new Color32(209, 255, 6, 255), rows[0].transform.GetChild(1).GetComponent<Image>().color);

        Do("click Button_Up");
        Assert.Equal("8", scene.main.floorUI.text);
        rows = ShownRows();
        Assert.Equal(2, rows.Length);
        Assert.Equal("Ет. 8, ап. №: 40А", rows[1].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal((Color)new Color32(177, 142, 81, 255), rows[1].transform.GetChild(1).GetComponent<Image>().color);
    }

    [Fact]
    public void GroundFloorStaysAndRoofHidesTheList()
    {
        Do("wait 3");
        // Ten steps down from floor 9 must stop at floor 1, with one floor active and its 5 rows
        // shown.
        for (int i = 0; i < 10; i++)
        {
            Do("click Button_Down");
        }
        Assert.Equal("1", scene.main.floorUI.text);
        Assert.Equal(1, scene.main.floors.Count(floor => floor.activeSelf));
        Assert.Equal(5, ShownRows().Length);

        // Nine clicks, one more than floor 1 to floor 9 needs, must stop at floor 9. There all
        // nine floors are active and the list is hidden.
        for (int i = 0; i < 9; i++)
        {
            Do("click Button_Up");
        }
        Assert.Equal("9", scene.main.floorUI.text);
        Assert.Equal(9, scene.main.floors.Count(floor => floor.activeSelf));
        Assert.False(scene.main.apartamentsPanel.activeInHierarchy);
    }

    [Fact]
    public void ApartmentShowsItsAreaAndPlanAndInfoXClosesIt()
    {
        // One step down is floor 8, and its row 1 shows plan 8-1, the name the constructor gave
        // that sprite.
        Do("wait 3", "click Button_Down", "click Button_Apartament_1");
        Assert.True(scene.main.infoPanel.activeInHierarchy);
        Assert.Equal("84.19 кв.м.", scene.apartaments.apartamentInfoUi.text);
        Assert.Equal("Plan 8-1", scene.apartaments.apartamentInfoImage.sprite.name);
        Assert.Equal(new Vector2(287.6f, 197.9f), scene.apartaments.apartamentInfoImage.rectTransform.sizeDelta);
        Do("click Button_Info_X");
        Assert.False(scene.main.infoPanel.activeInHierarchy);
    }

    [Fact]
    public void SomePlansAreFittedSmaller()
    {
        RectTransform plan = scene.apartaments.apartamentInfoImage.rectTransform;
        Do("wait 3", "click Button_Down", "click Button_Apartament_0");
        // Row 0 on floor 8 gets a smaller size than the usual 287.6 by 197.9, checked to 2 decimal
        // places.
        Assert.Equal(261.45, plan.sizeDelta.x, 2);
        Assert.Equal(208.32, plan.sizeDelta.y, 2);
        Do("click Button_Apartament_1");
        Assert.Equal(new Vector2(287.6f, 197.9f), plan.sizeDelta);
        // Three more steps down reach floor 5, whose row 3 keeps the usual size.
        Do("click Button_Down", "click Button_Down", "click Button_Down", "click Button_Apartament_3");
        Assert.Equal("55,48 кв.м.", scene.apartaments.apartamentInfoUi.text);
        Assert.Equal(new Vector2(287.6f, 197.9f), plan.sizeDelta);
    }

    [Fact]
    public void ListPanelSlidesOutAndBack()
    {
        Do("wait 3", "click Button_Down", "click Button_Ap_X");
        // Closing the list moves it to x -163 and turns the arrow to >; opening it puts it back at
        // 0 with <.
        Assert.Equal(-163, scene.main.apTransform.localPosition.x);
        Assert.Equal(">", scene.main.apButtonText.text);
        Do("click Button_Ap_X");
        Assert.Equal(0, scene.main.apTransform.localPosition.x);
        Assert.Equal("<", scene.main.apButtonText.text);
    }

    [Fact]
    public void PanoramasOpenTurnByDragAndClose()
    {
        Panorama panorama = scene.panorama;
        string[] buttons = { "Button_Ap1", "Button_Ap2", "Button_Ap3", "Button_Entrance" };
        Do("wait 3");
        for (int i = 0; i < buttons.Length; i++)
        {
            Do("click " + buttons[i]);
            Assert.Equal((i + 1).ToString(), panorama.panoramaRenderer.material.mainTexture.name);
            Assert.True(panorama.panoramaObject.activeInHierarchy);
            Assert.True(panorama.panoramaCanvas.activeInHierarchy);
            Assert.False(panorama.defaultCanvas.activeInHierarchy);
            // The camera object is hidden while the panorama is shown.
            Assert.False(panorama.mainCamera.activeInHierarchy);
            Do("drag 50 0");
            // A drag of 50 to the right must turn the sphere by more than 1 degree about y.
            Assert.True(scene.sphere.transform.eulerAngles.y > 1);
            Do("click Panorama_X");
            Assert.False(panorama.panoramaObject.activeInHierarchy);
            Assert.True(panorama.defaultCanvas.activeInHierarchy);
            Assert.True(panorama.mainCamera.activeInHierarchy);
        }
    }

    [Fact]
    public void PanoramaPausesTheOrbitAndPanoramaXResumesIt()
    {
        // With a panorama open, a drag must leave the view at its resting angles; after Panorama_X
        // the same drag turns it.
        Do("wait 3", "click Button_Ap3", "drag 100 -100", "wait 1");
        Assert.Equal(new Vector3(25, 0, 0), View.eulerAngles);
        Do("click Panorama_X", "drag 100 -100");
        Assert.NotEqual(new Vector3(25, 0, 0), View.eulerAngles);
    }

    [Fact]
    public void BackButtonsLoadTheirScenesAndEscapeQuits()
    {
        // With the main panel shown, its Back button is the first match and asks for scene 1.
        Do("wait 3", "click Back button");
        Assert.Equal(1, Player.sceneRequested);
        // With the panorama open the default canvas is hidden, so Click passes over the main
        // panel's Back button. It reaches the panorama's one, wired to the sphere, which asks for
        // scene 6.
        Do("click Button_Entrance", "click Back button");
        Assert.Equal(6, Player.sceneRequested);
        Assert.False(Player.quitRequested);
        // press runs one frame, in which Escape counts as newly pressed and the quit is recorded.
        Do("press Escape");
        Assert.True(Player.quitRequested);
    }
}
