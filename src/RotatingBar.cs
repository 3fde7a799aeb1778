/*
 * Swings the bar back and forth until the player stops it, then grades the stop angle into a depth
 * bonus for the hook. After the throwing animation, it sets the hook to "throwing". MoveScript
 * sets rotate back to true once a haul has been tallied.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RotatingBar : MonoBehaviour {

    private MoveScript moveScript;
    public GameObject lengthButton;
    public GameObject strengthButton;
    public GameObject earningsButton;
    public GameObject textBar;
    public GameObject ui;
    private GameObject hook;
    public GameObject money;
    public float speed = 2f;
    public float maxRotation = 90f;
    public bool rotate = true;



    // Use this for initialization
    void Start() {
        hook = GameObject.FindWithTag("Hook");
        moveScript = hook.gameObject.GetComponent<MoveScript>();
	}
	
	// Update is called once per frame
	void Update () {
        if (this.rotate == true) {
            // Oscillates between -maxRotation and +maxRotation degrees at a rate set by speed.
            transform.rotation = Quaternion.Euler(0, 0, maxRotation * Mathf.Sin(Time.time * speed));
        }
	}

    public void onStopRotating() {

        
        Debug.Log("throwing");
        this.rotate = false;
        money.SetActive(false);
        lengthButton.SetActive(false);
        strengthButton.SetActive(false);
        earningsButton.SetActive(false);

        float angle;
        angle = transform.eulerAngles.z;
        Text textInBar = textBar.gameObject.GetComponent<Text>();

        // Euler angles read as 0 to 360, so this maps the left side to negatives; 350 becomes -10.
        if (angle >= 270f) {
            angle = angle - 360;
        }
       
        // Within 5 degrees of upright adds 80, 5 to 15 degrees adds 50 and 15 to 30 degrees adds
        // 30. Beyond 30 degrees, the text is blank and no depth is added. An angle of -10 reads
        // "Nice!!".
        if ((angle >= -30 && angle < -15) || (angle > 15 && angle <= 30)) {
           
            textInBar.text = "Good!";
            moveScript.addLengthByRotatingBar(30);
        } else if ((angle >= -15 && angle < -5) || (angle > 5 && angle <= 15)) {
            
            textInBar.text = "Nice!!";
            moveScript.addLengthByRotatingBar(50);
        } else if ((angle >= -5 && angle <= 5)) {
            textInBar.text = "Perfect!!";
            moveScript.addLengthByRotatingBar(80);
        } else {
            textInBar.text = " ";
        }
        textBar.SetActive(true);
        StartCoroutine(waiter());
    }
    
    /// <summary>
    /// Waits for the length of the "CharacterThrowing" clip, or 0.5 s if no clip has that name,
    /// before starting the throw and hiding the UI.
    /// </summary>
    private IEnumerator waiter () {
        float delayTime = 0.5f; 
        Animator animator = moveScript.character.GetComponent<Animator>();
        moveScript.character.GetComponent<Animator>().Play("CharacterThrowing");
        RuntimeAnimatorController rc = animator.runtimeAnimatorController;
        for (int x = 0; x < rc.animationClips.Length; x++) {
            
                if (rc.animationClips[x].name == "CharacterThrowing") {
                    delayTime = rc.animationClips[x].length;
                }
            }
         
        yield return new WaitForSeconds(delayTime);
        moveScript.HOOK_STATE = "throwing";
        ui.SetActive(false);
    }

    private void playThrowingAnimation() {

    }
    

}
