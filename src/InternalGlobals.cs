using UnityEngine;

/// <summary>
/// State shared by the scenes. The chosen trail, the owned trails and the coins are kept in
/// PlayerPrefs; the rest lives while the program runs.
/// </summary>
public class InternalGlobals {
	public static InternalGlobals Instance = new InternalGlobals();

	public bool isAdFree;
	public bool CastingPowerUp;
	public float lineTimeScale = 1;
	public float heatWaveMagnitude;

	public string GetTrail() {
		return PlayerPrefs.GetString("Trail", "Line Trail");
	}

	public void SetTrail(string trailName) {
		PlayerPrefs.SetString("Trail", trailName);
	}

	/// <summary>
	/// The owned trails as one comma-separated string; "Line Trail" is owned from the start.
	/// </summary>
	public string GetPurchasedTrails() {
		return PlayerPrefs.GetString("PurchasedTrails", "Line Trail");
	}

	public void AddPurchasedTrail(string trailName) {
		PlayerPrefs.SetString("PurchasedTrails", GetPurchasedTrails() + "," + trailName);
	}

	public int GetCoins() {
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public void AddCoins(int amount) {
		PlayerPrefs.SetInt("Coins", GetCoins() + amount);
	}

	/// <summary>
	/// With fewer coins than amount nothing changes and it answers false.
	/// </summary>
	public bool RemoveCoins(int amount) {
		if (GetCoins() < amount)
			return false;

		PlayerPrefs.SetInt("Coins", GetCoins() - amount);
		return true;
	}
}
