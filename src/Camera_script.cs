/*
 * Moves this object to the swine's x and y, with z at 0, kept inside a fixed box, each time
 * checkToMove runs while permission is set.
 */
using UnityEngine;

public class Camera_script : MonoBehaviour {
	private Main_Script main;
	private Vector3 GetCamPos;
	public bool permission, once;

	void Start () {
		main = GameObject.Find("Controller").GetComponent<Main_Script>();
	}

	void Update () {
		
	}

	public void checkToMove() {
		if(permission && !main.isZooming && !main.next) {
			if(!main.blhKlik || once) {
				Vector3 target = new Vector3(main.swine.transform.position.x,main.swine.transform.position.y,0);
				// The bounds are x from -192 to 192 and y from -190 to 190, so a swine at x 250
				// puts the camera at x 192.
				if(target.x < -192) 
					target.x = -192;
				if(target.x > 192) 
					target.x = 192;
				if(target.y < -190) 
					target.y = -190;
				if(target.y > 190) 
					target.y = 190;
				gameObject.transform.position = target;
			}

			// A once call moves even while blhKlik is set, then cancels the Invoke and clears both
			// flags.
			if(!once) {
				if(main.next) {
					CancelInvoke("checkToMove");
					permission = false;
				}
			}
			else {
				CancelInvoke("checkToMove");
				permission = false;
				once = false;
			}
		}
	}
}
