/*
 * Holds a jointed body together until upal becomes true, then breaks it apart. upal is static, so
 * GameUI's swipe or any other code can set it. Update also sets it when both joints of either pair
 * fj[0]/fj[1] or fj[2]/fj[3] are gone, or while the z key is held, and then calls Connect_false.
 */
using UnityEngine;


public class join : MonoBehaviour {

    HingeJoint2D[] Hing;
    HingeJoint2D[] Hing2;
    SpringJoint2D[] Spr;
    SpringJoint2D[] Spr1;
    SpringJoint2D[] Spr2;
    HingeJoint2D[] noglim;
    HingeJoint2D[] nogflim;
    DistanceJoint2D[] dj;

    public GameObject tors_a;
    public GameObject tors_b;
    public GameObject centr;
    public GameObject leg_r_b;
    public GameObject leg_l_b;
   public  FrictionJoint2D SprHead;
    public static bool upal = false;
    public static bool tors = false;

    public FixedJoint2D[] fj = new FixedJoint2D[4];
    // Use this for initialization
    void Start()
    {
        // Static fields keep their values across scene loads, so they are cleared here; otherwise
        // a reloaded level would start already broken apart.
        upal = false;
        tors = false;
        Spr1 = tors_a.GetComponents<SpringJoint2D>();
        noglim = leg_r_b.GetComponents<HingeJoint2D>();
        nogflim = leg_l_b.GetComponents<HingeJoint2D>();
    }

    /// <summary>
    /// Destroys the four fixed joints, the head friction joint and the first two springs on tors_a,
    /// disables the tors_b hinge and tors_a's second hinge, widens the first hinge on leg_r_b and
    /// leg_l_b to -5..155 degrees, and moves centr to tors_a and parents it there. tors_a needs at
    /// least two hinges and two springs. The method runs on every frame for as long as upal is
    /// true.
    /// </summary>
    void Connect_false() {
        upal = true;
   
        Destroy(fj[0]);
        Destroy(fj[1]);
        Destroy(fj[2]);
        Destroy(fj[3]);
         Destroy(SprHead);
        HingeJoint2D TorsBHing = tors_b.GetComponent<HingeJoint2D>();
        if (TorsBHing) {
            TorsBHing.enabled = false;
        }
        HingeJoint2D[] TorsAHing = tors_a.GetComponents<HingeJoint2D>();
        TorsAHing[1].enabled = false;
        JointAngleLimits2D noglim1 = noglim[0].limits;
        noglim1.min = -5f;
        noglim1.max = 155f;
        noglim[0].limits = noglim1;
        JointAngleLimits2D nogflim1 = nogflim[0].limits;
        nogflim1.min = -5f;
        nogflim1.max = 155f;
        nogflim[0].limits = nogflim1;
        for (int i = 0; i <2; i++) {
            Destroy(Spr1[i]);
        }
        centr.transform.position = tors_a.transform.position;
        centr.transform.parent = tors_a.transform;

    }

    // Update is called once per frame
    void Update() {

        // In Unity a destroyed component compares as false, so this also catches joints that were
        // removed elsewhere.
        if (!fj[0] && !fj[1]) {
            upal = true;
        }
        if (!fj[2] && !fj[3]) {
            upal = true;
        }
        if (Input.GetKey("z")) {
            upal = true;
        }
        if (upal) {
            Connect_false();
        }

    }
}
