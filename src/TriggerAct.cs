/*
 * Makes a level object act as a trigger that changes other objects when it is touched. The lists
 * are parallel, with one entry per target_obj item, and say for each target whether to hide or
 * show it, give it mass, spin it with a motor, or move the camera. Touching or entering this
 * object calls Activate, which applies each entry and sets tr_on so that repeat calls do nothing
 * until the contact ends. ActivateStart hides, at start, the targets that are meant to appear on
 * activation. RotDelay attaches the motors 0.15 seconds after activation.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyPortrait;

public class TriggerAct : MonoBehaviour {
   
    /// <summary>
    /// Set to 1 after Activate has run. It is reset to 0 when the contacts end, or when another
    /// trigger shows this object again.
    /// </summary>
    public int tr_on;
    /// <summary>
    /// Chooses which contacts fire the trigger: 0 for the player or vehicle layers, 1 for objects
    /// tagged drag or dynamic, 2 for both.
    /// </summary>
    public int tr_act = 0;
    public int Ncontacts;
    /// <summary>
    /// These lists are indexed like target_obj, so each must have at least as many entries.
    /// tr_cam_pos may instead be empty, which skips the camera step.
    /// </summary>
    public List<int> tr_mass = new List<int>();
    public List<int> tr_rot = new List<int>();
    public List<int> tr_del = new List<int>();
    public List<int> tr_hide = new List<int>();
    public List<Vector3> tr_cam_pos = new List<Vector3>();
    public List<int> tr_follow = new List<int>();
    public List<RageSpline> target_obj = new List<RageSpline>();
   
    
    
    

/// <summary>
/// JointMotor2D is a struct, so assigning it to hinge.motor copies its settings.
/// </summary>
private JointMotor2D jm;

int nn;

private RageSpline trRot;



    // Use this for initialization
    void Start () {
        
        ActivateStart();
    }



    void OnCollisionStay2D(Collision2D col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer("player") | col.gameObject.layer == LayerMask.NameToLayer("vehicle")) & (tr_act == 0|tr_act==2))
        {
            Activate();
        }

        if ((col.gameObject.tag == "drag" | col.gameObject.tag == "dynamic") & (tr_act == 1 | tr_act == 2))
        {
            Activate();
        }

    
    }


    void OnCollisionExit2D(Collision2D col)
    {
       // & and | bind tighter than &&, so this reads as (layer match or tag match) and no contacts
       // left. tr_act is not checked here.
       if ((col.gameObject.layer == LayerMask.NameToLayer("player") | col.gameObject.layer == LayerMask.NameToLayer("vehicle"))| (col.gameObject.tag == "drag" | col.gameObject.tag == "dynamic") && (col.contacts.Length == 0))
       {
          tr_on = 0;
       }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer("player") | col.gameObject.layer == LayerMask.NameToLayer("vehicle")) & (tr_act == 0|tr_act==2))
        {
            Activate(); 
        }

        if ((col.gameObject.tag == "drag" | col.gameObject.tag == "dynamic") &(tr_act == 1|tr_act == 2))
        {
            Activate();
        }         
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer("player") | col.gameObject.layer == LayerMask.NameToLayer("vehicle")) & (tr_act == 0|tr_act==2))
        {
            // When tr_act is 2, an object that matches both tests is counted twice, and
            // OnTriggerExit2D subtracts twice as well.
            Ncontacts++;
            Activate();
        }

        if ((col.gameObject.tag == "drag" | col.gameObject.tag == "dynamic") &(tr_act == 1|tr_act == 2))
        {
            Ncontacts++;
            Activate();
        }
       
    }


    void OnTriggerExit2D(Collider2D col)
    {
       
        if ((col.gameObject.layer == LayerMask.NameToLayer("player") | col.gameObject.layer == LayerMask.NameToLayer("vehicle")) & (tr_act == 0|tr_act==2))
        {
            Ncontacts--;
        }

        if ((col.gameObject.tag == "drag" | col.gameObject.tag == "dynamic") &(tr_act == 1|tr_act == 2))
        {
            Ncontacts--;
        }
        if (Ncontacts <= 0)
        {
            tr_on = 0;
        }

    }

    /// <summary>
    /// Called through Invoke from Activate. The motor speed is 100 times the tr_rot entry, so -2
    /// gives -200 and turns the other way.
    /// </summary>
    public void RotDelay()
    {
        nn = 0;

        foreach (RageSpline trg in target_obj)
        {
           if (tr_rot[nn] == 0)
            {
                nn++;
                continue;
            }
           // GetComponentsInChildren includes the object itself, so a count of 1 means the target
           // has no children yet. In that case a body of mass 800 is added if missing, an axle
           // from Resources is parented at the target's position and made static when tr_mass is
           // 0, and the two are joined by a motorised hinge. Once the axle exists the target has a
           // child, so later calls take the else branch and only change the motor.
           if (trg.gameObject.GetComponentsInChildren<Transform>().Length == 1)
            {

                Rigidbody2D trgRigidbody2D = trg.GetComponent<Rigidbody2D>();
                if (!trg.GetComponent<Rigidbody2D>())
                {
                    trgRigidbody2D = trg.gameObject.AddComponent<Rigidbody2D>();
                    trgRigidbody2D.mass = 800;
                    trgRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
                }

                GameObject load = (GameObject)Resources.Load("Sprites/EmptyRot", typeof(GameObject));
                GameObject axle = Instantiate(load, Vector3.zero, load.transform.localRotation);


                if (tr_mass[nn] == 0)
                {
                    axle.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                }


                axle.transform.parent = trgRigidbody2D.transform;

                axle.transform.position = trgRigidbody2D.transform.position;


                HingeJoint2D hinge = trg.gameObject.AddComponent<HingeJoint2D>();
                hinge.useMotor = true;

                hinge.connectedBody = axle.GetComponent<Rigidbody2D>();
                jm.maxMotorTorque = 10000;
                jm.motorSpeed = 100 * tr_rot[nn];
                hinge.motor = jm;
            }
            else
            {
                HingeJoint2D hinge = trg.gameObject.GetComponent<HingeJoint2D>();
                jm.maxMotorTorque = 10000;
                jm.motorSpeed = 100 * tr_rot[nn];
                hinge.motor = jm;
            }

            trg.reload=true;
            nn++;
        }
    }

    /// <summary>
    /// Runs from Start. A tr_hide of 1 on any entry makes this trigger's own spline transparent and
    /// turns its collider into a trigger. A tr_del of 1 hides that target until Activate shows it.
    /// </summary>
    public void ActivateStart()
    {

           nn=0;



         foreach (RageSpline trg in target_obj)
         {

              if (tr_hide[nn] == 1)
               {
                   gameObject.GetComponent<RageSpline>().SetFillColor1(new Color(0, 0, 0, 0));
                   gameObject.GetComponent<RageSpline>().RefreshMeshInEditor(true, true, false);
 
                   gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
                    gameObject.GetComponent<RageSpline>().reload = true;
               }

               if (tr_del[nn] == 1)
               {
                    trg.gameObject.SetActive(false);
                    trg.reload=true;
               
        }
               nn++;
         }

    }

    public void Activate()
    {

        if (tr_on==0)
        {

            nn = 0;


         foreach (RageSpline trg in target_obj)
            {


                
                    // A non-zero camera position hides the target, turns off the camera follow
                    // component and places the camera there. A tr_follow of 1 turns following back
                    // on.
                    if (tr_cam_pos.Count> 0)
                   {
                        if (tr_cam_pos[nn] != Vector3.zero)
                        {
                            trg.gameObject.SetActive(false);
                            trg.reload = true;

                            Camera.main.gameObject.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
                        Camera.main.gameObject.transform.position = tr_cam_pos[nn];
                       }

                        if(tr_follow[nn]==1)
                        {
                         Camera.main.gameObject.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;
                        }

                    }

                    if (tr_del[nn] == 2)
                    {
                        trg.gameObject.SetActive(false);
                        trg.reload=true;
                }


                    // Shows a target hidden by ActivateStart and clears its tr_on, so a target
                    // that is itself a trigger can fire again.
                    if (tr_del[nn] == 1)
                    {
                        trg.gameObject.SetActive(true);
                        trg.reload = true;

                    if (trg.gameObject.GetComponent<TriggerAct>())
                          trg.gameObject.GetComponent<TriggerAct>().tr_on = 0;
                    }

                if (tr_mass[nn] > 0)
                 {
                    if (trg.gameObject.GetComponent<Rigidbody2D>()==null)
                    {
                        Renderer _renderer = trg.gameObject.GetComponent<Renderer>();
                        _renderer.material.SetInt("_Reff", 0);
                        Rigidbody2D trgRigidbody2D = trg.gameObject.AddComponent<Rigidbody2D>();
                        trgRigidbody2D.mass = tr_mass[nn];
                        trgRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;

                        // Tagging the target dynamic lets triggers with tr_act 1 or 2 react to it.
                        trg.tag = "dynamic";
                        trg.reload = true;
                    }
                    else
                    {
                        Rigidbody2D trgRigidbody2D = trg.gameObject.GetComponent<Rigidbody2D>();
                        trgRigidbody2D.mass = tr_mass[nn];
                        trgRigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;

                        trg.tag = "dynamic";
                        trg.reload = true;
                    }

                    // Index 0 is the target's own body, so index 1 is the first child body. For
                    // example, an axle made static by RotDelay becomes dynamic here.
                    if (trg.gameObject.GetComponentsInChildren<Rigidbody2D>().Length > 1 &&trg.gameObject.GetComponentsInChildren<Rigidbody2D>()[1])
                       {
                            Rigidbody2D childRigidbody2D = trg.gameObject.GetComponentsInChildren<Rigidbody2D>()[1];
                            childRigidbody2D.bodyType = RigidbodyType2D.Dynamic;
                        }







                    }

                    if (tr_rot[nn] != 0)
                    {

                        // Each target with a rotation schedules RotDelay, and each RotDelay call
                        // walks every target.
                        Invoke("RotDelay", 0.15f);


                
                    }

                nn++;
            }

            tr_on = 1;
        }


    }
 
 
 
 
	// Update is called once per frame
	void Update () {
		
	}
}
