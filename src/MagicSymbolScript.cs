/*
 * Builds a hidden grid of 99 cells in 11 columns, labelled 99 down to 1, each showing a picture
 * loaded by name from Resources. The labels 9, 18, … 81 all share one picture chosen at random in
 * Start, and the other cells get random pictures. The grid appears when the help panel closes. The
 * Next button hides it again and opens panelDialog; three seconds later a coroutine stops the
 * dialog's rotation tween and shows the shared picture in item.
 */
using UnityEngine;
using System.Collections;

public class MagicSymbolScript : MonoBehaviour {
	public GameObject bgHelp;
	public UILabel lblTitle;
	public GameObject panelDialog;
	public GameObject btnNext;
	public UILabel lblMagic;
	public UILabel lbTable;
	public UILabel lblNumber;
	public GameObject numPrefab;
	public Transform parentNum;
	public UITexture item;

	private int number;

	float			xOff		=	110f;
	float			yOff		=	-110f;
	public	Vector3		startPost	=	new Vector3(0, 300f, 0);

	int num = 99;
	void Start () {
		// Random.Range on ints excludes the upper bound, so number and every random picture index
		// fall in 1 to 31, giving names img_1 to img_31.
		number = Random.Range(1, 32);
		for (int i=0; i < 99; i++) {
			GameObject go = (GameObject) Instantiate(numPrefab, Vector3.zero, Quaternion.identity);
			go.GetComponentInChildren<UILabel>().text = (num-i).ToString();
			string txt = go.GetComponentInChildren<UILabel>().text;
			// Only these nine labels get the shared picture; 90 and 99 get random pictures like
			// the rest.
			if (txt != "9" && txt != "18" && txt != "27" && txt != "36" && txt != "45" && txt != "54" && txt != "63" && txt != "72" && txt != "81"){
				go.GetComponentInChildren<UITexture>().mainTexture = (Resources.Load("img_" + Random.Range(1, 32).ToString()) as Texture2D);
			}
			else{
				go.GetComponentInChildren<UITexture>().mainTexture = (Resources.Load("img_" + number.ToString()) as Texture2D);
			}
			go.transform.parent = parentNum;
			go.transform.localScale = Vector3.one;

			// Eleven columns give nine rows. For example, i = 12 is label 87 and sits at startPost
			// plus (110, -110), which is (110, 190, 0).
			go.transform.localPosition = startPost + new Vector3((i%11)*xOff, (i/11)*yOff, 0);
		}
		parentNum.localPosition = new Vector3(-540f, -110f, 0f);
		// Zero scale keeps the grid hidden until CloseHelp sets it back to one.
		parentNum.localScale = Vector3.zero;

		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MainMenu.MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}

	public void btnNext_Click () {
		parentNum.localScale = Vector3.zero;
		panelDialog.SetActive(true);

		StartCoroutine(UpdateItem());
	}
	IEnumerator UpdateItem() {
		yield return new WaitForSeconds(3);
		panelDialog.GetComponentInChildren<TweenRotation>().enabled = false;
		item.gameObject.SetActive(true);
		item.mainTexture = (Resources.Load("img_" + number.ToString()) as Texture2D);
	}

	public void ShareFace () {
		Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.tricks");
	}

	public void OpenHelp () {
		bgHelp.SetActive(true);
		parentNum.localScale = Vector3.zero;
	}

	public void PlayAgain_Click () {
		Application.LoadLevel("Magic Symbol");
	}

	public void CloseHelp () {
		bgHelp.SetActive(false);
		parentNum.localScale = Vector3.one;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackGame();
		}
	}	
	public void BackGame () {
		Application.LoadLevel(0);
	}
}
