using UnityEngine;

/// <summary>
/// Rear wheel: isColl is 1 while the wheel touches something and 0 after it leaves.
/// </summary>
public class colission : MonoBehaviour {
    public static int isColl = 0;

    void OnCollisionEnter2D(Collision2D col) {
        isColl = 1;
    }
    void OnCollisionStay2D(Collision2D col) {
        isColl = 1;
    }
    void OnCollisionExit2D(Collision2D col) {
        isColl = 0;
    }
}
