using UnityEngine;

/// <summary>
/// Front wheel: isGrounded while it touches something, for hel_contr's jump.
/// </summary>
public class coliss_jump : MonoBehaviour {
    public static bool isGrounded = false;

    void OnCollisionEnter2D(Collision2D col) {
        isGrounded = true;
    }
    void OnCollisionStay2D(Collision2D col) {
        isGrounded = true;
    }
    void OnCollisionExit2D(Collision2D col) {
        isGrounded = false;
    }
}
