/*
 * Switch-trigger tests load a level with Play, or build the objects by hand, and fake collisions
 * with Program.Contact. They step frames with PlayerLoop and then check target visibility, camera
 * position, hinge motors and the TriggerAct counters. Shapes are picked by id from
 * Draw_my.all_object.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

/// <summary>Switch triggers: what editorF.CreateSwitch gives TriggerAct in play, and what a contact sets off.</summary>
public class TriggerTests : GameTest
{
    static GameObject Shape(int id) => Draw_my.all_object[id].gameObject;
    /// <summary>
    /// Contact always comes from the object named "head", so these calls stand for the player
    /// touching the shape.
    /// </summary>
    static void PlayerTouches(int id) => Program.Contact(GameObject.Find("head"), Shape(id));

    [Fact]
    public void SwitchShowsItsTargetOnlyWhenThePlayerTouchesAndARestartKeepsOneAction()
    {
        Play("Seclab_2");
        TriggerAct trigger = Shape(2).GetComponent<TriggerAct>();
        Assert.True(Shape(2).GetComponent<PolygonCollider2D>().enabled && Shape(2).GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Equal(0f, Shape(2).GetComponent<RageSpline>().fillColor1.a);
        Assert.False(Shape(3).activeSelf);

        // A non-player spline under "Objects" touching the switch must leave the target hidden, so
        // only the player contact below reveals it.
        Program.Contact(GameObject.Find("Objects").GetComponentInChildren<RageSpline>().gameObject, Shape(2));
        Assert.False(Shape(3).activeSelf);
        PlayerTouches(2);
        Assert.True(Shape(3).activeSelf);
        Assert.Equal(1, trigger.tr_on);

        // Restart plus two frames must keep the same TriggerAct instance, reset tr_on to 0 and
        // keep tr_del at one entry, not one per load.
        Find<GameUI>("Game").Restart();
        PlayerLoop.Frames(2);
        Assert.Same(trigger, Shape(2).GetComponent<TriggerAct>());
        Assert.Equal((1, 0), (trigger.tr_del.Count, trigger.tr_on));
    }

    [Fact]
    public void ObjectWithAPlainAndACameraSwitchRunsBoth()
    {
        Play("Seclab_4");
        TriggerAct trigger = Shape(2).GetComponent<TriggerAct>();
        // Two camera positions here mean the object carries two actions: a plain one and a camera
        // one.
        Assert.Equal(2, trigger.tr_cam_pos.Count);
        PlayerTouches(2);
        Assert.Equal(("dynamic", 10f), (Shape(3).tag, Shape(3).GetComponent<Rigidbody2D>().mass));
        Assert.True(Shape(3).activeSelf);
        // The camera component stays disabled while the scripted move runs, and after five frames
        // the camera sits exactly on the stored position.
        Assert.False(Camera.main.GetComponent<ProCamera2D>().enabled);
        Assert.False(Shape(2).activeSelf);
        PlayerLoop.Frames(5);
        Assert.Equal(new Vector3(30, 6, -20), Camera.main.transform.position);
    }

    [Fact]
    public void CameraSwitchWithFollowMovesTheCameraAndFollowsAgain()
    {
        Play("Seclab_3");
        PlayerTouches(2);
        Assert.Equal(new Vector3(20, 5, -20), Camera.main.transform.position);
        // With follow set, the position jumps at once and ProCamera2D is back on, so the camera
        // then tracks "centr" to within 8 in x and 4 in y.
        Assert.True(Camera.main.GetComponent<ProCamera2D>().enabled);
        PlayerLoop.Frames(5);
        Vector3 rider = GameObject.Find("centr").transform.position, camera = Camera.main.transform.position;
        Assert.InRange(camera.x - rider.x, -8, 8);
        Assert.InRange(camera.y - rider.y, -4, 4);
        Assert.Equal(-20f, camera.z);
    }

    [Fact]
    public void AlwaysSwitchFiresAtOnceAndSpinsItsTargetOnAMotor()
    {
        Play("Seclab_5");
        // tr_on is already 1 right after loading, with no contact.
        Assert.Equal(1, Shape(2).GetComponent<TriggerAct>().tr_on);
        // Without this, the twelve frames would not advance game time for the motor.
        Time.timeScale = 1;
        PlayerLoop.Frames(12);
        HingeJoint2D hinge = Shape(2).GetComponent<HingeJoint2D>();
        Assert.Equal((true, 100f), (hinge.useMotor, hinge.motor.motorSpeed));
        Assert.Equal(RigidbodyType2D.Static, hinge.connectedBody.bodyType);
        Assert.Same(Shape(2).transform, hinge.connectedBody.transform.parent);
    }

    [Fact]
    public void CameraOnlySwitchJoinsTheObjectsActionsAndOnlyRotatingTargetsSpin()
    {
        Play("Seclab_5");
        // Adds a camera-only switch to the loaded level. Shape 2's tr_rot then reads {1, 0}, so
        // the camera action joins as a second, non-rotating entry.
        editorF.CreateSwitch(16, 3, 0, Color.white, 0, 2, 1, 0, 0, new List<objects_trigger>(),
            new List<camera_trigger> { new camera_trigger { v = new Vector3(30, 6, -20) } }, GameObject.Find("Special").transform, false, 0);
        Assert.Equal(new[] { 1, 0 }, Shape(2).GetComponent<TriggerAct>().tr_rot);
        Time.timeScale = 1;
        PlayerLoop.Frames(12);
        Assert.True(Shape(2).GetComponent<HingeJoint2D>());
        // Shape 1 is not a rotating target, so it gains neither a hinge nor a body.
        Assert.False(Shape(1).GetComponent<HingeJoint2D>() || Shape(1).GetComponent<Rigidbody2D>());
    }

    [Fact]
    public void ObjectsSwitchDeletesItsTargetAndEndsWhenTheLastContactLeaves()
    {
        GameObject switchShape = new GameObject("p"), target = new GameObject("b"), box = new GameObject("box") { tag = "dynamic" };
        GameObject player = new GameObject("head") { layer = LayerMask.NameToLayer("player") };
        box.AddComponent<PolygonCollider2D>();
        player.AddComponent<PolygonCollider2D>();
        switchShape.AddComponent<RageSpline>().SetPhysics(RageSpline.Physics.Polygon);
        TriggerAct trigger = switchShape.AddComponent<TriggerAct>();
        trigger.tr_act = 1;
        // Every per-action list gets one entry, so all lists line up at index 0 with tr_del and
        // tr_cam_pos.
        foreach (List<int> list in new[] { trigger.tr_mass, trigger.tr_rot, trigger.tr_hide, trigger.tr_follow }) list.Add(0);
        trigger.tr_del.Add(2);
        trigger.tr_cam_pos.Add(Vector3.zero);
        trigger.target_obj.Add(target.AddComponent<RageSpline>());
        PlayerLoop.Frame();

        Program.Contact(player, switchShape);
        Assert.True(target.activeSelf);
        // A "dynamic" box touching the switch runs the delete action, and the target goes
        // inactive.
        Program.Contact(box, switchShape);
        Assert.False(target.activeSelf);
        Program.Contact(box, switchShape, "Exit");
        Assert.Equal((0, 0), (trigger.Ncontacts, trigger.tr_on));
    }
}
