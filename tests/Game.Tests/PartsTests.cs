/*
 * Builds small object trees by hand, with no scene, to exercise four component scripts directly:
 * skeleton pinning, sound playback, spring halving and sorting setup.
 */
using UnityEngine;
using Xunit;

/// <summary>The small scripts: ViewSkeleton, Game.PlaySound, spJoint and SortingLayerExposer.</summary>
public class PartsTests : GameTest
{
    [Fact]
    public void SkeletonResetPinsEachParBoneToItsBodyOnceAndCopiesSorting()
    {
        GameObject body = new GameObject("p_arm");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<MeshRenderer>().sortingOrder = 7;
        GameObject root = new GameObject("skeleton");
        // The bone named arm_par is expected to be pinned to the body named p_arm, and the skin
        // arm to take that body's sorting.
        GameObject skin = new GameObject("arm"), bone = new GameObject("arm_par");
        skin.AddComponent<SkinnedMeshRenderer>();
        skin.transform.SetParent(root.transform);
        bone.transform.SetParent(root.transform);
        ViewSkeleton view = new GameObject().AddComponent<ViewSkeleton>();
        view.rootNode = root.transform;

        view.Reset();
        // The second Reset must not add a second joint, which Assert.Single checks.
        view.Reset();
        FixedJoint2D pin = Assert.Single(bone.GetComponents<FixedJoint2D>());
        Assert.Same(body.GetComponent<Rigidbody2D>(), pin.connectedBody);
        Assert.Equal(0.0001f, bone.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(("player", 7), (skin.GetComponent<Renderer>().sortingLayerName, skin.GetComponent<Renderer>().sortingOrder));
        // Reset also gives the bone a mass of 0.0001, puts the skin on the "player" layer with the
        // body's order 7, and turns the root 180° about y.
        Assert.Equal(180f, root.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void PlaySoundIsSilentWhileSoundsAreOff()
    {
        AudioSource source = new GameObject().AddComponent<AudioSource>();
        AudioClip clip = new AudioClip();
        Game.sounds = false;
        // With sounds off nothing plays. With sounds on, the clip plays with the given volume 0.5
        // and pitch 2.
        Game.PlaySound(source, clip, 0.5f, 2);
        Assert.False(source.isPlaying);
        Game.sounds = true;
        Game.PlaySound(source, clip, 0.5f, 2);
        Assert.Equal((true, clip, 0.5f, 2f), (source.isPlaying, source.clip, source.volume, source.pitch));
    }

    [Fact]
    public void SpringsAreHalvedAndSortingIsSetAtStart()
    {
        GameObject part = new GameObject("part");
        part.AddComponent<SpringJoint2D>().distance = 3;
        part.AddComponent<SpringJoint2D>().distance = 5;
        part.AddComponent<spJoint>();
        PlayerLoop.Frame();
        // One frame runs spJoint's start, which halves each spring: 3 becomes 1.5 and 5 becomes
        // 2.5.
        Assert.Equal(new[] { 1.5f, 2.5f }, System.Array.ConvertAll(part.GetComponents<SpringJoint2D>(), j => j.distance));

        GameObject other = new GameObject();
        // The exposer's values are set while the object is inactive, so activating it is what
        // applies them to the renderer.
        other.SetActive(false);
        other.AddComponent<SkinnedMeshRenderer>();
        SortingLayerExposer exposer = other.AddComponent<SortingLayerExposer>();
        exposer.SortingLayerName = "player";
        exposer.SortingOrder = 3;
        other.SetActive(true);
        Assert.Equal(("player", 3), (other.GetComponent<Renderer>().sortingLayerName, other.GetComponent<Renderer>().sortingOrder));
    }
}
