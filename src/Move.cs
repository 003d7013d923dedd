/*
 * Moves the player sprite using one of two schemes chosen by the static swipeControl flag, and
 * stops all input and motion once any of the four lost flags is set. In click mode, Update aims at
 * the pointer, sets a speed from the distance to it and spawns a marker on each new press, while
 * FixedUpdate steps toward that point. In swipe mode, Update shifts a clamped target by each
 * frame's drag, and FixedUpdate closes in at a speed scaled by the remaining distance. Start also
 * counts a round toward mission 3 when swipe control is on.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	RaycastHit hit;
	Ray ray;
	Vector3 targetPoint;
    [SerializeField] GameObject spriteAnim;
    GameObject prevSpriteObject;
	public static bool swipeControl;
    Vector3 lastClickPosition, deltaTouchPos, targetPosition;
    /// <summary>
    /// moveSpeed is overwritten by handleKlick on every frame the pointer is held; speed is the
    /// base rate for swipe mode.
    /// </summary>
    float moveSpeed = 2f, speed = 9f; 
    float distance;
	public GameObject background;
    /// <summary>
    /// Caps the distance factor in swipe mode, which also caps swipe speed at 9 × 2 = 18 units per
    /// second.
    /// </summary>
    float maxDistanceBoost = 2;

	// Use this for initialization
	void Start () {
		targetPoint = new Vector3 (0, 0, -1f);
        targetPosition = targetPoint;
		// Each round starts at the origin on z = -1. targetPosition starts there too, so swipe
		// mode does not move the player before the first drag.
		transform.position = targetPoint;

		if (PlayerPrefs.GetInt ("currentMission") == 3 && swipeControl) {
			float tempMissionProgress = PlayerPrefs.GetFloat ("missionProgress");
			tempMissionProgress++;
			PlayerPrefs.SetFloat ("missionProgress", tempMissionProgress);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (swipeControl) {
            if (!Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost)
            {
				handleSwipe ();
			}
		} else {	
            if ((Input.GetMouseButton (0) || Input.touchCount > 0) )
            {
				if( !Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost)
					handleKlick ();
			}

			if (Input.GetMouseButtonDown(0) && !Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost) {
				if(prevSpriteObject != null){
					// Destroying the previous marker first keeps at most one marker in the scene
					// at a time.
					Destroy(prevSpriteObject.gameObject);
				}

				GameObject spriteObject;
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				mousePos.z = 10f;
				
				spriteObject = Instantiate(spriteAnim,mousePos,Quaternion.identity) as GameObject;
				prevSpriteObject = spriteObject;
			}
		}
	}

	void FixedUpdate(){
		if (!Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost) {
			if (swipeControl) {
				moveSwipe();
			} else {
				moveKlick ();
			}
		}
	}

	void handleKlick(){
		targetPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		targetPoint.z = -1f;

		Vector3 difference =  targetPoint - transform.position;
		float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis (rotationZ, Vector3.forward);

		// Speed grows with the square of the distance and is capped at 19: a distance of 0.5 gives
		// 45 × 0.25 = 11.25, and any distance above about 0.65 hits the cap.
		moveSpeed = 45 * Vector3.Distance(targetPoint, transform.position) * Vector3.Distance(targetPoint, transform.position);
		if (moveSpeed > 19)
			moveSpeed = 19;
	}

	void moveKlick(){
		transform.position = Vector3.MoveTowards(transform.position,targetPoint, moveSpeed * Time.deltaTime);
	}

	void moveSwipe(){
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, (speed * Time.deltaTime * distance));
	}

	void handleSwipe(){
       if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began))
            {
                // A new press resets the reference point, so a drag never jumps by the gap since
                // the previous drag.
                lastClickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                Vector3 curentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // lastClickPosition is updated at the end of each held frame, so this is the drag
                // since the previous frame, not since the press.
                deltaTouchPos = curentMousePosition - lastClickPosition;
                Vector3 tempTargetPosition = targetPosition;
                tempTargetPosition += deltaTouchPos;

				// The target is clamped to plus or minus half of the background's local scale on
				// each axis, so a background scaled 20 wide keeps x within -10 to 10.
				tempTargetPosition.x = Mathf.Clamp(tempTargetPosition.x,-background.transform.localScale.x/2,background.transform.localScale.x/2);	
				tempTargetPosition.y = Mathf.Clamp(tempTargetPosition.y,-background.transform.localScale.y/2,background.transform.localScale.y/2);	
                targetPosition = tempTargetPosition;
                targetPosition.z = -1f;

                lastClickPosition = curentMousePosition;
            }
            // This runs every frame, held or not. At a remaining distance of 0.5, moveSwipe
            // travels 9 × 0.5 = 4.5 units per second, slowing as the player nears the target.
            distance = Vector3.Distance(transform.position, targetPosition);
            if (distance > maxDistanceBoost)
                distance = maxDistanceBoost;

            Vector3 difference = targetPosition - transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
	}
}
