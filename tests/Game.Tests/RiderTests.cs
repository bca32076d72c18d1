using UnityEngine;
using Xunit;

/// <summary>The rider: riding with hel_contr and the collapse with join.</summary>
public class RiderTests : GameTest
{
    [Fact]
    public void RiderCollapsesWhenBothJointsOfAPairAreGone()
    {
        Play("The_begin");
        join rider = Find<join>("Player");
        Object.Destroy(rider.fj[0]);
        PlayerLoop.Frames(2);
        Assert.False(join.upal);

        Object.Destroy(rider.fj[1]);
        PlayerLoop.Frames(2);
        Assert.True(join.upal);
        Assert.False(rider.tors_a.GetComponents<HingeJoint2D>()[1].enabled);
        Assert.Equal(155f, rider.leg_r_b.GetComponent<HingeJoint2D>().limits.max);
        Assert.Same(rider.tors_a.transform, rider.centr.transform.parent);
        Assert.True(rider.fj[2] == null && rider.SprHead == null);
    }
}
