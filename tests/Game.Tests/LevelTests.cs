/*
 * Loads levels through Play and Open and checks what gets built: shapes under "Objects", lights
 * under "Special", and the camera colour, weather, ambient light, player and finish placement.
 * Levels come from three sources: campaign names, a compressed file in the data folder's levels
 * directory, and bytes placed in GB.LoadLevel. Prefabs are also instantiated directly to confirm
 * they carry the components the scripts fetch.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Game_start's level load from each source, the shipped levels and the prefabs.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Passing true includes inactive children, so hidden shapes are counted as well.
    /// </summary>
    static RageSpline[] Shapes => GameObject.Find("Objects").GetComponentsInChildren<RageSpline>(true);

    [Fact]
    public void CampaignLevelBuildsItsShapesAndSceneSettings()
    {
        // Runs the load under a comma-decimal culture, so the asserted numbers below show that the
        // level's decimals are read the same way whatever the device culture is.
        CommaDecimals(() => Play("The_begin"));
        Assert.Equal(new[] { "p", "l", "t" }, Shapes.Select(s => s.name));
        RageSpline ground = Shapes[0], line = Shapes[1];
        PolygonCollider2D collider = ground.GetComponent<PolygonCollider2D>();
        Assert.Equal(4, collider.points.Length);
        Assert.False(collider.isTrigger);
        // Float comparisons here use three decimal places.
        Assert.Equal(0.25f, collider.sharedMaterial.friction, 3);
        Assert.Equal("z 0", ground.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal((RageSpline.Physics.Line, RageSpline.Outline.Free, 0.5f), (line.physics, line.outline, line.OutlineWidth));
        Assert.Equal("Hold up to ride", Shapes[2].GetComponentInChildren<TextMesh>().text);
        // The second shape sits at index 2 of Draw_my.all_object, so that index is not the shape's
        // child index.
        Assert.Same(line, Draw_my.all_object[2]);

        Assert.Equal(0.9f, Camera.main.backgroundColor.b, 3);
        Assert.True(GameObject.Find("Pogoda").activeSelf);
        Assert.Equal(0.8f, RenderSettings.ambientLight.r, 3);
        Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Player").transform.position);
        Assert.Equal(new Vector3(40, 1, 0), GameObject.Find("Finish").transform.position);
        Assert.Equal("The begin", Find<Text>("LevelName").text);
        // A freshly loaded level waits frozen until the player starts it.
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Each row gives the level, its shape count, its SFLight count under Special and its
    /// TriggerAct count under Objects. Every campaign level shows the mission menu.
    /// </summary>
    [Theory]
    [InlineData("The_begin", 3, 0, 0)]
    [InlineData("Seclab_1", 2, 1, 0)]
    [InlineData("Seclab_2", 3, 0, 1)]
    [InlineData("Seclab_3", 2, 0, 1)]
    [InlineData("Seclab_4", 3, 0, 1)]
    [InlineData("Seclab_5", 2, 0, 1)]
    public void ShippedLevelsLoadWithTheirObjects(string level, int shapes, int lights, int triggers)
    {
        Play(level);
        Assert.Equal(shapes, Shapes.Length);
        Assert.Equal(lights, GameObject.Find("Special").GetComponentsInChildren<SFLight>(true).Length);
        Assert.Equal(triggers, GameObject.Find("Objects").GetComponentsInChildren<TriggerAct>(true).Length);
        Assert.True(Find<GameUI>("Game").MissionMenu.activeSelf);
    }

    [Fact]
    public void DynamicShapeAndLightAreBuiltFromTheirData()
    {
        Play("Seclab_1");
        RageSpline body = Shapes[1];
        Assert.Equal(("dynamic", 5f), (body.tag, body.GetComponent<Rigidbody2D>().mass));
        // The light is a RageSpline under Special carrying an SFLight. Its outline is hidden and
        // its collider is turned off.
        RageSpline light = GameObject.Find("Special").GetComponentInChildren<RageSpline>();
        Assert.Equal(1.5f, light.GetComponent<SFLight>().intensity);
        Assert.False(light.Visible);
        Assert.False(light.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(new Vector3(12, 6, 0), light.transform.position);
    }

    /// <summary>
    /// Compressing the raw track17 resource produces the same kind of bytes the game reads from the
    /// levels folder and from GB.LoadLevel.
    /// </summary>
    static byte[] Track17 => LZMAtools.CompressByteArrayToLZMAByteArray(Resources.Load<TextAsset>("track17").bytes);

    [Fact]
    public void LocalAndCommunityLevelsLoadFromTheirBytes()
    {
        // The menu's first start creates the levels folder, which must exist before the file is
        // written.
        Open("menu");
        File.WriteAllBytes(Path.Combine(Data, "levels", "mine"), Track17);
        GB.LevelName = "mine";
        GB.LevelMenu = "editor";
        GB.Perehod = "GameEditor";
        Open("game");
        Assert.Equal(new[] { "p", "l" }, Shapes.Select(s => s.name));
        // Only campaign loads show the mission menu.
        Assert.False(Find<GameUI>("Game").MissionMenu.activeSelf);

        // Removing the first level's containers and resetting GBgame.load_level lets the community
        // load below be counted on its own.
        Object.Destroy(GameObject.Find("Objects"));
        Object.Destroy(GameObject.Find("Special"));
        GBgame.load_level = false;
        GB.LevelName = "shared";
        GB.LevelMenu = GB.Perehod = "community";
        // With the community mode, the level comes from these bytes instead of a file.
        GB.LoadLevel = Track17;
        Open("game");
        Assert.Equal(2, Shapes.Length);
    }

    static GameObject New(string prefab) => Object.Instantiate(Resources.Load<GameObject>(prefab), Vector3.zero, Quaternion.identity);

    [Fact]
    public void PrefabsInstantiateWithTheComponentsTheScriptsAskFor()
    {
        GameObject light = New("Sprites/s");
        // The light prefab must have a RectTransform, an SFLight, a polygon collider and a mesh
        // renderer.
        Assert.True(light.transform is RectTransform && light.GetComponent<SFLight>() && light.GetComponent<PolygonCollider2D>() && light.GetComponent<MeshRenderer>());
        GameObject text = New("Sprites/t");
        Assert.NotNull(text.GetComponentInChildren<TextMesh>().GetComponent<Renderer>());
        GameObject sw = New("Sprites/w");
        // The switch prefab has exactly two line renderers, each with three points.
        Assert.All(sw.GetComponentsInChildren<LineRenderer>(), l => Assert.Equal(3, l.positions.Length));
        Assert.Equal(2, sw.GetComponentsInChildren<LineRenderer>().Length);
        Assert.NotNull(New("Sprites/EmptyRot").GetComponent<Rigidbody2D>());
        GameObject loading = New("Sprites/CanvasLoading");
        fade overlay = loading.GetComponentInChildren<fade>();
        // The overlay's fade component refers back to the prefab's root object.
        Assert.Same(loading, overlay.Can);
        Assert.NotNull(overlay.GetComponent<CanvasGroup>());
        Assert.Null(Resources.Load("Materials/hel_a", typeof(Material)));
    }
}
