/*
 * Moves a tutorial hand pointer. Start picks one looping motion by priority: custom, then
 * vertical, then horizontal, then diagonal. Each is a LeanTween out-and-back over the set units
 * that restarts itself. IsAlongCurve adds a one-second path tween through Vectors on top of that.
 * In custom mode, Update places the Hand GUITexture each frame on a sweep from the screen centre
 * toward DirectedTo's screen position. OnEnable and OnDisable keep Hand's active state in step
 * with this component.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DHandAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (IsCustom) {
		}else if(IsVertical){
			MoveVerticalUnits(VerticalUnits);
		
		}else if(IsHorizontal){
			MoveHorizontalUnits(HorizontalUnits);

		}else if(IsAcross){
			MoveAcross(AcrossUnits);

		}

		if(IsAlongCurve){
			LeanTween.moveLocal(gameObject, Vectors, 1).setLoopClamp();
		}
	}
	public bool IsVertical = false;
	public float VerticalUnits = 0;
	public bool IsHorizontal = false;
	public float HorizontalUnits = 0;
	public bool IsAcross = false;
	public float AcrossUnits = 0;

	public float AnimationTime = 5;

	public Transform DirectedTo;

	Vector3 ConvertTotk2dReference(Vector3 target) {
		// Shifts a point by half of 800 by 480, so (400, 240) becomes (0, 0); this transform's z
		// is kept.
		return new Vector3 (target.x-(800/2),target.y-(480/2),transform.localPosition.z);
	}

	public bool IsCustom = false;

	public Camera cam;

	public GUITexture Hand;
	public Vector3 offset;
	public bool IsAlongCurve = false;
	public Vector3[] Vectors;
	void Update() {
		if(IsCustom){
			Vector3 pos = cam.WorldToScreenPoint(DirectedTo.position);
			// t climbs by one per scaled second. For example, at t = 0.5 with centre (400, 240)
			// and target (600, 340), the hand sits at (500, 290). When t reaches 1, that frame
			// uses the target itself and t restarts at 0.
			if( t < 1){
				pos = Vector3.Lerp(new Vector3(Screen.width / 2f, Screen.height / 2f, pos.z),pos,t);
				t+= Time.deltaTime;
			}else{
				t = 0;
			}
			Rect r = new Rect();
			pos = pos + offset;
			r.x = pos.x;
			r.y = pos.y;
			r.width = 50;
			r.height = 50;
			Hand.pixelInset = r;
		}
	}

	float t;

	IEnumerator CustomMovement() {
		while(true){
			Vector3 target = cam.WorldToScreenPoint(DirectedTo.position);
			target = new Vector3(target.x,target.y,transform.localPosition.z);

			Vector3 origin = new Vector3(0,0,transform.localPosition.z);

			target = target + offset;
			origin = origin + offset;
			transform.localPosition = origin;

			LeanTween.moveLocal(gameObject,target,1);
			yield return new WaitForSeconds(1);
		}
	}

	void MoveVerticalUnits(float units) {
		// Each half-cycle takes AnimationTime, so one up-and-down cycle takes 10 seconds by
		// default. The next cycle reads VerticalUnits again, so changes to the field take effect
		// then.
		LeanTween.moveLocalY(transform.gameObject,transform.localPosition.y+units,AnimationTime).setOnComplete( () => {
			LeanTween.moveLocalY(transform.gameObject,transform.localPosition.y-units,AnimationTime).setOnComplete(delegate(){
				MoveVerticalUnits(VerticalUnits);
			});
		});
	}

	void MoveHorizontalUnits(float units) {
		LeanTween.moveLocalX(transform.gameObject,transform.localPosition.x+units,AnimationTime).setOnComplete( () => {
			LeanTween.moveLocalX(transform.gameObject,transform.localPosition.x-units,AnimationTime).setOnComplete(delegate(){
				MoveHorizontalUnits(HorizontalUnits);
			});
		});
	}

	void MoveAcross(float units) {
		LeanTween.moveLocal(transform.gameObject,transform.localPosition + new Vector3(units,units,0),AnimationTime).setOnComplete( () => {
			LeanTween.moveLocal(transform.gameObject,transform.localPosition - new Vector3(units,units,0),AnimationTime).setOnComplete(delegate(){
				MoveAcross(AcrossUnits);
			});
		});
	}

	void OnEnable() {
			if(Hand!=null)
				Hand.gameObject.SetActive(true);
	}

	void OnDisable() {
			if(Hand!=null)
				Hand.gameObject.SetActive(false);
	}
}
