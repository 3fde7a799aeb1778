/*
 * Sells the three upgrades. Each click handler first takes the price out of BaitScript.earnings
 * through Pay. It then raises the level (the saved LengthValue, BaitScript.maxCatch or
 * earnPerMin), stores that level in PlayerPrefs and calls Bought, which saves the prefs, rewrites
 * MoveScript's money text and recomputes the prices. UpdatePrices sets each button's interactable
 * from the money it is given, but Pay checks earnings again, so a click that the money does not
 * cover buys nothing. Start needs an active object tagged Bait that carries BaitScript.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three upgrade buttons. Each tap that the money covers buys one level, saves it and makes the
/// next level dearer; prices follow from the saved levels.
/// </summary>
public class ButtonScript : MonoBehaviour {

    public Button lengthButton;
    public Button strengthButton;
    public Button offlineEarnButton;

    public int lengthPrice;
    public int strengthPrice;
    public int offlineEarnPrice;

    public int basePrice = 20;
    public int lengthStep = 10;

    private BaitScript baitScript;

    void Start()
    {
        this.baitScript = GameObject.FindWithTag("Bait").GetComponent<BaitScript>();
        this.UpdatePrices(PlayerPrefs.GetInt("Money"));
    }

    public void LengthButtonClicked()
    {
        if (this.Pay(this.lengthPrice))
        {
            int length = PlayerPrefs.GetInt("LengthValue") + this.lengthStep;
            PlayerPrefs.SetInt("LengthValue", length);
            MoveScript.instance.updateLength(length);
            this.Bought();
        }
    }

    public void StrengthButtonClicked()
    {
        if (this.Pay(this.strengthPrice))
        {
            this.baitScript.maxCatch++;
            PlayerPrefs.SetFloat("StrengthValue", this.baitScript.maxCatch);
            this.Bought();
        }
    }

    public void OfflineEarnButtonClicked()
    {
        if (this.Pay(this.offlineEarnPrice))
        {
            this.baitScript.earnPerMin++;
            PlayerPrefs.SetFloat("EarnPerMinValue", this.baitScript.earnPerMin);
            this.Bought();
        }
    }

    /// <summary>
    /// When the money falls short, nothing changes and nothing is saved; money equal to the price
    /// is enough and leaves 0.
    /// </summary>
    private bool Pay(int price)
    {
        if (this.baitScript.earnings < price)
        {
            return false;
        }
        this.baitScript.earnings -= price;
        PlayerPrefs.SetInt("Money", this.baitScript.earnings);
        return true;
    }

    private void Bought()
    {
        PlayerPrefs.Save();
        MoveScript.instance.money.text = "$ " + this.baitScript.earnings.ToString();
        this.UpdatePrices(this.baitScript.earnings);
    }

    private void UpdatePrices(int money)
    {
        // Integer division gives the length price: a LengthValue of 0 costs 20, 10 costs 40 and 25
        // costs 60. Strength and offline earning cost 20 per current level, so a maxCatch of 1
        // costs 20 and then 40.
        this.lengthPrice = this.basePrice * (PlayerPrefs.GetInt("LengthValue") / this.lengthStep + 1);
        this.strengthPrice = this.basePrice * this.baitScript.maxCatch;
        this.offlineEarnPrice = this.basePrice * this.baitScript.earnPerMin;

        this.lengthButton.interactable = money >= this.lengthPrice;
        this.strengthButton.interactable = money >= this.strengthPrice;
        this.offlineEarnButton.interactable = money >= this.offlineEarnPrice;
    }
}
