/*
 * Moves a camera after a target in two smoothed stages: FollowCam eases toward the target minus
 * CameraOffset, this object eases toward FollowCam, and TargetCam is placed from both while its z
 * stays fixed. Start snaps both followers onto the target so the first frame does not sweep in.
 * The x axis follows the slower second stage and y follows FollowCam; either can be mirrored, and
 * both stay within the maximum distances of the target.
 */
using UnityEngine;

public class SmoothFollow17 : MonoBehaviour {
	[Header("Цель")]
	public Transform target; //цель для камеры .
	[Header("Камера")]
	public Transform TargetCam; // камера .
	//точка камеры .
	[Header("Точка следящая за целью")]
	public Transform FollowCam; // follow cmera .
	[Header("Сдвиг камеры")]
	public Vector3 CameraOffset; //смещение камеры относительно оси игрока .
	[Header("Инверсия по оси X")]
	public bool invertX;
	[Header("Инверсия по оси Y")]
	public bool invertY;
	[Header("Максимальная дистанция по оси X")]
	public float MaxDistanceX;
	[Header("Максимальная дистанция по оси Y")]
	public float MaxDistanceY;
	private Vector3 _smoothDampVelocity;
	private Vector3 _smoothDampVelocityTohk;
	[Header("Сглаживание следящей точки")]
	public float smoothDampTimeFollowCam = 0.4f;
	private float distanceX;
	private float distanceY;
	[Header("Сглаживание камеры")]
	public float smoothDampTime = 0.2f; // коэфициент сглаживания для готовой позиции камеры .
	// инициализация позиций .
	void Start () {
		target = Camera.main.GetComponent<SelectPlayer>().Players[GB.PLAYER].GetComponent<join>().centr.transform;
		FollowCam.transform.position = new Vector3(target.position.x - CameraOffset.x,target.position.y - CameraOffset.y,FollowCam.transform.position.z);
		transform.position = new Vector3(target.position.x - CameraOffset.x,target.position.y - CameraOffset.y,transform.position.z);
	}
	float posX;
	float posY;  
	void  LateUpdate (){

		FollowCam.transform.position = Vector3.SmoothDamp(FollowCam.transform.position, target.position - CameraOffset, ref _smoothDampVelocityTohk, smoothDampTimeFollowCam);
		Vector3 smoothed = Vector3.SmoothDamp(transform.position, FollowCam.position, ref _smoothDampVelocity, smoothDampTime);
		transform.position = smoothed;
		// Mirrors the smoothed point across FollowCam: with FollowCam.x = 10 and smoothed x = 9,
		// the inverted x is 11.
		Vector3 newcoord = FollowCam.position + (FollowCam.position - smoothed);
		posX = smoothed.x;
		posY = FollowCam.transform.position.y;
		if (invertX) {
			posX = newcoord.x;
		}
		if (invertY) {
			posY = newcoord.y;
		}
		distanceX = FollowCam.transform.position.x - target.position.x;
		distanceY = FollowCam.transform.position.y - target.position.y;



		// The lag time shrinks as FollowCam drifts sideways: a gap of 2 gives (10 - 2) / 10 = 0.8
		// seconds.
		if (Mathf.Abs ( distanceX)> 0.0f) {
			smoothDampTimeFollowCam = (10-Mathf.Abs ( distanceX))/10;
		}

		// Clamps are measured from FollowCam and override inversion: with MaxDistanceY = 3 and
		// target y = 1, a gap of 4 puts the camera at y = 4.
		if (distanceY>=MaxDistanceY) {
			posY = target.position.y + MaxDistanceY;
		}
		if (distanceY<= -MaxDistanceY) {
			posY = target.position.y - MaxDistanceY;
		}
		if (distanceX>=MaxDistanceX) {
			posX = target.position.x + MaxDistanceX;
		}
		if (distanceX<= -MaxDistanceX) {
			posX = target.position.x - MaxDistanceX;
		}
		//	 перемещение камеры .
		TargetCam.transform.position  = new Vector3(posX,posY,TargetCam.transform.position.z);
	}
}
