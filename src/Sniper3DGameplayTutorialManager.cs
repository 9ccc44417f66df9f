/*
 * Steps a player through the first gameplay tutorial by showing one prompt at a time, and its
 * public methods are the entry points for each step. Start shows the begin prompt unless the saved
 * gameplay-tutorial flag is set. Most steps hide every prompt through DisableAll, stop highlight
 * pulses through CancelAllAnim, show their own prompt, pulse its highlight with a LeanTween
 * ping-pong scale, and append a marker to Constants.EventTutorialString. ForceElimination sets
 * DisableAllTutorials, after which the guarded steps return early. The slow-motion part waits five
 * seconds, then turns the camera toward a set enemy and freezes time.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DGameplayTutorialManager : MonoBehaviour {
	void Start() {
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
			ForceBeginButton();
		}
	}
	
	void Update() {
	
	}

	public AnimateTweenUsingPositionArray Zoom;
	public AnimateTweenUsingPositionArray Fire;

	public Transform ZoomAnim;
	public Transform FireAnim;
	public GameObject Zoom1;
	public GameObject Fire1;
	public GameObject Breather;
	public Transform BeginButton;
	public Transform ZoomButton;
	public Transform FireButton;
	public Transform ZoomScope;
	public Transform Drag;
	public Transform SlowMO;
	public Transform Elimination;
	public Transform ForceSlowMO;
	public Transform BeginHighlight;
	public Transform ToggleZoomHighlight;
	public Transform BreatherHighlight;
	public Transform ZoomScopeHighlight;
	public Transform FireHighlight;
	public Sniper3DHandAnimation tutorialHandGuide;
	public Transform SecondEnemy;

	MouseLook mouseLook;

	/// <summary>
	/// Guards ForceZoomButton; ReInforceZoom clears it so the zoom prompt can be shown again.
	/// </summary>
	bool ZoomLearned = false;

	#region Game Play Tutorial

	public void ForceBeginButton() {
		if (DisableAllTutorials) return;
		DisableAll();
		BeginButton.gameObject.SetActive(true);
		CancelAllAnim();
	}

	/// <summary>
	/// Makes the body of slowMo run only once in this component's lifetime.
	/// </summary>
	private bool first_time = true;

	public void ForceZoomButton() {
		// Started before the DisableAllTutorials check, so the zoom control slides in even after
		// the tutorial has ended.
		StartCoroutine(MoveZoomButtonToScene());

		if (DisableAllTutorials) return;

		if(ZoomLearned) return;
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":DragToTarget");
		// Cached here and reused later by AimSeconEnemy.
		mouseLook = FindObjectOfType<MouseLook>();
		mouseLook.MovementTutorialOverride = true;
		DisableAll();
		if (!Zoom1.activeSelf)
                Zoom1.SetActive(true);
		ZoomButton.gameObject.SetActive(true);
		CancelAllAnim();
		// Pulses between the current scale and 1.3 every half second until CancelAllAnim stops it
		// and resets the scale to one.
		LeanTween.scale(ToggleZoomHighlight.gameObject,Vector2.one*1.3f,0.5f).setLoopPingPong();
	}

	/// <summary>
	/// Starts true, so ForceElimination shows its prompt only after ReInforceZoom or slowMo has
	/// cleared this flag.
	/// </summary>
	private bool EliminationShown = true;
	
	public void ReInforceZoom() {
		if (DisableAllTutorials) return;
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapFire1");
		ZoomLearned = false;
		EliminationShown = false;
		ForceZoomButton();
		// ForceZoomButton turns the movement override on, and this line runs after it, so the
		// override ends up off.
		FindObjectOfType<MouseLook>().MovementTutorialOverride = false;
	}

	public void ForceFireButton() {
		// Only while the third gameplay flag is unset: the override is set, and Fire1 is shown and
		// moved to local z -9.5 with x and y kept.
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			FindObjectOfType<MouseLook>().MovementTutorialOverride = true;
			if(Fire1) { 
				if(!Fire1.activeSelf) 
	            	Fire1.SetActive(true);
				Fire1.transform.localPosition = new Vector3(Fire1.transform.localPosition .x, Fire1.transform.localPosition.y, -9.5f);
			}
		}
		// The slide-in is skipped when Constants.Selected_Level is 3, since 3 - 1 == 2.
		if(Constants.Selected_Level-1!=2)
			StartCoroutine(MoveFireButtonToScene());
		if (DisableAllTutorials) return;

		DisableAll();

		// The fire control is switched on only when it is not already active in the hierarchy;
		// Zoom1 and Breather are hidden at that point.
		if(!FireButton.gameObject.activeInHierarchy){
			if (Zoom1 != null)
				Zoom1.SetActive(false);
			if (Breather != null)
				Breather.SetActive(false);
			FireButton.gameObject.SetActive(true);
		}

		CancelAllAnim();
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");
		LeanTween.scale(FireHighlight.gameObject,Vector2.one*1.1f,0.5f).setLoopPingPong();
	}
	
	IEnumerator MoveFireButtonToScene() {
		// Waits one frame at a time while the Fire component is inactive but its parent is active;
		// if the parent goes inactive, the wait ends and the move starts anyway.
		while(!Fire.isActiveAndEnabled && Fire.transform.parent.gameObject.activeSelf){
			yield return new WaitForEndOfFrame();
		}
		Fire.MoveToPostion(0,false,0.5f, () =>{
			FireAnim.gameObject.SetActive(true);
		});
	}
	
	IEnumerator MoveZoomButtonToScene() {
		// WaitForSeconds uses scaled time, so this 0.2-second delay does not finish while
		// Time.timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		while(!Zoom.isActiveAndEnabled && Zoom.transform.parent.gameObject.activeSelf){
			yield return new WaitForEndOfFrame();
		}
		Zoom.MoveToPostion(0,false,0.5f, () =>{
			ZoomAnim.gameObject.SetActive(true);
		});
	}

	public void ForceFireButton2() {
		// Unlike ForceFireButton, this moves Fire at once without waiting for it to become active.
		Fire.MoveToPostion(0,false,0.5f, () =>{
			FireAnim.gameObject.SetActive(true);
		});

		if (DisableAllTutorials) return;

		DisableAll();

		Zoom1.SetActive(false);
		FireButton.gameObject.SetActive(true);
		if (Fire1)
            Fire1.SetActive(true);
        CancelAllAnim();
        Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");
        FindObjectOfType<MouseLook>().MovementTutorialOverride = true;
    }


	public void AimSeconEnemy() {
		if (DisableAllTutorials) return;
		DisableAll();
		CancelAllAnim();
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":ZoomSlider");
		// Points the hand guide at SecondEnemy; mouseLook here is the instance cached by
		// ForceZoomButton.
		tutorialHandGuide.DirectedTo = SecondEnemy;
		mouseLook.AimSecondEnemy();
    }
	
	public void ForceZoomScope() {
		// Logged before the DisableAllTutorials check, so the marker is appended even after the
		// tutorial has ended.
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapZoom");
		if (DisableAllTutorials) return;
		DisableAll();
		ZoomScope.gameObject.SetActive(true);
		CancelAllAnim();
		LeanTween.scale(ZoomScopeHighlight.gameObject,Vector2.one*1.3f,0.5f).setLoopPingPong();
	}

	public void ForceDrag() {
		if (DisableAllTutorials) return;
		DisableAll();
		Drag.gameObject.SetActive(true);
	}

	public void ForceElimination() {
		CancelAllAnim();
		DisableAll();
		// Shows the prompt only when EliminationShown was false, then sets both flags so later
		// guarded steps return early; this method has no such guard itself.
		Elimination.gameObject.SetActive(!EliminationShown);
		EliminationShown = true;
		DisableAllTutorials = true;
		Constants.AppendAndLog(ref Constants.EventTutorialString, ":GoodJob");
	}
	#endregion
	#region Slow Motion Tutorial
	/// <summary>
	/// Seconds of scaled time that startSlowMoWait counts before the forced slow-motion prompt; at
	/// timeScale 1 that is five real seconds.
	/// </summary>
	float slowMOWaitForUser = 5;
	IEnumerator startSlowMoWait() {
		// Adds scaled deltaTime into slowMoWaitTimer until it passes 5, which takes about 300
		// frames at 60 fps.
		while(slowMoWaitTimer <= slowMOWaitForUser){
			slowMoWaitTimer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		if(!TutorialIsSlowMoPressed && LMC.g_enemyUnitsRemaining >=1) {
			DisableAll();
            ForceSlowMO.gameObject.SetActive(true);
            // Started by name, so it can be stopped with StopCoroutine("FollowTutorialEnemy").
            StartCoroutine("FollowTutorialEnemy");
            HudScript.letMeScope = true;
		}
		yield return null;
	}

	public GameObject SlowMoBlockers;
	
	IEnumerator FollowTutorialEnemy() {
		float elapsed = 0;
		bool isFirstTime = true;
		FindObjectOfType<MouseLook>().MovementTutorialOverride = true;
		// The DummyScript child serves as the aim point for the camera.
		DummyScript head = SlowMOTutorialEnemy.GetComponentInChildren<DummyScript> ();
		while(!SlowMOTutorialEnemy.GetComponent<EnemyScript> ().IsDead){
			GameObject MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
			Vector3 relativePos = head.transform.position - MainCamera.transform.position;
			var lookRotation = Quaternion.LookRotation(relativePos);
			// Lerp clamps its factor to 1, and Time.time * 2 reaches 1 once half a second has
			// passed since startup, so in practice the camera snaps to face the head every frame.
			MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, lookRotation, Time.time * 2.0f);
			// elapsed adds up scaled deltaTime; once timeScale is 0, deltaTime is 0, so it
			// stops growing.
			elapsed+=Time.deltaTime;
			// Runs once, two scaled seconds after the loop begins, and only if slow motion still
			// has not been pressed and an enemy remains. WaitForEndOfFrame keeps resuming at
			// timeScale 0, so the camera keeps tracking while time is frozen.
			if(elapsed >=2 && isFirstTime && !TutorialIsSlowMoPressed && LMC.g_enemyUnitsRemaining >=1) { 
				Time.timeScale = 0f;
				isFirstTime = false;
                SlowMoBlockers.SetActive(true);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion

	/// <summary>
	/// Read by both slow-motion coroutines; this class never sets it.
	/// </summary>
	public bool TutorialIsSlowMoPressed = false;
	
	public void slowMo() {
		if (first_time) {
			CancelAllAnim();
			DisableAll();
			if(Breather!=null)
				Breather.SetActive(true);
			// Shows the breather prompt, hides the zoom, fire and scope prompts, releases the
			// movement override and starts the five-second wait.
			SlowMO.gameObject.SetActive (true);
			FindObjectOfType<MouseLook>().MovementTutorialOverride = false;
			StartCoroutine("startSlowMoWait");
			EliminationShown = false;
			ZoomButton.gameObject.SetActive (false);
			FireButton.gameObject.SetActive (false);
			ZoomScope.gameObject.SetActive (false);
			LeanTween.scale(BreatherHighlight.gameObject,Vector2.one*1.3f,0.5f).setLoopPingPong();
			first_time = false;
		}
	}

	public void EnableFire() {
		if (Fire1 != null)
            Fire1.SetActive(true);
		DisableAll();
		if(Breather!=null)
			Breather.SetActive(false);
		FireButton.gameObject.SetActive(true);
	}

	public bool DisableAllTutorials = false;
	float slowMoWaitTimer = 0;

	/// <summary>
	/// Only SlowMO and ForceSlowMO are null-checked, so the other six references must be assigned.
	/// </summary>
	public void DisableAll() {
		BeginButton.gameObject.SetActive(false);
		ZoomButton.gameObject.SetActive(false);
		FireButton.gameObject.SetActive(false);
		ZoomScope.gameObject.SetActive(false);
		Drag.gameObject.SetActive(false);
		Elimination.gameObject.SetActive(false);

		if (SlowMO) SlowMO.gameObject.SetActive(false);
		if (ForceSlowMO) ForceSlowMO.gameObject.SetActive(false);
	}

	#region Animation

	/// <summary>
	/// Cancelling a ping-pong scale can stop a highlight mid-pulse, for example at 1.15, so each
	/// scale is reset to one afterwards.
	/// </summary>
	private void CancelAllAnim() {
		LeanTween.cancel(BeginHighlight.gameObject);
		LeanTween.cancel(ZoomScopeHighlight.gameObject);
		LeanTween.cancel(ToggleZoomHighlight.gameObject);
		LeanTween.cancel(FireHighlight.gameObject);

		BeginHighlight.localScale = Vector3.one;
		ZoomScopeHighlight.localScale = Vector3.one;
		ToggleZoomHighlight.localScale = Vector3.one;
		FireHighlight.localScale = Vector3.one;
	}
	#endregion

	#region  tmp
	/// <summary>
	/// The enemy that FollowTutorialEnemy tracks; it needs an EnemyScript and a DummyScript child.
	/// </summary>
	public GameObject SlowMOTutorialEnemy;
	#endregion
}
