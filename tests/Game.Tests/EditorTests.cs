/*
 * Tests the level editor by driving its UI the way a user would: selecting objects by id through a
 * message to the main camera, setting sliders, toggles and input fields, and pressing buttons.
 * Each check then reads the state that the UI changed, either the fields of the RageSpline shapes
 * kept in Draw_my.all_object or GB.mission_time, or the labels and widgets the panels show. The
 * helpers find panel widgets by name, so renaming a slider or field in the scene breaks them. The
 * last three tests call editorF's builders and helpers directly, without going through the
 * editor's selection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level editor: its selection, inspector panels, mission time fields, and editorF's builders.</summary>
public class EditorTests : GameTest
{
    /// <summary>
    /// Sends the "select" message with a shape id to the main camera; id 0 clears the selection.
    /// </summary>
    static void Select(int id) => Camera.main.SendMessage("select", id);
    /// <summary>
    /// Searches inactive children too, since a panel may be hidden, and returns the first Text
    /// under the named slider, which is taken to be its value label.
    /// </summary>
    static string Label(string slider) =>
        GameObject.Find("Panels").GetComponentsInChildren<Slider>(true).First(s => s.name == slider).GetComponentsInChildren<Text>(true)[0].text;
    /// <summary>
    /// Sets the text and then fires onEndEdit, because the editor only acts when editing ends, not
    /// on each change to the text.
    /// </summary>
    static void Type(string field, string text)
    {
        InputField input = Find<InputField>(field);
        input.text = text;
        input.onEndEdit.Invoke(text);
    }

    [Fact]
    public void MissionTimeFieldsShowFormatClampAndSendTheTime()
    {
        GB.mission_time = 75.0123f;
        Open("editor");
        // 75.0123 seconds splits into 1 minute, 15 seconds and 12 milliseconds, and the
        // milliseconds are padded to three digits.
        Assert.Equal(("1", "15", "012"), (Find<InputField>("mm").text, Find<InputField>("ss").text, Find<InputField>("ms").text));
        CommaDecimals(() => Type("mm", "2"));
        // Changing the minutes to 2 keeps the rest: 2·60 + 15 + 0.012 = 135.012, also under a
        // culture that writes decimals with a comma.
        Assert.Equal(135.012f, GB.mission_time, 3);
        Type("ss", "75");
        PlayerLoop.Frame();
        Type("ms", "5");
        // Seconds of 75 are clamped to 59, so setting the milliseconds to 5 gives 2·60 + 59 +
        // 0.005 = 179.005, with the minutes padded to "002".
        Assert.Equal(("002", "59", "005"), (Find<InputField>("mm").text, Find<InputField>("ss").text, Find<InputField>("ms").text));
        Assert.Equal(179.005f, GB.mission_time, 3);

        Type("mm", "");
        Type("ms", "7");
        // After the minutes are cleared, a later edit leaves the time at 179.005 instead of
        // reading the empty field as zero.
        Assert.Equal(179.005f, GB.mission_time, 3);
    }

    [Fact]
    public void SelectingASwitchFillsTheTriggerPanelsAndTheirChangesReachIt()
    {
        Open("editor");
        RageSpline sw = Draw_my.all_object[3];
        sw.tr_mass = 5;
        sw.tr_activate = 2;
        sw.tr_del = 1;
        Select(3);
        Assert.Equal(new[] { sw }, Draw_my.object_sel);
        // With tr_mass 5, tr_activate 2 and tr_del 1, the labels read "5", "All" and "Add Object",
        // and no joint panel shows while only one shape is selected.
        Assert.Equal(("5", "All", "Add Object"), (Label("MASS"), Label("ACTIVATE"), Label("OBJECT")));
        Assert.True(Find<Toggle>("DELETE").isOn);
        Assert.True(Find<Toggle>("FOLLOW").isOn);
        Assert.Null(GameObject.Find("SelectTriggerJoint"));

        Find<Slider>("ROTATE").value = 3;
        Find<Slider>("BOUNCE").value = 7;
        Find<Slider>("ACTIVATE_camera").value = 1;
        Find<Toggle>("FOLLOW").isOn = false;
        // Each slider or toggle writes straight into the selected switch, and the fields left
        // alone, such as tr_mass, keep their values.
        Assert.Equal((3, 7, 1, 0, 5), (sw.tr_rot, sw.bounce, sw.tr_activate, sw.tr_follow, sw.tr_mass));

        Select(0);
        Assert.Empty(Draw_my.object_sel);
        Assert.Null(GameObject.Find("SelectTrigger"));
        Assert.Null(GameObject.Find("SelectTriggerCamera"));
    }

    [Fact]
    public void FillingThePanelsFromASelectionChangesNoShape()
    {
        Open("editor");
        RageSpline light = Draw_my.all_object[1], sw = Draw_my.all_object[3];
        sw.tr_del = 2;
        Select(1);
        Select(3);
        // Selecting the light and then the switch must only fill the panels, leaving tr_del at 2
        // and the light's tr_follow at 0.
        Assert.Equal((2, 0), (sw.tr_del, light.tr_follow));
    }

    [Fact]
    public void SwitchJoinsAndUnjoinsOneShape()
    {
        Open("editor");
        RageSpline sw = Draw_my.all_object[3], light = Draw_my.all_object[1];
        Select(3);
        Select(1);
        Assert.True(GameObject.Find("SelectTriggerJoint"));
        Find<Toggle>("Joint").isOn = true;
        // With the switch selected and then the light, turning Joint on sets the switch's first
        // end to the light's id and adds the switch to the light's SwSpine; the switch's second
        // line renderer then ends at the light's position.
        Assert.Equal((1, 0), (sw.o1, sw.o2));
        Assert.Contains(sw, light.SwSpine);
        Assert.Equal(light.transform.position, sw.GetComponentsInChildren<LineRenderer>()[1].GetPosition(1));

        Find<Toggle>("Joint").isOn = false;
        Assert.Equal(0, sw.o1);
        Assert.DoesNotContain(sw, light.SwSpine);
    }

    [Fact]
    public void SwitchJoinedToTwoShapesInvertsAndUnjoinsBothEnds()
    {
        Open("editor");
        RageSpline sw = Draw_my.all_object[3];
        Select(3);
        Select(1);
        Select(2);
        Find<Toggle>("Joint").isOn = true;
        Assert.Equal((1, 2), (sw.o1, sw.o2));
        Select(0);
        Select(3);
        Find<Button>("INVERT").onClick.Invoke();
        // INVERT swaps the two ends (1, 2 become 2, 1) and sets tr_invert, and the line renderer's
        // start then sits on shape 2.
        Assert.Equal((2, 1, 1), (sw.o1, sw.o2, sw.tr_invert));
        Assert.Equal(Draw_my.all_object[2].transform.position, sw.GetComponentsInChildren<LineRenderer>()[1].GetPosition(0));

        Select(1);
        Select(2);
        Assert.True(Find<Toggle>("Joint").isOn);
        Find<Toggle>("Joint").isOn = false;
        Assert.Equal((0, 0), (sw.o1, sw.o2));
        Assert.DoesNotContain(sw, Draw_my.all_object[1].SwSpine);
    }

    [Fact]
    public void JointWithOnlySwitchesSelectedJoinsNothing()
    {
        Open("editor");
        editorF.CreateSwitch(8, 4, 0, Color.green, 0, 0, 0, 0, 0, new List<objects_trigger>(), new List<camera_trigger>(), GameObject.Find("Special").transform, true, 0);
        RageSpline second = GB.Rage;
        Draw_my.all_object.Add(second.id = 4, second);
        Select(3);
        Select(4);
        Find<Toggle>("Joint").isOn = true;
        // The Joint toggle links a switch only to shapes that are not switches, so a second
        // switch, registered here by hand as id 4, keeps both ends at 0.
        Assert.Equal((0, 0), (second.o1, second.o2));
    }

    [Fact]
    public void TriggerLabelsShowTheSliderValuesFromTheStart()
    {
        SceneManager.LoadScene("editor");
        PlayerLoop.Frame();
        SliderTrigger panel = Find<SliderTrigger>("Panels");
        panel.MASS.value = 2;
        panel.BOUNCE.value = 3;
        PlayerLoop.Frame();
        // The labels must follow slider values that are set after the first frame of a freshly
        // loaded scene.
        Assert.Equal(("2", "3"), (Label("MASS"), Label("BOUNCE")));

        panel.ACTIVATE.value = 1;
        panel.ACTIVATE_camera.maxValue = 5;
        panel.ACTIVATE_camera.value = 4;
        Assert.Equal("4", Label("ACTIVATE_camera"));
    }

    [Fact]
    public void LineWidthPanelShowsAndSetsTheSelectedLine()
    {
        Play("The_begin");
        GB.Perehod = "GameEditor";
        Find<Button>("Pause").onClick.Invoke();
        Find<Button>("Edit").onClick.Invoke();
        PlayerLoop.Frames(2);
        RageSpline line = Draw_my.all_object[2];
        Select(2);
        Assert.Equal(("10", 10f), (Label("WIDTH"), Find<Slider>("WIDTH").value));
        Find<Slider>("WIDTH").value = 20;
        // The slider value 20 becomes an OutlineWidth of 1 on the line, while the label shows the
        // slider's own value.
        Assert.Equal(1f, line.OutlineWidth);
        Assert.Equal("20", Label("WIDTH"));
    }

    [Fact]
    public void EditorBuildsLightsTextsAndLinkedSwitches()
    {
        Transform special = new GameObject("Special").transform;
        editorF.CreateLight(1, 2, 0, Color.blue, 6, 3, 1, 2, 0, special, true, 0);
        RageSpline spot = GB.Rage;
        Draw_my.all_object.Add(1, spot);
        Assert.Equal((new Vector2(0, 0.5f), new Vector2(6, 3), 2f), (spot.GetComponent<RectTransform>().pivot, spot.GetComponent<RectTransform>().sizeDelta, spot.GetComponent<SFLight>().intensity));
        Assert.True(spot.Visible && spot.GetComponent<PolygonCollider2D>().enabled);
        editorF.CreateText(5, 2, 0, Color.green, "hi", 2, 4, 0, special, 2, 30, 0);
        RageSpline text = GB.Rage;
        Draw_my.all_object.Add(2, text);
        TextMesh mesh = text.GetComponentInChildren<TextMesh>();
        Assert.Equal(("hi", TextAlignment.Right, 30), (mesh.text, mesh.alignment, mesh.fontSize));
        Assert.Equal(("z 2", 4), (mesh.GetComponent<Renderer>().sortingLayerName, mesh.GetComponent<Renderer>().sortingOrder));

        editorF.CreateSwitch(3, 3, 0, Color.white, 0, 1, 2, 0, 1, new List<objects_trigger> { new objects_trigger { m = 7 } },
            new List<camera_trigger> { new camera_trigger { v = new Vector3(9, 9, -20), f = 1 } }, special, true, 0);
        RageSpline sw = GB.Rage;
        LineRenderer line = sw.GetComponentInChildren<LineRenderer>();
        Assert.Equal((new Vector3(1, 2, 0), new Vector3(5, 2, 0)), (line.GetPosition(0), line.GetPosition(2)));
        Assert.Contains(sw, spot.SwSpine);
        Assert.Contains(sw, text.SwSpine);
        // The objects_trigger's m becomes tr_mass (7), the camera_trigger's v becomes tr_cam_pos,
        // and the renderer uses the "Mat cam" material.
        Assert.Equal((7, 1, new Vector3(9, 9, -20), "Mat cam"), (sw.tr_mass, sw.tr_activate, sw.tr_cam_pos, sw.GetComponent<Renderer>().material.name));
    }

    [Fact]
    public void LightZMixesHardAndAmbientLightByRange()
    {
        Renderer r = new GameObject().AddComponent<MeshRenderer>();
        // Each case pairs a z value with the expected hard and ambient mix: 30 gives 0.7 and 0.3,
        // 0 gives fully hard light, and -4 gives only ambient light.
        foreach (var (z, hard, ambient) in new[] { (30, 0.7f, 0.3f), (0, 1f, 0f), (-4, 0f, 1f) })
        {
            editorF.LightZ(z, r);
            Assert.Equal(hard, r.material.values["_SoftHardMix"], 3);
            Assert.Equal(ambient, r.material.values["_AmbientOnlyMix"], 3);
        }
    }

    [Fact]
    public void FadeCanvasMovesAlongTheAlphaRangeInItsTime()
    {
        CanvasGroup group = new GameObject().AddComponent<CanvasGroup>();
        group.gameObject.AddComponent<RapidBlurEffect>().StartCoroutine(editorF.FadeCanvas(group, 0.2f, 0.6f, 1f));
        PlayerLoop.Frames(30);
        // After 30 frames the alpha is halfway along 0.2 to 0.6; after 70 frames it sits exactly
        // on the end value.
        Assert.Equal(0.4f, group.alpha, 2);
        PlayerLoop.Frames(40);
        Assert.Equal(0.6f, group.alpha);
    }
}
