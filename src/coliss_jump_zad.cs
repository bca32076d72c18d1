using UnityEngine;

/// <summary>
/// Rear wheel: isGrounded_zad while it touches something, for hel_contr's jump.
/// </summary>
public class coliss_jump_zad : MonoBehaviour {
    public static bool isGrounded_zad = false;

    void OnCollisionEnter2D(Collision2D col) {
        isGrounded_zad = true;
    }
    void OnCollisionStay2D(Collision2D col) {
        isGrounded_zad = true;
    }
    void OnCollisionExit2D(Collision2D col) {
        isGrounded_zad = false;
    }
}
