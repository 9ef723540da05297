/*
 * Puts the player into climbing mode for as long as they stay inside this trigger and restores
 * normal movement when they leave. Start must run first, because both trigger handlers use the
 * player object it caches.
 */
using UnityEngine;

public class LadderRFPS : MonoBehaviour {
	GameObject playerObj;
	private InputControl InputComponent;

	[Tooltip("If false, climbing footstep sounds won't be played.")] 
	public bool playClimbingAudio = true;

	void Start () {
		// The player is found through the CameraControl on the main camera, so that camera must
		// exist when Start runs.
		playerObj = Camera.main.transform.GetComponent<CameraControl>().playerObj;
		InputComponent = playerObj.GetComponent<InputControl>();
	}

	void OnTriggerStay (Collider other) {
		if(other.gameObject.tag == "Player"){
			FPSRigidBodyWalker script = playerObj.GetComponent<FPSRigidBodyWalker>();
			script.climbing = true;

			if(!playClimbingAudio){ // disable footstep audio while climbing, if set with the variable
				script.noClimbingSfx = true;
			}

			// This runs on every physics step inside the trigger. With crouch held and vertical
			// input below 0.1, crouching is turned off.
			if(Mathf.Abs(script.inputY) < 0.1f && InputComponent.crouchHold){
		        script.crouchState = false;
			}
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "Player"){
			FPSRigidBodyWalker script = playerObj.GetComponent<FPSRigidBodyWalker>();
			script.climbing = false;
			// Sets landStartTime a quarter second after the moment the player leaves the ladder.
			script.landStartTime = Time.time+.25f;
			script.jumpBtn = false;
			script.noClimbingSfx = false;
		}
	}
}
