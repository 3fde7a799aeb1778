using UnityEngine;

public class SaveData : MonoBehaviour {
    public GameObject hook;
    public MoveScript moveScp;
    public BaitScript baitScript;


    void Start () {
        hook = GameObject.FindWithTag("Hook");
        moveScp = hook.gameObject.GetComponent<MoveScript>();
        baitScript = hook.gameObject.GetComponent<BaitScript>();
    }

    /// <summary>
    /// Writes values under keys that differ from the "Money" and "LengthValue" keys MoveScript
    /// reads, and does not call PlayerPrefs.Save.
    /// </summary>
    public void Save() {
        PlayerPrefs.SetFloat("DepthValue", moveScp.depth);
        PlayerPrefs.SetFloat("StrengthValue", baitScript.maxCatch);
        PlayerPrefs.SetFloat("EarnPerMinValue", baitScript.earnPerMin);
        PlayerPrefs.SetFloat("EarningsValue", baitScript.earnings);
    }

    public void Load() {
        
    }
}
