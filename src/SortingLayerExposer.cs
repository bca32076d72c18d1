/*
 * Copies the sorting layer name and order set in the inspector onto this object's
 * SkinnedMeshRenderer in Awake, so the object must have one.
 */
using UnityEngine;



 public class SortingLayerExposer : MonoBehaviour
    {
        public int SortingOrder;
        public string SortingLayerName = "Default";

        void Awake()
        {
            
           gameObject.GetComponent<SkinnedMeshRenderer>().sortingLayerName = this.SortingLayerName;
            gameObject.GetComponent<SkinnedMeshRenderer>().sortingOrder = this.SortingOrder;
        }
    } // class SortingLayerExposer
