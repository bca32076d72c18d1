using UnityEngine;

public class spJoint : MonoBehaviour
{
    public GameObject charSc;
    // Start is called before the first frame update
    void Start()
    {
        SpringJoint2D[] spj = GetComponents<SpringJoint2D>();

        foreach (SpringJoint2D j in spj)
        {
            // Halves every SpringJoint2D distance once at Start, so 2 becomes 1.
            j.distance = j.distance*0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
