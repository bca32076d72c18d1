/*
 * Links a skinned skeleton to a set of physics parts found by name. Reset places the root, gives
 * each skinned mesh a material plus the sorting order of its matching p_ object, and ties every
 * _par bone to the matching p_ rigidbody with a new FixedJoint2D. OnDrawGizmos draws those bones
 * in the Scene view.
 */
using UnityEngine;

public class ViewSkeleton : MonoBehaviour {

    public Transform rootNode;
    public Transform[] childNodes;
    bool show;
    /// <summary>
    /// Draws a line from each _par bone to its parent and a small cube at the bone, skipping
    /// r_leg_a_par. Bones whose name contains cl are green and the rest are blue; null entries are
    /// skipped.
    /// </summary>
    void OnDrawGizmos() {

        foreach (Transform child in childNodes) {
            if (child != null){
                if (child.name.Contains("_par")  && !child.name.Contains("r_leg_a_par")) {
                    Gizmos.color = Color.blue;

                    if (child.name.Contains("cl")) {
                        Gizmos.color = Color.green;
                    }
                    Gizmos.DrawLine(child.position, child.parent.position);
                    Gizmos.DrawCube(child.position, new Vector3(0.05f, 0.05f, 0.05f));
                }

            }
        }

    }
    private void Update() {

        //это для игры 
        if (Input.GetKeyDown(KeyCode.S)) {
            show = true;
        }

    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the Inspector.
    /// GetComponentsInChildren returns rootNode's own Transform as well as every descendant.
    /// </summary>
    public void Reset() {
        //находит все объекту 
        childNodes = rootNode.GetComponentsInChildren<Transform>();
        print("-----------------------" + rootNode.name);
        //устанавливает позицию, размер
        rootNode.transform.localScale = new Vector3(5.263158f, 5.263158f, 1);
        rootNode.transform.localRotation = Quaternion.Euler(0, 180, 0);
        rootNode.transform.localPosition = new Vector3(-1.41f, 7.21f, 0);


        //меняет материал и слой
        foreach (Transform child in childNodes) {

            if (child.GetComponent<SkinnedMeshRenderer>()) {

                string material_name = child.name;
                child.GetComponent<Renderer>().material = Resources.Load("Materials/" + material_name, typeof(Material)) as Material;

                string physobject_name = "p_" + material_name;
                // These meshes are mapped by hand to their p_ objects; every other mesh uses p_
                // followed by its own name.
                if (material_name == "hel_a") {
                    physobject_name = "p_Head";
                }
                if (material_name == "hel_b") {
                    physobject_name = "p_Tors_a";
                }
                if (material_name == "hel_c") {
                    physobject_name = "p_Tors_b";
                }
                if (material_name == "rubaha") {
                    physobject_name = "p_cl_d";
                }
                if (material_name == "volos") {
                    physobject_name = "p_hair_b";
                }
              

                print("NAME1  " + child.name + "NAME1  new " + physobject_name);

                // l_leg_t keeps its material but gets no sorting layer or order. GameObject.Find
                // returns null when no active object has the given name, so every other mapped p_
                // object must exist and be active.
                if (material_name != "l_leg_t") {
                    Renderer physobject_renderer = GameObject.Find(physobject_name).GetComponent<Renderer>();
                    child.GetComponent<Renderer>().sortingLayerName = "player";
                    child.GetComponent<Renderer>().sortingOrder = physobject_renderer.sortingOrder;

                    print("NAME  " + material_name + "cccc  " + physobject_renderer);
                }
            }
            if (child.name.Contains("_par")) {

                // The old joint is removed immediately so that running Reset again leaves exactly
                // one FixedJoint2D on the bone, connected to the current target.
                DestroyImmediate(child.gameObject.GetComponent("FixedJoint2D"));
                //присваивает новый объект анимации
                string rigidbodyname = "p_" + child.name.Replace("_par", string.Empty);
                if (child.name == "l_Tors_b_par") {
                    rigidbodyname = "p_Tors_b";
                }
                if (child.name == "hair_par") {
                    rigidbodyname = "p_Head";
                }

           

                print(rigidbodyname);
                Rigidbody2D body = GameObject.Find(rigidbodyname).GetComponent<Rigidbody2D>();


                FixedJoint2D fj = child.gameObject.AddComponent<FixedJoint2D>();
                fj.connectedBody = body;

                // The bone must already have a Rigidbody2D. Its tiny mass means it adds almost no
                // weight to the body it is fixed to, and interpolation smooths its drawn motion
                // between physics steps.
                Rigidbody2D rb = child.gameObject.GetComponent<Rigidbody2D>();
                rb.interpolation = RigidbodyInterpolation2D.Interpolate;
                rb.mass = 0.0001f;
                rb.angularDrag = 0;

            }
        }


    }
}
