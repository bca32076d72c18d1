/*
 * Drives a jointed figure on a wheeled frame from keyboard keys or virtual buttons, once per frame
 * in Update. While the shared flag join.upal is false, the buttons pedal through the hinge motor
 * on zve and the rear wheel's angular velocity, brake by freezing the rear wheel, lean by sliding
 * the connected anchors of two springs on tors_a, and charge a jump that is released as an upward
 * force. While join.upal is true, the same buttons instead pose the limbs by placing and enabling
 * spring joints looked up by name, and releasing every direction key disables those springs again.
 * Wind and pedalling audio follow torso and wheel speed. AddObj must have filled joint before
 * Start builds the name dictionary from it.
 */
using System.Collections.Generic;
using System;
using Anima2D;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class hel_contr : MonoBehaviour {

    /// <summary>
    /// Start uses this to pick a key set: 1 gives arrows and space, 2 gives WASD and right shift.
    /// Any other value leaves all six key names unset.
    /// </summary>
    public int Player = 0;
    public int inv = 0;
    public GameObject bone;
    /// <summary>
    /// Divisor that turns rear-wheel angular velocity into the zve motor speed while pedalling.
    /// </summary>
    public float speed;
    public float centram;
    /// <summary>
    /// Rear-wheel spin limit, in absolute value. Below it, vr_ped is refreshed from the wheel;
    /// above it, the last value is kept.
    /// </summary>
    public float SpeedPed;
    /// <summary>
    /// Both this and speedmax are overwritten every Update by the speed-band checks, so their
    /// serialized values have no effect.
    /// </summary>
    public float speedcol = 0;
    public float speedmax = 0;
    //GameObjects
    public GameObject zve;
    public GameObject coleso_zad;
    public GameObject hand_r;
    public GameObject hand_l;
    public GameObject[] anim_joint;
    public GameObject hag;
    public float speedhag;
    //Pod
    public Vector2 pod;

    //AudioSource
    public AudioSource gas_audio;
    /// <summary>
    /// Gets its volume and pitch only once per brake press, set from the rear-wheel speed.
    /// </summary>
    public AudioSource stop_audio;
    public AudioSource wind_audio;
    public AudioSource standart_audio;

    //SpringJoints2D
    private SpringJoint2D[] sj;
    //arm_r_a
    public GameObject arm_ra;
    //arm_l_a
    public GameObject arm_la;
    //leg_r_a
    public GameObject leg_ra;
    //leg_l_a
    public GameObject leg_la;
    //tors_a
    public GameObject tors_a;
    //rama
    public GameObject rama;
    //ParentCoM
    public GameObject com;

    //Oth
    public float torq;
    /// <summary>
    /// Angular velocity forced onto rama on every frame a lean key is held. Left uses it as given
    /// and Right negates it, which overrides any spin the physics produced.
    /// </summary>
    public float ramanacl;
    public float jump;
    /// <summary>
    /// Per-frame step for the lean anchors. The y part moves half as far as x, so a step of 0.1
    /// moves an anchor by (0.1, 0.05).
    /// </summary>
    public float speed_naklon;
    public float speed_naklon_hel;

    /// <summary>
    /// Lean target for sj[0]. Pressing Left moves its anchor x down toward this value, and Right
    /// uses sj_r_new.x the same way for sj[1].
    /// </summary>
    public Vector2 sj_l_new;//Up L
    public Vector2 sj_r_new;//down R

    /// <summary>
    /// Rest anchors captured in Start. With no lean or jump key held, the anchors step back toward
    /// these.
    /// </summary>
    private Vector2 sj_l_def;//Up L
    private Vector2 sj_r_def;//down R

    public Vector2 sj2jimp;
    public Vector2 spring_new;

    //key codes
    private string left_b;
    private string right_b;
    private string up_b;
    private string down_b;
    private string jump_b;
    private string shift_b;

    //soft input system
    private bool Left_key;
    private bool Right_key;
    private bool Up_key;
    private bool Down_key;
    private bool Jump_key;
    private bool Shift_key;

    /// <summary>
    /// Update turns the first object off and the second on for as long as join.upal is true.
    /// </summary>
    public GameObject VehControlAdd;
    public GameObject HelControlAdd;

    //Skript
    private HingeJoint2D hinge;
    /// <summary>
    /// JointMotor2D is a struct, so this is a copy. Every change must be written back through
    /// hinge.motor before it takes effect.
    /// </summary>
    private JointMotor2D motor;
    private HingeJoint2D hinge_zad;
    private JointMotor2D motor_zad;
    public SpringJoint2D[] joint;

    /// <summary>
    /// Set while jump is held and cleared on release, so a release acts only once.
    /// </summary>
    private bool jump_beg;
    /// <summary>
    /// Last computed pedal motor speed. It holds its value once the wheel spins faster than
    /// SpeedPed.
    /// </summary>
    private float vr_ped;
    /// <summary>
    /// A 0/1 latch that limits the brake sound setup to the first frame of each Down press.
    /// </summary>
    private int trz;
    /// <summary>
    /// Object names that AddObj searches for. Update later reads the springs by these same names
    /// from j; head and tors_a are collected but never read there.
    /// </summary>
    private string[] add_physic = { "head", "tors_a", "arm_r_a", "arm_r_b", "arm_r_c", "arm_l_a", "arm_l_b", "arm_l_c", "leg_r_a", "leg_r_b", "leg_r_c", "leg_l_a", "leg_l_b", "leg_l_c" };
    /// <summary>
    /// Filled in Start from each spring's name. A duplicate name makes Dictionary.Add throw. A name
    /// that Update reads but that is missing here throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, SpringJoint2D> j = new Dictionary<string, SpringJoint2D>();
    /// <summary>
    /// Jump charge. It starts at 8, rises while jump is held, and goes back to 8 after a grounded
    /// release.
    /// </summary>
    private float sila_jmp = 8;
    /// <summary>
    /// Multiplier on the pedalling sound pitch. It is 2 while the brake is held and 1 otherwise.
    /// </summary>
    private int mn = 1;

    /// <summary>
    /// Editor context-menu action. GameObject.Find returns null for a name with no active object,
    /// and the GetComponent call on that null then throws, so every listed object must be active in
    /// the scene.
    /// </summary>
    [ContextMenu("Добавить объекты :)")]
    private void AddObj() {
        joint = new SpringJoint2D[add_physic.Length];
        for (int i = 0; i < add_physic.Length; i++) {
            GameObject gm = GameObject.Find(add_physic[i]);
            joint[i] = gm.GetComponent<SpringJoint2D>();
        }
    }

    /// <summary>
    /// Builds the name lookup and lowers rama's centre of mass to local (0, -1), then moves the com
    /// marker there so it shows that point. It caches both hinge motors and the two torso springs.
    /// It records the rest anchors and binds the key names. sj[0] and sj[1] follow the component
    /// order on tors_a, which must hold at least two SpringJoint2D.
    /// </summary>
    void Start() {
        foreach (SpringJoint2D sj in joint) {
            j.Add(sj.name, sj);
        }
        rama.GetComponent<Rigidbody2D>().centerOfMass = new Vector2(0.0f, -1);
        com.transform.localPosition = new Vector3(rama.GetComponent<Rigidbody2D>().centerOfMass.x, rama.GetComponent<Rigidbody2D>().centerOfMass.y, 0);
        hinge = zve.GetComponent<HingeJoint2D>();
        motor = hinge.motor;
        hinge_zad = coleso_zad.GetComponent<HingeJoint2D>();
        motor_zad = hinge_zad.motor;
        sj = tors_a.GetComponents<SpringJoint2D>();
        // A sound_off value of 0 means sound is enabled. The looping sources start only in that
        // case, and their volume is still driven every frame in Update.
        if (GB.sound_off == 0) {
            gas_audio.Play();
            wind_audio.Play();
        }
        sj_l_def = sj[0].connectedAnchor;
        sj_r_def = sj[1].connectedAnchor;
        if (Player == 1) {
            left_b = "left";
            right_b = "right";
            up_b = "up";
            down_b = "down";
            jump_b = "space";
            shift_b = "left shift";
        }
        if (Player == 2) {
            left_b = "a";
            right_b = "d";
            up_b = "w";
            down_b = "s";
            jump_b = "right shift";
            shift_b = "left shift";
        }
        // Marks each virtual button as released, so a touch state left from earlier doesn't read
        // as held on the first frame.
        CrossPlatformInputManager.SetButtonUp(left_b);
        CrossPlatformInputManager.SetButtonUp(right_b);
        CrossPlatformInputManager.SetButtonUp(up_b);
        CrossPlatformInputManager.SetButtonUp(down_b);
        CrossPlatformInputManager.SetButtonUp(jump_b);
        CrossPlatformInputManager.SetButtonUp(shift_b);
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so the index runs from 0 to 5.
    /// blood_audio needs at least six clips, hit_bmx_audio needs five, and bmx_wheel_audio needs
    /// six.
    /// </summary>
    public void blood_sound() {
        if (GB.sound_off == 0)
            standart_audio.PlayOneShot(blood_audio[UnityEngine.Random.Range(0, 6)], 1f);
    }
    public void hit_bmx_sound() {
        if (GB.sound_off == 0)
            standart_audio.PlayOneShot(hit_bmx_audio[UnityEngine.Random.Range(0, 5)], 1f);
    }
    public void hit_wheel_sound() {
        if (GB.sound_off == 0)
            standart_audio.PlayOneShot(bmx_wheel_audio[UnityEngine.Random.Range(0, 6)], 0.4f);
    }

    public AudioClip[] blood_audio;
    public AudioClip[] hit_bmx_audio;
    public AudioClip[] bmx_wheel_audio;

    /// <summary>
    /// The brake latch and the rear-wheel angle captured on the first frame of a Down press. The
    /// wheel is held at that angle until Down is released.
    /// </summary>
    private bool torm_raz = false;
    private float torm_rot;

    /// <summary>
    /// The blocks run in a fixed order each frame: read input, then set audio, then lean, jump,
    /// pedal, brake and motor decay, then the limb poses. The last block undoes the poses when no
    /// direction key is held. Later writes win within a frame.
    /// </summary>
    void Update() {
        //For Hel Control
        if (join.upal) {
            hand_r.GetComponent<SpriteMeshAnimation>().frame = 0;
            hand_l.GetComponent<SpriteMeshAnimation>().frame = 0;
            VehControlAdd.SetActive(false);
            HelControlAdd.SetActive(true);
        }
        #region INPUT
        // While dead, all six inputs read as released. This makes the code further down take its
        // no-key branches, such as returning the anchors and disabling the limb springs.
        if (GB.dead)
        {
            Left_key = false;
            Right_key = false;
            Up_key = false;
            Down_key = false;
            Jump_key = false;
            Shift_key = false;
        }
        else
        {
            // A non-short-circuit OR, so a physical key and a matching virtual button both count
            // as held.
            Left_key = UnityEngine.Input.GetKey(left_b) | CrossPlatformInputManager.GetButton(left_b);
            Right_key = UnityEngine.Input.GetKey(right_b) | CrossPlatformInputManager.GetButton(right_b);
            Up_key = UnityEngine.Input.GetKey(up_b) | CrossPlatformInputManager.GetButton(up_b);
            Down_key = UnityEngine.Input.GetKey(down_b) | CrossPlatformInputManager.GetButton(down_b);
            Jump_key = UnityEngine.Input.GetKey(jump_b) | CrossPlatformInputManager.GetButton(jump_b);
            Shift_key = UnityEngine.Input.GetKey(shift_b) | CrossPlatformInputManager.GetButton(shift_b);
        }
        #endregion
        float colv = coleso_zad.GetComponent<Rigidbody2D>().velocity.magnitude;
        float velv = tors_a.GetComponent<Rigidbody2D>().velocity.magnitude;
        // The volume grows with the fifth power of torso speed, scaled by 1e-7. A speed of 10
        // gives 0.01, and a speed of 20 gives 0.32. AudioSource clamps volume to 1, which is
        // reached at a speed of about 25.
        wind_audio.volume = Mathf.Pow(velv, 5) * 0.0001f / 1000;
        wind_audio.pitch = 0.7f + wind_audio.volume;
        if (colission.isColl == 1) {
            // With colv at 10, the volume is 0.5 and the pitch is 1.5 × 0.5 = 0.75. The pitch
            // becomes 1.5 while mn is 2.
            gas_audio.volume = colv / 20;
            gas_audio.pitch = (1f + gas_audio.volume) * 0.5f * mn;
        } else {
            gas_audio.pitch = 0;
            gas_audio.volume = 0;
        }
        // A frozen timescale silences the wind, but the pedalling sound keeps whatever settings
        // the block above gave it.
        if (Time.timeScale == 0) {
            wind_audio.volume = 0;
        }

        // The first press of any of the six buttons starts time and sets pause_start. Because the
        // flag stays true after that, this runs only once.
        if (GB.pause_start == false & (Left_key | Right_key | Up_key | Down_key | Jump_key | Shift_key)) {
            Time.timeScale = 1;
            GB.pause_start = true;
        }

        // The x check comes before the step, so the anchor can pass the target by up to one step.
        // From 0 with a step of 0.1 and a target of -0.25, x goes to -0.1, -0.2 and -0.3, then
        // stops.
        if (Left_key & join.upal == false & FinishCollision.fin == false & Time.timeScale > 0 & GB.dead == false) {
            if (sj[0].connectedAnchor.x >= sj_l_new.x) {
                sj[0].connectedAnchor -= new Vector2(speed_naklon, speed_naklon * 0.5f);
            }
            rama.GetComponent<Rigidbody2D>().angularVelocity = ramanacl;
        }
        if (Right_key & join.upal == false & FinishCollision.fin == false & Time.timeScale > 0 & GB.dead == false) {
            if (sj[1].connectedAnchor.x <= sj_r_new.x) {
                sj[1].connectedAnchor += new Vector2(speed_naklon, -speed_naklon * 0.5f);
            }
            rama.GetComponent<Rigidbody2D>().angularVelocity = -ramanacl;
        }
        // Holding jump spreads both lean anchors at once and adds 3.7 to the charge on every
        // rendered frame. The holding time needed in seconds therefore depends on the frame rate,
        // and the cap of 30 is applied only when the key is released.
        if (Jump_key & join.upal == false & FinishCollision.fin == false & Time.timeScale > 0 & GB.dead == false) {
            if (sj[1].connectedAnchor.x <= sj_r_new.x) {
                sj[1].connectedAnchor += new Vector2(speed_naklon, -speed_naklon * 0.5f);
            }
            if (sj[0].connectedAnchor.x >= sj_l_new.x) {
                sj[0].connectedAnchor -= new Vector2(speed_naklon, speed_naklon * 0.5f);
            }
            sila_jmp += 3.7f;
        }
        if (Jump_key & join.upal == false & GB.dead == false)
            jump_beg = true;
        // The jump fires on release, and only if either wheel is grounded. The applied force is
        // the charge times 1000 upward (30000 at the cap); a charge of 10 or less makes no jump.
        // About 1 frame of holding takes it past 10 (8 + 3.7 = 11.7), and releasing in the air
        // drops the charge without resetting it.
        if (Jump_key == false & join.upal == false & jump_beg & GB.dead == false) {
            if (coliss_jump.isGrounded | coliss_jump_zad.isGrounded_zad)
            {
                if (sila_jmp > 30)
                    sila_jmp = 30;
                if (sila_jmp > 10)
                {
                    rama.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0, sila_jmp * 1000), rama.transform.position);
                }
                sila_jmp = 8;
            }
            jump_beg = false;
        } else {
            rama.GetComponent<ConstantForce2D>().torque = 0;
        }
        // Each anchor steps back toward its rest x only while neither its own lean key nor jump is
        // held. It can also pass the rest value by one step.
        if (Left_key == false & Jump_key == false & join.upal == false) {
            if (sj[0].connectedAnchor.x <= sj_l_def.x) {
                sj[0].connectedAnchor += new Vector2(speed_naklon, speed_naklon * 0.5f);
            }
        }
        if (Right_key == false & Jump_key == false & join.upal == false) {
            if (sj[1].connectedAnchor.x >= sj_r_def.x) {
                sj[1].connectedAnchor -= new Vector2(speed_naklon, -speed_naklon * 0.5f);
            }
        }
        //Ped
        if (Up_key & FinishCollision.fin == false & Time.timeScale > 0 & join.upal == false & GB.dead == false) {
            // For example, a spin of -400 with speed 4 gives a motor speed of 100. This value is
            // then held for as long as the wheel spins faster than SpeedPed.
            if (Mathf.Abs(coleso_zad.GetComponent<Rigidbody2D>().angularVelocity) < SpeedPed) {
                vr_ped = Mathf.Abs(coleso_zad.GetComponent<Rigidbody2D>().angularVelocity / speed);
            }
            motor.motorSpeed = vr_ped;
            hinge.motor = motor;
        }
        // Pedalling pushes the rear wheel toward negative spin, so the code tests -angularVelocity
        // against speed bands. From 300 to 600 the cap is 600 with a step of 200. From 600 to 1200
        // it is 1200 with a step of 150, and from 1200 to 1800 it is 1600 with a step of 100. The
        // band ends are exclusive. Spin of exactly 300, 600 or 1200, or above 1800, gets 300 with
        // a step of 250, and since such spin is already past -300 the push below adds nothing.
        if (-coleso_zad.GetComponent<Rigidbody2D>().angularVelocity > 300 & -coleso_zad.GetComponent<Rigidbody2D>().angularVelocity < 600) {
            speedmax = 600;
            speedcol = 200;
        } else {
            speedmax = 300;
            speedcol = 250;
        }
        if (-coleso_zad.GetComponent<Rigidbody2D>().angularVelocity > 600 & -coleso_zad.GetComponent<Rigidbody2D>().angularVelocity < 1200) {
            speedmax = 1200;
            speedcol = 150;
        }
        if (-coleso_zad.GetComponent<Rigidbody2D>().angularVelocity > 1200 & -coleso_zad.GetComponent<Rigidbody2D>().angularVelocity < 1800) {
            speedmax = 1600;
            speedcol = 100;
        }
        // For example, a spin of -400 falls in the 600/200 band, so one frame moves it to -600. On
        // the next frame, -600 lands in the default 300/250 band, and no further push is applied.
        if (Up_key & coleso_zad.GetComponent<Rigidbody2D>().angularVelocity > -speedmax & FinishCollision.fin == false & Time.timeScale > 0 & join.upal == false & GB.dead == false) {
            coleso_zad.GetComponent<Rigidbody2D>().angularVelocity -= speedcol;
        }
        //Torm
        if (Down_key & FinishCollision.fin == false & Time.timeScale > 0 & join.upal == false & GB.dead == false) {
            coleso_zad.GetComponent<Rigidbody2D>().angularVelocity = 0;
            if(torm_raz == false)
            {
                torm_rot = coleso_zad.transform.localEulerAngles.z;
                torm_raz = true;
            }
            coleso_zad.GetComponent<Rigidbody2D>().MoveRotation(torm_rot);
            if (trz == 0 & GB.sound_off == 0) {
                stop_audio.volume = colv / 20;
                stop_audio.pitch = (1f + gas_audio.volume) * 0.5f;
                trz = 1;
                mn = 2;
            }
        }
        // Releasing the brake clears both latches and writes back the cached rear motor, then
        // disables it. The next Down press will capture a new hold angle.
        if (Down_key == false & FinishCollision.fin == false & Time.timeScale > 0 & join.upal == false) {
            trz = 0;
            mn = 1;
            coleso_zad.GetComponent<Rigidbody2D>().AddTorque(0);
            hinge_zad.motor = motor_zad;
            hinge_zad.useMotor = false;
            torm_raz = false;
        }
        //ped
        if (Up_key == false & motor.motorSpeed > 0 & FinishCollision.fin == false & Time.timeScale > 0) {
            motor.motorSpeed -= 70;
            hinge.motor = motor;
            if (motor.motorSpeed < 0) {
                motor.motorSpeed = 0;
                hinge.motor = motor;
            }
        }
        //Move_Center
        if (Left_key & join.upal & FinishCollision.fin == false & GB.dead == false) {
            // JointAngleLimits2D is a struct as well. The narrowed torso range of -5 to 5 takes
            // effect only when it is assigned back below.
            JointAngleLimits2D tors = tors_a.GetComponent<HingeJoint2D>().limits;
            tors.min = -5;
            tors.max = 5;
            if (arm_ra.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_r_a"]) {
                    j["arm_r_a"].connectedAnchor = new Vector2(3.539f, 0.8415f);
                    j["arm_r_a"].enabled = true;
                }
                if (j["arm_r_b"]) {
                    j["arm_r_b"].connectedAnchor = new Vector2(2.316f, 2.9286f);
                    j["arm_r_b"].enabled = true;
                }
            }
            if (arm_la.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_l_a"]) {
                    j["arm_l_a"].connectedAnchor = new Vector2(3.539f, 0.8415f);
                    j["arm_l_a"].enabled = true;
                }
                if (j["arm_l_b"]) {
                    j["arm_l_b"].connectedAnchor = new Vector2(2.316f, 2.9286f);
                    j["arm_l_b"].enabled = true;
                }
            }
            tors_a.GetComponent<HingeJoint2D>().limits = tors;
            if (leg_ra.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_r_a"]) {
                    j["leg_r_a"].connectedAnchor = new Vector2(-2.328f, -0.24f);
                    j["leg_r_a"].enabled = true;
                }
                if (j["leg_r_b"]) {
                    j["leg_r_b"].connectedAnchor = new Vector2(-1.82f, 2.776f);
                    j["leg_r_b"].enabled = true;
                }
            }
            if (leg_la.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_l_a"]) {
                    j["leg_l_a"].connectedAnchor = new Vector2(-2.328f, -0.24f);
                    j["leg_l_a"].enabled = true;
                }
                if (j["leg_l_b"]) {
                    j["leg_l_b"].connectedAnchor = new Vector2(-1.82f, 2.776f);
                    j["leg_l_b"].enabled = true;
                }
            }
        }
        // This pose also drives the third arm segment. It leaves the torso limits as earlier
        // blocks last set them.
        if (Right_key & join.upal & FinishCollision.fin == false & GB.dead == false) {
            if (arm_ra.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_r_a"]) {
                    j["arm_r_a"].connectedAnchor = new Vector2(1.611f, -1.7141f);
                    j["arm_r_a"].enabled = true;
                }
                if (j["arm_r_b"]) {
                    j["arm_r_b"].connectedAnchor = new Vector2(1.7568f, -3.856f);
                    j["arm_r_b"].enabled = true;
                }
                if (j["arm_r_c"]) {
                    j["arm_r_c"].connectedAnchor = new Vector2(1.7568f, -3.856f);
                    j["arm_r_c"].enabled = true;
                }
            }
            if (arm_la.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_l_a"]) {
                    j["arm_l_a"].connectedAnchor = new Vector2(1.611f, -1.7141f);
                    j["arm_l_a"].enabled = true;
                }
                if (j["arm_l_b"]) {
                    j["arm_l_b"].connectedAnchor = new Vector2(1.7568f, -3.856f);
                    j["arm_l_b"].enabled = true;
                }
                if (j["arm_l_c"]) {
                    j["arm_l_c"].connectedAnchor = new Vector2(1.7568f, -3.856f);
                    j["arm_l_c"].enabled = true;
                }
            }
            if (leg_ra.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_r_a"]) {
                    j["leg_r_a"].connectedAnchor = new Vector2(-2.3282f, -0.24047f);
                    j["leg_r_a"].enabled = true;
                }
                if (j["leg_r_b"]) {
                    j["leg_r_b"].connectedAnchor = new Vector2(-4.5681f, -0.107f);
                    j["leg_r_b"].enabled = true;
                }
            }
            if (leg_la.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_l_a"]) {
                    j["leg_l_a"].connectedAnchor = new Vector2(-2.3282f, -0.24047f);
                    j["leg_l_a"].enabled = true;
                }
                if (j["leg_l_b"]) {
                    j["leg_l_b"].connectedAnchor = new Vector2(-4.5681f, -0.107f);
                    j["leg_l_b"].enabled = true;
                }
            }
        }
        // The legs use the same anchors as in the Right pose, and only the arm targets differ.
        if (Up_key & join.upal & GB.dead == false) {
            if (arm_ra.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_r_a"]) {
                    j["arm_r_a"].connectedAnchor = new Vector2(3.74f, -0.4422f);
                    j["arm_r_a"].enabled = true;
                }
                if (j["arm_r_b"]) {
                    j["arm_r_b"].connectedAnchor = new Vector2(6.97f, 0.1355f);
                    j["arm_r_b"].enabled = true;
                }
            }
            if (arm_la.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_l_a"]) {
                    j["arm_l_a"].connectedAnchor = new Vector2(3.74f, -0.4422f);
                    j["arm_l_a"].enabled = true;
                }
                if (j["arm_l_b"]) {
                    j["arm_l_b"].connectedAnchor = new Vector2(6.97f, 0.1355f);
                    j["arm_l_b"].enabled = true;
                }
            }
            if (leg_ra.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_r_a"]) {
                    j["leg_r_a"].connectedAnchor = new Vector2(-2.3282f, -0.24047f);
                    j["leg_r_a"].enabled = true;
                }
                if (j["leg_r_b"]) {
                    j["leg_r_b"].connectedAnchor = new Vector2(-4.5681f, -0.107f);
                    j["leg_r_b"].enabled = true;
                }
            }
            if (leg_la.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_l_a"]) {
                    j["leg_l_a"].connectedAnchor = new Vector2(-2.3282f, -0.24047f);
                    j["leg_l_a"].enabled = true;
                }
                if (j["leg_l_b"]) {
                    j["leg_l_b"].connectedAnchor = new Vector2(-4.5681f, -0.107f);
                    j["leg_l_b"].enabled = true;
                }
            }
        }
        // Moves all four limbs to new anchors and narrows the torso range to -5 to 5.
        if (Down_key & join.upal & GB.dead == false) {
            if (arm_ra.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_r_a"]) {
                    j["arm_r_a"].connectedAnchor = new Vector2(-0.319851f, -0.2767057f);
                    j["arm_r_a"].enabled = true;
                }
                if (j["arm_r_b"]) {
                    j["arm_r_b"].connectedAnchor = new Vector2(4.110022f, -0.8322291f);
                    j["arm_r_b"].enabled = true;
                }
            }
            if (arm_la.GetComponent<HingeJoint2D>().enabled) {
                if (j["arm_l_a"]) {
                    j["arm_l_a"].connectedAnchor = new Vector2(-0.319851f, -0.2767057f);
                    j["arm_l_a"].enabled = true;
                }
                if (j["arm_l_b"]) {
                    j["arm_l_b"].connectedAnchor = new Vector2(4.110022f, -0.8322291f);
                    j["arm_l_b"].enabled = true;
                }
            }
            if (leg_ra.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_r_a"]) {
                    j["leg_r_a"].connectedAnchor = new Vector2(-0.1714f, -1.139f);
                    j["leg_r_a"].enabled = true;
                }
                if (j["leg_r_b"]) {
                    j["leg_r_b"].connectedAnchor = new Vector2(-1.305f, -2.0276f);
                    j["leg_r_b"].enabled = true;
                }
            }
            if (leg_la.GetComponent<HingeJoint2D>().enabled & tors_a.GetComponent<HingeJoint2D>().enabled) {
                if (j["leg_l_a"]) {
                    j["leg_l_a"].connectedAnchor = new Vector2(-0.1714f, -1.139f);
                    j["leg_l_a"].enabled = true;
                }
                if (j["leg_l_b"]) {
                    j["leg_l_b"].connectedAnchor = new Vector2(-1.305f, -2.0276f);
                    j["leg_l_b"].enabled = true;
                }
            }
            JointAngleLimits2D tors = tors_a.GetComponent<HingeJoint2D>().limits;
            tors.min = -5;
            tors.max = 5;
            tors_a.GetComponent<HingeJoint2D>().limits = tors;
        }
        // Hand frame 1 is applied only while join.tors is false.
        if (Shift_key & join.upal == true & join.tors == false & GB.dead == false) {
            hand_r.GetComponent<SpriteMeshAnimation>().frame = 1;
            hand_l.GetComponent<SpriteMeshAnimation>().frame = 1;
        }

        // Runs whether or not join.upal is set, and Shift and jump don't count here. With no
        // direction key held, the torso range widens to -5 to 50 and every limb spring used by the
        // poses is switched off, so a pose lasts only while its key is held.
        if (Right_key == false & Left_key == false & Up_key == false & Down_key == false) {
            JointAngleLimits2D tors = tors_a.GetComponent<HingeJoint2D>().limits;
            tors.min = -5;
            tors.max = 50;
            tors_a.GetComponent<HingeJoint2D>().limits = tors;
            if (j["arm_r_a"]) {
                j["arm_r_a"].enabled = false;
            }
            if (j["arm_l_a"]) {
                j["arm_l_a"].enabled = false;
            }
            if (j["arm_r_b"]) {
                j["arm_r_b"].enabled = false;
            }
            if (j["arm_l_b"]) {
                j["arm_l_b"].enabled = false;
            }
            if (j["arm_r_c"]) {
                j["arm_r_c"].enabled = false;
            }
            if (j["arm_l_c"]) {
                j["arm_l_c"].enabled = false;
            }

            if (j["leg_r_b"]) {
                j["leg_r_b"].enabled = false;
            }
            if (j["leg_l_b"]) {
                j["leg_l_b"].enabled = false;
            }
            if (j["leg_r_a"]) {
                j["leg_r_a"].enabled = false;
            }
            if (j["leg_l_a"]) {
                j["leg_l_a"].enabled = false;
            }
        }
    }

}
