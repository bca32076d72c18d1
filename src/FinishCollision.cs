/*
 * Ends the level once when a player-tagged collider enters this trigger: it sends Finish_level to
 * the UI object, plays the attached sound and sets the static fin, so later entries are ignored
 * while fin stays true.
 */
#pragma warning disable 618
using System.Linq.Expressions;
using System.Runtime;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class FinishCollision : MonoBehaviour{
	public GameObject UI;
    public static bool fin;
	void OnTriggerEnter2D (Collider2D coll){
		// With join.upal set, only the lowercase "player" tag counts; otherwise "Player" or
		// "player" both finish.
		if(join.upal == true){
            if(coll.gameObject.tag == "player" && fin == false && !GB.dead){
                UI.SendMessage ("Finish_level");
				print("FINISH HEL");
                fin = true;
				GetComponent<AudioSource>().Play ();
			}
		}
		if(coll.gameObject.tag == "Player" || coll.gameObject.tag == "player")
			{
            if(fin == false && join.upal == false && !GB.dead){
                UI.SendMessage ("Finish_level");
				print("FINISH ALL");
                fin = true;
				GetComponent<AudioSource>().Play ();
				}
			}
	}
}
