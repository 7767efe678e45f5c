/*
 * Drives a trail shop list. At start it sizes its panel to the button count, highlights the stored
 * trail, relabels buttons whose trail is not purchased, and shows coins. A click selects a trail
 * already owned or buys it for 400 coins, then moves the highlight. Owned trails are a
 * comma-separated string, and names map to button slots through a fixed switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailToggleManager : MonoBehaviour {
    //1. CHECK IF RELEVANT TRAIL IS UNLOCKED - CHANGE BUTTON TEXT / COST
    //2. IF IT IS RELEVANT THEN SET SELECTED TRAIL

    public Image[] buttons;
    public Color unselected;
    public Color selected;
    public Text coinsText;

    void Start() {
        // Each button takes 42 units plus 4 of spacing, so six buttons make a 276-unit-high panel.
        GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, (buttons.Length * 42) + (buttons.Length * 4));

        int index = GetIndex(InternalGlobals.Instance.GetTrail());

        foreach(Image b in buttons) {
            b.color = unselected;
        }

        buttons[index].color = selected;

        SetPurchasedTrails();
        coinsText.text = "COINS:\n" + InternalGlobals.Instance.GetCoins().ToString();
    }

    public void TrailClick(string trailName) {
        //Check if trail has been purchased
        if (CheckIfPurchased(trailName)) {
            InternalGlobals.Instance.SetTrail(trailName);
        } else if (CheckForPurchase(trailName)) {
            InternalGlobals.Instance.SetTrail(trailName);
        } else {
            return;
        }

        int index = GetIndex(trailName);

        foreach (Image b in buttons) {
            b.color = unselected;
        }

        buttons[index].color = selected;
    }

    bool CheckIfPurchased(string trailName) {
        string purchasedTrails = InternalGlobals.Instance.GetPurchasedTrails();
        Debug.Log(purchasedTrails);
        string[] trails = purchasedTrails.Split(',');

        foreach (string trail in trails) {
            // The comparison ignores case, so an upper-cased label such as "PUFF TRAIL" still
            // matches "Puff Trail".
            if (trail.Equals(trailName, System.StringComparison.CurrentCultureIgnoreCase)) {
                return true;
            }
        }

        return false;
    }

    bool CheckForPurchase(string trailName) {
        if (InternalGlobals.Instance.RemoveCoins(400)) {
            coinsText.text = "COINS:\n" + InternalGlobals.Instance.GetCoins().ToString();

            int index = GetIndex(trailName);
            // Replaces the "BUY FOR 400" label with the trail name in upper case.
            buttons[index].gameObject.transform.Find("Text").GetComponent<Text>().text = trailName.ToUpper();
            InternalGlobals.Instance.AddPurchasedTrail(trailName);

            return true;
        }

        return false;
    }

    void SetPurchasedTrails() {
        foreach(Image b in buttons) {
            // The button label is used as the trail name, so labels must start out matching the
            // stored names.
            if (!CheckIfPurchased(b.gameObject.transform.Find("Text").GetComponent<Text>().text)) {
                b.gameObject.transform.Find("Text").GetComponent<Text>().text = "BUY FOR 400";
            }
        }
    }

    int GetIndex(string trailName) {
        switch (trailName) {
            case "Line Trail": return 0;
            case "Puff Trail": return 1;
            case "Fire Trail": return 2;
            case "Tyre Trail": return 3;
            case "Pixel Trail": return 4;
            case "Jet Trail": return 5;
        }

        // Any name not in the switch falls back to slot 0.
        return 0;
    }
}
