/*
 * Sets up the menu scene: it picks one of two pairs of ad unit IDs, creates and shows a bottom
 * banner, and loads a trick scene from each button.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public static string MY_BANNERS_AD_UNIT_ID;
	public static string MY_INTERSTISIALS_AD_UNIT_ID;

	int random;
	void Awake () {
		// Int Random.Range gives 1, 2 or 3. UnityUtils.select is static, so the first pick lasts
		// for the whole run and later menu visits reuse it.
		random = Random.Range(1, 4);
		if (UnityUtils.select == 0)
			UnityUtils.select = random;
	}

	// Use this for initialization
	void Start () {
		// Only a pick of 2 takes the second pair, so picks of 1 and 3 both use the first pair.
		if (UnityUtils.select == 2) {
			MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID_2";
			MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_2";
		} else {
			MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID_1";
			MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_1";
		}
		SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
	
		GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
		banner.Show ();
	}
	
	public void MagicCard_Click () {
		Application.LoadLevel ("Magic Card");
	}
	
	public void MagicNumber100_Click () {
		Application.LoadLevel ("Magic Number100");
	}
	
	public void MagicNumber60_Click () {
		Application.LoadLevel ("Magic Number60");
	}
	
	public void MagicSymbol_Click () {
		Application.LoadLevel ("Magic Symbol");
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
}
