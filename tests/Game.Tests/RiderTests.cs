/*
 * Plays The_begin and drives the rider with keys, swipes and Touch contacts, then reads rigidbody
 * velocities, joint motors and spring anchors by part name. Static flags on colission,
 * coliss_jump, coliss_jump_zad and join hold the contact and collapse state that the controls
 * read.
 */
using Anima2D;
using UnityEngine;
using Xunit;

/// <summary>The rider: riding with hel_contr, the wheels' contacts, the collapse with join, and the camera that follows.</summary>
public class RiderTests : GameTest
{
    static GameObject Part(string name) => GameObject.Find(name);
    static Rigidbody2D Body(string name) => Part(name).GetComponent<Rigidbody2D>();

    [Fact]
    public void KeysStartTheLevelPedalBrakeAndLean()
    {
        Play("The_begin");
        Assert.Equal(0f, Time.timeScale);
        Input.SetKey("up", true);
        // Pressing up starts the level (timeScale 1, pause_start set), spins the rear wheel at
        // -700 and runs the zve motor at 50 only while the key is held.
        PlayerLoop.Frames(3);
        Assert.Equal((1f, true), (Time.timeScale, GB.pause_start));
        Assert.Equal(-700f, Body("coleso_zad").angularVelocity);
        Assert.Equal(50f, Part("zve").GetComponent<HingeJoint2D>().motor.motorSpeed);
        Input.SetKey("up", false);
        PlayerLoop.Frame();
        Assert.Equal(0f, Part("zve").GetComponent<HingeJoint2D>().motor.motorSpeed);

        Hold("down", 1);
        // Down brakes: the rear wheel's spin drops to 0.
        Assert.Equal(0f, Body("coleso_zad").angularVelocity);

        SpringJoint2D[] lean = Part("tors_a").GetComponents<SpringJoint2D>();
        // Left moves the first lean spring's anchor to -0.3 and spins the frame at 150. Right
        // mirrors this with the second spring and -150.
        Hold("left", 5);
        Assert.Equal(-0.3f, lean[0].connectedAnchor.x, 3);
        Assert.Equal(150f, Body("rama").angularVelocity);
        Hold("right", 5);
        Assert.Equal(0.3f, lean[1].connectedAnchor.x, 3);
        Assert.Equal(-150f, Body("rama").angularVelocity);
    }

    [Fact]
    public void WheelContactsSetTheirFlagsUntilTheyLeave()
    {
        Play("The_begin");
        Touch("coleso_zad", "Objects");
        Touch("coleso_pered", "Objects");
        Assert.Equal((1, true, true), (colission.isColl, coliss_jump.isGrounded, coliss_jump_zad.isGrounded_zad));
        // The rear wheel leaving clears both isColl and isGrounded_zad, while the front wheel's
        // flag stays set.
        Touch("coleso_zad", "Objects", "Exit");
        Assert.Equal((0, true, false), (colission.isColl, coliss_jump.isGrounded, coliss_jump_zad.isGrounded_zad));
    }

    [Fact]
    public void JumpPushesUpWithItsChargeOnlyWhileAWheelIsGrounded()
    {
        Play("The_begin");
        Touch("coleso_pered", "Objects");
        Hold("space", 2);
        // The push grows with hold time: two frames give 15400 × fixedDeltaTime and ten frames
        // give 30000 × fixedDeltaTime.
        Assert.Equal(15400 * Time.fixedDeltaTime, Body("rama").velocity.y, 2);
        Body("rama").velocity = Vector2.zero;
        Hold("space", 10);
        Assert.Equal(30000 * Time.fixedDeltaTime, Body("rama").velocity.y, 2);

        Body("rama").velocity = Vector2.zero;
        Touch("coleso_pered", "Objects", "Exit");
        Hold("space", 2);
        // With no wheel grounded, the same hold gives no push.
        Assert.Equal(0f, Body("rama").velocity.y);
    }

    [Fact]
    public void SwipeOrZCollapsesTheRiderAndThenTheFallenControlsAct()
    {
        Play("The_begin");
        // A 50-unit swipe is too short to collapse the rider. A 150-unit swipe collapses it and
        // swaps the vehicle controls for the fallen ones.
        Program.Swipe(50, 0);
        Assert.False(join.upal);
        Program.Swipe(150, 0);
        Assert.True(join.upal);
        Assert.False(Find<hel_contr>("Player").VehControlAdd.activeSelf);
        Assert.True(Find<hel_contr>("Player").HelControlAdd.activeSelf);

        Input.SetKey("left shift", true);
        Input.SetKey("left", true);
        // Left shift plus left extends the right arm's spring to 3.539 and shows frame 1 of the
        // hand.
        PlayerLoop.Frame();
        SpringJoint2D arm = Part("arm_r_a").GetComponent<SpringJoint2D>();
        Assert.True(arm.enabled);
        Assert.Equal(3.539f, arm.connectedAnchor.x);
        Assert.Equal(1, Find<SpriteMeshAnimation>("hand_r").frame);
    }

    [Fact]
    public void HoldingZCollapsesTheRider()
    {
        Play("The_begin");
        Hold("z", 1);
        Assert.True(join.upal);
    }

    [Fact]
    public void RiderCollapsesWhenBothJointsOfAPairAreGone()
    {
        Play("The_begin");
        join rider = Find<join>("Player");
        // Destroy takes effect at the end of a frame, hence the two frames. Losing one joint of
        // the fj[0]/fj[1] pair is not enough.
        Object.Destroy(rider.fj[0]);
        PlayerLoop.Frames(2);
        Assert.False(join.upal);

        Object.Destroy(rider.fj[1]);
        PlayerLoop.Frames(2);
        // After the collapse, tors_a's second hinge is off, the right leg limit is 155, centr is
        // reparented to tors_a, and fj[2] and the head sprite are destroyed.
        Assert.True(join.upal);
        Assert.False(rider.tors_a.GetComponents<HingeJoint2D>()[1].enabled);
        Assert.Equal(155f, rider.leg_r_b.GetComponent<HingeJoint2D>().limits.max);
        Assert.Same(rider.tors_a.transform, rider.centr.transform.parent);
        Assert.True(rider.fj[2] == null && rider.SprHead == null);
    }

    [Fact]
    public void CameraFollowsTheRiderWithinTheMaxDistance()
    {
        Play("The_begin");
        // The level starts frozen, so time is unfrozen for the camera to move.
        Time.timeScale = 1;
        Part("Player").transform.position = new Vector3(100, 0, 0);
        // The camera takes its target's place from the frame before.
        PlayerLoop.Frames(2);
        Transform camera = Camera.main.transform;
        // After two frames the camera sits 8 units behind the rider at z = -20. Over 300 frames it
        // closes to within one unit of x = 100.
        Assert.Equal(100 - 8f, camera.position.x, 3);
        Assert.Equal(-20f, camera.position.z);
        PlayerLoop.Frames(300);
        Assert.InRange(camera.position.x, 99, 101);
    }
}
