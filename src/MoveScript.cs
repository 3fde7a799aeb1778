/*
 * Drives the fishing hook through a string state machine held in HOOK_STATE, from "idle" to
 * "throwing" to "caughting" and back to "idle". RotatingBar sets "throwing" after the throw
 * animation. FixedUpdate then accelerates the hook down to the negative target depth and switches
 * to "caughting". Update waits half a second, then reels the hook and its catch up to y = 0, where
 * it releases the fish, resets and runs countingFish to tally their prices. The Collect methods
 * add the tallied or offline earnings to BaitScript.earnings, save them under the "Money" key and
 * let Update count the shown money up one unit per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class MoveScript : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake; any later instance leaves it pointing at the first.
    /// </summary>
    public static MoveScript instance;

    public GameObject collectEarningBar;
    public GameObject collectCatchBar;
    public GameObject CatchedBar;
    public Text money;

    /// <summary>
    /// Target height for the hook, stored as a negative y value because the hook descends from y =
    /// 0.
    /// </summary>
    public float depth;
    public float speed;
    public float caughtspeed;

    /// <summary>
    /// Refreshed from the hook's y in every Update; FixedUpdate reads it to measure the distance
    /// left to the target.
    /// </summary>
    public float currentHookDepth;

	public GameObject line;
    

    private LineRenderer linerend;

    /// <summary>
    /// Compared by string; the values used are "idle", "throwing" and "caughting".
    /// </summary>
    public string HOOK_STATE = "idle";
    private float timer;
    private bool timeOut;

    public GameObject ui;

    public float initialSpeed;
    /// <summary>
    /// Captured in Start so the reel speed can be restored after each haul, since the full-catch
    /// phase lowers and then raises caughtspeed.
    /// </summary>
    private float initialCaught;
    public GameObject bait;
    public TextMesh baitDepthText;
    private BaitScript baitScript;
    public FishController fishController;


    private ButtonScript btnScript;

    public GameObject lengthButton;
    public GameObject strengthButton;
    public GameObject earningsButton;
    public GameObject textBar;
    public RotatingBar rotatingBar;

    public GameObject nemoValue;
    public GameObject yellownemoValue;
    public GameObject greenfishValue;
    public GameObject lobsterValue;
    public GameObject mackerelValue;
    public GameObject crabValue;
    public GameObject niceFishing;
    public Text totalEarnedText;
    public GameObject shrimpValue;
    public GameObject yellowshrimpValue;
    public GameObject blueredfishValue;
    public GameObject redfishValue;
    public GameObject yellowblueredfishValue;
    public GameObject yellowcrabValue;

    public ParticleSystem sparks;

    public GameObject fishRewardPrefab;
    public Canvas fishRewardCanvas;
    public GameObject character;

    public GameObject fishZone;

    private Image fishImage;
    private Text numberText;

    /// <summary>
    /// Counter flags polled by Update: updateTheMoney runs UpdateMoney and takeEarning runs
    /// UpdateMoneyFromEarning until each clears itself.
    /// </summary>
    private bool updateTheMoney;
    private bool showDepth;
    /// <summary>
    /// slowingDown and alreadyWait mark the phases of a full-catch reel: first braking to a stop,
    /// then accelerating after waitBeforeUp.
    /// </summary>
    private bool slowingDown;
    private bool alreadyWait;
    private bool takeEarning;
    private int tempTotalEarned;
    private bool playCaughtAnim;
    private float tempHookDistanceToTarget;
    private bool isSlowDownHook;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public float GetThrowDepth()
    {
        return depth;
    }

    // Use this for initialization
    void Start() {
        this.btnScript = FindObjectOfType<ButtonScript>();

        this.bait = this.gameObject.transform.GetChild(0).gameObject;
        this.linerend = line.gameObject.GetComponent<LineRenderer>();
        this.initialCaught = this.caughtspeed;
        this.baitScript = bait.gameObject.GetComponent<BaitScript>();
        // Earnings come from the "Money" key, which PlayerPrefs reads as 0 when it is absent.
        this.baitScript.earnings = PlayerPrefs.GetInt("Money");

        this.money.text = "$ " + this.baitScript.earnings.ToString();

        // LengthValue 100 gives a depth of -100.
        this.depth = -PlayerPrefs.GetInt("LengthValue");

        // The inspector value is overwritten. initialSpeed keeps 15 so FixedUpdate can recognise
        // the first step of a throw.
        this.speed = 15f;
        this.initialSpeed = this.speed;

        this.slowingDown = true;

        fishImage = CatchedBar.GetComponentInChildren<Image>();
        numberText = CatchedBar.GetComponentInChildren<Text>();
        showDepth = true;

        this.playCaughtAnim = true;

        // The fish zone is stretched only beyond 250; its y scale becomes the depth's magnitude,
        // so depth -300 gives scale 300.
        if (depth < -250f) {
            fishZone.transform.localScale = new Vector3(fishZone.transform.localScale.x, -this.depth, fishZone.transform.localScale.z);
        }
    }

    /// <summary>
    /// Once speed reaches 50 during a throw, this lowers it by an amount set by the distance band
    /// left to the target, then clamps it at 20. For example, distance 120 and speed 60 gives 60 -
    /// 25 = 35, while distance 30 and speed 52 gives 2, which is clamped to 20.
    /// </summary>
    private void slowDownHook() {
        if (this.isSlowDownHook && this.speed >= 50f && this.HOOK_STATE == "throwing") {
            if (this.tempHookDistanceToTarget <= 200f && this.tempHookDistanceToTarget > 150f) {
                this.speed -= 15f;
            }

            if (this.tempHookDistanceToTarget <= 150f && this.tempHookDistanceToTarget > 100f) {
                this.speed -= 25f;
            }

            if (this.tempHookDistanceToTarget <= 100f && this.tempHookDistanceToTarget > 50f) {
                this.speed -= 35f;
            }

            if (this.tempHookDistanceToTarget <= 50f && this.tempHookDistanceToTarget > 20f) {
                this.speed -= 50f;
            }

            if (this.tempHookDistanceToTarget < 20f) {
                this.speed -= 55f;
            }

            if (this.speed < 20) {
                this.speed = 20f;
            }
        }
    }
    private void FixedUpdate()
    {

        // Both values are negative y positions, so the absolute difference is the distance still
        // to travel.
        this.tempHookDistanceToTarget = Mathf.Abs(this.currentHookDepth - this.depth);

        // Shows the depth label only once per throw, when the hook is within 20 units of its
        // target; showDepth is set back to true when the haul ends.
        if (this.tempHookDistanceToTarget < 20 && this.tempHookDistanceToTarget >=0 && showDepth)
        {
            StartCoroutine(FadeTextToFullAlpha(1f, baitDepthText));
            showDepth = false;
        }
        
        if (HOOK_STATE == "throwing")
        {

            // The catch bar fades in once a throw, on its first physics step, while the speed is
            // still the initial one.
            if (this.speed == this.initialSpeed) {
                StartCoroutine(FadeObjectToFullAlpha(1f));
            }

            // Adds 2 per physics step before slowDownHook trims the speed.
            this.speed += 2f;

            if (this.speed >= depth * 1.5f) {
                this.isSlowDownHook = true;
            }
            this.slowDownHook();

            // While the hook is above the target it moves down. Once it reaches or passes the
            // target, the reel phase starts.
            if (transform.position.y > depth)
            {
                transform.Translate(Vector3.down * (speed * Time.deltaTime));
            }
            else
            {
                HOOK_STATE = "caughting";
                FishCleaner.CanClean = true;
            }
        }
    }

    void Update() {
        if (updateTheMoney)
        {
            UpdateMoney();
        }
        if (takeEarning)
        {
            UpdateMoneyFromEarning();
        }
        // Shows the catch count against capacity, such as "3/5".
        numberText.text = baitScript.catchCount + "/" + baitScript.maxCatch;
        this.currentHookDepth = transform.position.y;
        // The cast truncates, so y = -42.7 shows as "42m".
        baitDepthText.text = ((int)Mathf.Abs(currentHookDepth)) + "m";

        if (HOOK_STATE == "caughting")
        {
            // The timer holds the hook at the bottom for 0.5 s; timeOut stops it accumulating
            // after that.
            if (!timeOut) {
                timer += Time.deltaTime;
            }

            if (timer > .5f) {
                
                timeOut = true;
                // There are three cases. Below the surface with room left, the hook reels at a
                // steady speed with the fish kept just under it. Below the surface and full, it
                // brakes and then accelerates. At or above y = 0, the haul is finished.
                if (transform.position.y < 0 && baitScript.catchCount < baitScript.maxCatch) {
                    transform.Translate(Vector3.up * caughtspeed * Time.deltaTime);
                    
                    for (int i = 0; i < baitScript.Catched.Count; i++) {
                        baitScript.Catched[i].transform.SetPositionAndRotation(new Vector3(bait.transform.position.x, transform.position.y - .1f,0), baitScript.Catched[i].transform.rotation);
                    }
                }
                else if (transform.position.y < 0 && baitScript.catchCount == baitScript.maxCatch) {

                    // Braking lowers caughtspeed by 0.3 per frame; at zero it holds still and
                    // starts waitBeforeUp, which switches to the accelerating branch below.
                    if (this.slowingDown && !alreadyWait)
                    {
                        this.caughtspeed -= .3f;
                        if(this.caughtspeed <= 0)
                        {
                            this.caughtspeed = 0f;
                            StartCoroutine(waitBeforeUp());
                        }
                        transform.Translate(Vector3.up * caughtspeed * Time.deltaTime);

                        for (int i = 0; i < baitScript.Catched.Count; i++)
                        {
                            baitScript.Catched[i].transform.SetPositionAndRotation(new Vector3(bait.transform.position.x, transform.position.y, 0), baitScript.Catched[i].transform.rotation);
                            // Random forces make the carried fish jostle while they stay pinned to
                            // the hook.
                            baitScript.Catched[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10000, 10000), Random.Range(-10000, 10000)), ForceMode2D.Force);
                        }
                    }
                    else
                    {
                        // Accelerates by 2 per frame after the pause.
                        this.caughtspeed += 2f;
                       
                        transform.Translate(Vector3.up * caughtspeed * Time.deltaTime);

                        for (int i = 0; i < baitScript.Catched.Count; i++)
                        {
                            baitScript.Catched[i].transform.SetPositionAndRotation(new Vector3(bait.transform.position.x, transform.position.y, 0), baitScript.Catched[i].transform.rotation);
                            baitScript.Catched[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10000, 10000), Random.Range(-10000, 10000)), ForceMode2D.Force);
                        }
                    }
                    
                }
                else {
                    // Each hinge on a "Bait"-tagged object that still holds a body lets it go,
                    // giving the body gravity 10 and a random upward impulse so the fish fly off.
                    foreach(HingeJoint2D joint in FindObjectsOfType<HingeJoint2D>()) {
                        if(joint.gameObject.tag == "Bait") {
                            if(joint.connectedBody != null) {
                                joint.connectedBody.gravityScale = 10;
                                joint.connectedBody.AddForce(new Vector2(Random.Range(-500, 500), 300f), ForceMode2D.Impulse);
                                joint.connectedBody = null;
                            }
                        }
                    }


                    StartCoroutine(FadeObjectToZeroAlpha(1f));

                    // Restores everything the throw changed. Rereading LengthValue drops any depth
                    // bonus the rotating bar added.
                    HOOK_STATE = "idle";
                                                          
                    speed = this.initialSpeed;
                    caughtspeed = this.initialCaught;
                    timeOut = false;
                    timer = 0;
                    this.depth = -PlayerPrefs.GetInt("LengthValue");
                    this.isSlowDownHook = false;
                    // Puts the hook, line and bait back at fixed resting positions.
                    transform.SetPositionAndRotation(new Vector3(0, 0, -.2130866f), Quaternion.identity);
                    line.transform.SetPositionAndRotation(new Vector3(0, 0, .2130866f), Quaternion.identity);
                    bait.transform.SetPositionAndRotation(new Vector3(0, .2f, 0), Quaternion.identity);

                    this.slowingDown = true;
                    this.alreadyWait = false;

                    Animator anim = this.character.GetComponent<Animator>();
                    this.character.GetComponent<Animator>().Play("CharacterCaught");
                    float delayTime = 0.5f;
                    if (this.playCaughtAnim)
                    {
                        RuntimeAnimatorController rc = anim.runtimeAnimatorController;
                        for (int x = 0; x < rc.animationClips.Length; x++)
                        {

                            if (rc.animationClips[x].name == "CharacterThrowing")
                            {
                                delayTime = rc.animationClips[x].length;
                            }
                        }
                        this.playCaughtAnim = false;
                    }

                   this.showDepth = true;
                   // The tally coroutine reads baitScript.Catched, which it clears only at its
                   // end.
                   StartCoroutine(countingFish());
                   
                }
            }

        }

        // Moves the line's second point to follow the hook with a small fixed offset every frame.
        linerend.SetPosition(1, new Vector3(transform.position.x - .08f, transform.position.y + .1f,1));
    }

    /// <summary>
    /// Hides the bar text, waits 0.5 s, shows the banner and money, then tallies the fish. After
    /// another second it empties the catch, shows the upgrade buttons, restarts the rotating bar
    /// and respawns the fish zones for the next throw.
    /// </summary>
    IEnumerator countingFish() {
        textBar.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);
        niceFishing.SetActive(true);
        money.gameObject.SetActive(true);
        yield return StartCoroutine(displayFishValue());  // for every fish, increment totalEarned value and display it to the totalEarnedText;

        yield return new WaitForSeconds(1);

        tempTotalEarned = 0;

        collectCatchBar.SetActive(true);

        this.baitScript.catchCount = 0;

        lengthButton.SetActive(true);
        strengthButton.SetActive(true);
        earningsButton.SetActive(true);
        rotatingBar.rotate = true;
        baitScript.Catched.Clear();
        this.alreadyWait = false;
        FishZoneActivator.instance.RespawnActiveZones();

    }

    /// <summary>
    /// First makes every caught fish's sprite transparent. It then adds each fish's price to the
    /// running total and shows a reward popup, waiting 3.5 / maxCatch seconds between fish; with
    /// maxCatch 5, that is 0.7 s per fish.
    /// </summary>
    IEnumerator displayFishValue() {
        foreach(GameObject clone in baitScript.Catched){
            Color thisColor = clone.gameObject.GetComponent<SpriteRenderer>().color;
            thisColor.a = 0f;
            clone.gameObject.GetComponent<SpriteRenderer>().color = thisColor;
        }
        totalEarnedText.gameObject.SetActive(true);
        this.totalEarnedText.text = "$0";
        foreach (GameObject clone in baitScript.Catched) {
            
                FishScript fishScript = clone.gameObject.GetComponent<FishScript>();
                this.tempTotalEarned = this.tempTotalEarned + fishScript.price;
                this.totalEarnedText.text = "$" + this.tempTotalEarned.ToString();

                GameObject reward = Instantiate(fishRewardPrefab, fishRewardCanvas.transform);
                reward.GetComponentInChildren<Image>().sprite = fishScript.gameObject.GetComponent<SpriteRenderer>().sprite;

                // Regular fish get no suffix; rare and shiny fish get a label after the price.
                string category = string.Empty;
                if (fishScript.fishCategory == FishScript.FishCategory.REGULAR) {
                category = string.Empty;
            } else if (fishScript.fishCategory == FishScript.FishCategory.RARE) {
                category = " RARE";      
            } else if (fishScript.fishCategory == FishScript.FishCategory.SHINY) {
                category = " SHINY";
            } 

                reward.GetComponentInChildren<Text>().text = "+ $" + fishScript.price.ToString() + category;

                StartCoroutine(fadeThenDeleteFishReward(1f, reward.GetComponentInChildren<Image>(), reward.GetComponentInChildren<Text>()));

                yield return new WaitForSeconds(3.5f / baitScript.maxCatch);
        }

    }
    /// <summary>
    /// Fades the image and text over t seconds while moving both down by t units per frame. When
    /// the image's alpha reaches 0, it destroys the image's parent object, which also ends the
    /// loop.
    /// </summary>
    IEnumerator fadeThenDeleteFishReward(float t, Image i, Text text) {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        while (i.color.a > 0.0f) {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - (Time.deltaTime / t));
            i.transform.Translate(new Vector2(0f, -1f * t));
            text.transform.Translate(new Vector2(0f, -1f * t));
            if (i.color.a <= 0f) {
                Destroy(i.transform.parent.gameObject);
            }
            yield return null;
        }
    }
    
    /// <summary>
    /// After 0.2 s, switches the full-catch reel from braking to accelerating.
    /// </summary>
    IEnumerator waitBeforeUp()
    {
        yield return new WaitForSeconds(.2f);
        this.slowingDown = false;
        this.alreadyWait = true;
    }


    /// <summary>
    /// Fades in over t seconds and holds for 2 s. The fade-out always acts on baitDepthText,
    /// whatever i was passed.
    /// </summary>
    public IEnumerator FadeTextToFullAlpha(float t, TextMesh i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        while (i.color.a < 1.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        StartCoroutine(FadeTextToZeroAlpha(1f, baitDepthText));

    }

    public IEnumerator FadeTextToZeroAlpha(float t, TextMesh i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            yield return null;
        }
    }

    /// <summary>
    /// Fades the catch-bar image and counter together; the loop ends on the image's alpha alone.
    /// </summary>
    public IEnumerator FadeObjectToFullAlpha(float t)
    {
        fishImage.color = new Color(fishImage.color.r, fishImage.color.g, fishImage.color.b, 0);
        numberText.color = new Color(numberText.color.r, numberText.color.g, numberText.color.b, 0f);
        while (fishImage.color.a < 1.0f)
        {
            fishImage.color = new Color(fishImage.color.r, fishImage.color.g, fishImage.color.b, fishImage.color.a + (Time.deltaTime / t));
            numberText.color = new Color(numberText.color.r, numberText.color.g, numberText.color.b, numberText.color.a + (Time.deltaTime / t));
            yield return null;
        }
    }
    public IEnumerator FadeObjectToZeroAlpha(float t)
    {
        fishImage.color = new Color(fishImage.color.r, fishImage.color.g, fishImage.color.b, 1);
        numberText.color = new Color(numberText.color.r, numberText.color.g, numberText.color.b, 1f);
        while (fishImage.color.a > 0.0f)
        {
            fishImage.color = new Color(fishImage.color.r, fishImage.color.g, fishImage.color.b, fishImage.color.a - (Time.deltaTime / t));
            numberText.color = new Color(numberText.color.r, numberText.color.g, numberText.color.b, numberText.color.a - (Time.deltaTime / t));
            yield return null;
        }
    }

    
    /// <summary>
    /// Counts the shown money up by one per frame instead of jumping, until it reaches the
    /// bait's earnings.
    /// </summary>
    private void UpdateMoney()
    {
        if (tempEarning < baitScript.earnings)
        {
            tempEarning++;
            money.text = "$ " + tempEarning.ToString();
        }
        else
        {
            updateTheMoney = false;
        }
    }

    /// <summary>
    /// The shown money value, which counts up towards the new total; each Collect method first sets
    /// it to the earnings before the addition.
    /// </summary>
    private int tempEarning;
    /// <summary>
    /// Saves the new total before the display catches up, then clears the single-catch total. It
    /// also enables each upgrade button the new total can pay for, but never disables one. Earnings
    /// 100 with a catch of 40 saves 140 and counts the display from 100 to 140 over 40 frames.
    /// </summary>
    public void CollectMoney()
    {
        PlayerPrefs.SetInt("Money", baitScript.earnings + baitScript.totalEarningSingleCatch);
        PlayerPrefs.Save();
        tempEarning = baitScript.earnings;
        baitScript.earnings = baitScript.earnings + baitScript.totalEarningSingleCatch;
        baitScript.totalEarningSingleCatch = 0;
        this.updateTheMoney = true;
        niceFishing.SetActive(false);
        totalEarnedText.gameObject.SetActive(false);
        this.collectCatchBar.SetActive(false);
        if (baitScript.earnings >= btnScript.lengthPrice)
        {
            btnScript.lengthButton.interactable = true;
        }

        if (baitScript.earnings >= btnScript.strengthPrice)
        {
            btnScript.strengthButton.interactable = true;
        }
        if (baitScript.earnings >= btnScript.offlineEarnPrice)
        {
            btnScript.offlineEarnButton.interactable = true;
        }
        ui.SetActive(true);
    }

    public void CollectMoneyX2()
    {
        // Doubles the catch total before adding it, so a catch of 40 adds 80.
        baitScript.totalEarningSingleCatch *= 2;
        PlayerPrefs.SetInt("Money", baitScript.earnings + baitScript.totalEarningSingleCatch);
        PlayerPrefs.Save();
        tempEarning = baitScript.earnings;
        baitScript.earnings = baitScript.earnings + baitScript.totalEarningSingleCatch;
        baitScript.totalEarningSingleCatch = 0;
        this.updateTheMoney = true;
        niceFishing.SetActive(false);
        totalEarnedText.gameObject.SetActive(false);
        this.collectCatchBar.SetActive(false);
        if (baitScript.earnings >= btnScript.lengthPrice)
        {
            btnScript.lengthButton.interactable = true;
        }

        if (baitScript.earnings >= btnScript.strengthPrice)
        {
            btnScript.strengthButton.interactable = true;
        }
        if (baitScript.earnings >= btnScript.offlineEarnPrice)
        {
            btnScript.offlineEarnButton.interactable = true;
        }
        ui.SetActive(true);
        Debug.Log("watch ads");
    }

    /// <summary>
    /// Adds the offline total to earnings and saves the result. OfflineEarningTimer.totalEarned is
    /// not cleared here; UpdateMoneyFromEarning drains it one unit per frame while the display
    /// counts up.
    /// </summary>
    public void CollectEarnings()
    {
        PlayerPrefs.SetInt("Money", baitScript.earnings + OfflineEarningTimer.totalEarned);
        PlayerPrefs.Save();
        tempEarning = baitScript.earnings;
        this.takeEarning = true;
        niceFishing.SetActive(false);
        totalEarnedText.gameObject.SetActive(false);
        this.collectEarningBar.SetActive(false);
        baitScript.earnings = baitScript.earnings + OfflineEarningTimer.totalEarned;
        if (baitScript.earnings >= btnScript.lengthPrice)
        {
            btnScript.lengthButton.interactable = true;
        }

        if (baitScript.earnings >= btnScript.strengthPrice)
        {
            btnScript.strengthButton.interactable = true;
        }
        if (baitScript.earnings >= btnScript.offlineEarnPrice)
        {
            btnScript.offlineEarnButton.interactable = true;
        }
        ui.SetActive(true);
    }
    
    public void CollectEarningsX2()
    {
        // Doubles the static offline total first, so both the saved value and the counted display
        // use the doubled amount.
        OfflineEarningTimer.totalEarned *= 2;
        PlayerPrefs.SetInt("Money", baitScript.earnings + OfflineEarningTimer.totalEarned);
        PlayerPrefs.Save();
        tempEarning = baitScript.earnings;
        this.takeEarning = true;
        niceFishing.SetActive(false);
        totalEarnedText.gameObject.SetActive(false);
        this.collectEarningBar.SetActive(false);
        baitScript.earnings = baitScript.earnings + OfflineEarningTimer.totalEarned;
        if (baitScript.earnings >= btnScript.lengthPrice)
        {
            btnScript.lengthButton.interactable = true;
        }

        if (baitScript.earnings >= btnScript.strengthPrice)
        {
            btnScript.strengthButton.interactable = true;
        }
        if (baitScript.earnings >= btnScript.offlineEarnPrice)
        {
            btnScript.offlineEarnButton.interactable = true;
        }
        ui.SetActive(true);
        Debug.Log("watch ads");
    }



    /// <summary>
    /// Sets an absolute depth; the fish zone is only ever stretched, never shrunk back when the
    /// length is 250 or less.
    /// </summary>
    public void updateLength(int length) {
        this.depth = -length;

        if (depth < -250f) {
            fishZone.transform.localScale = new Vector3(fishZone.transform.localScale.x, -this.depth, fishZone.transform.localScale.z);
        }
    }

    /// <summary>
    /// Deepens the current target, so depth -100 with a bonus of 80 becomes -180; the fish zones
    /// are then activated for the new depth.
    /// </summary>
    public void addLengthByRotatingBar(int length) {
        this.depth -= length;
        
        if (depth < -250f) {
            fishZone.transform.localScale = new Vector3(fishZone.transform.localScale.x, -this.depth, fishZone.transform.localScale.z);
        }

        FishZoneActivator.instance.ActivateZones(this.depth);

    }

    /// <summary>
    /// Each frame moves one unit from the offline total to the shown money. A total of 30 takes 30
    /// frames, and takeEarning clears when the total reaches zero.
    /// </summary>
    public void UpdateMoneyFromEarning()
    {

        if (OfflineEarningTimer.totalEarned > 0)
        {
            tempEarning++;
            money.text = "$ " + tempEarning.ToString();
            OfflineEarningTimer.totalEarned--;
            if (OfflineEarningTimer.totalEarned <= 0)
            {
                takeEarning = false;
            }
        }
    }
}
