/*
 * Runs a guess-the-number trick over a series of number grids. The loaded scene name picks one of
 * two modes: "Magic Number100" has seven tables in ten columns, and "Magic Number60" has six
 * tables in six columns. Start lays out table 1 under parentNum. Each Yes or No click reads
 * lbTable.text to find the current table, adds that table's first entry to number on Yes, and
 * starts UpdateTable to swap in the next grid. On the last table either click shows panelDialog
 * with the sum. The label text, number and the redraws counter are the state shared by the clicks
 * and the coroutine.
 */
using UnityEngine;
using System.Collections;

public class MagicNumberScript : MonoBehaviour {
	public GameObject bgHelp;
	public UILabel lblTitle;
	public GameObject panelDialog;
	public GameObject btnNext;
	public UILabel lblMagic;
	public UILabel lbTable;
	public UILabel lblNumber;
	public GameObject numPrefab;
	public Transform parentNum;

	/// <summary>
	/// Running sum of the first entries of the tables answered Yes. In the ten-column mode those
	/// entries are 1, 2, 4, 8, 16, 32 and 64, so answering Yes on tables 1 and 3 only gives 1 + 4 =
	/// 5. It starts at 0 and is reset only by reloading the scene.
	/// </summary>
	private int number;
	// Counts the redraws started, so that a redraw overtaken by a later answer lays out nothing.
	private int redraws;

	/// <summary>
	/// Cell spacing in local units: cell i sits at column i % columns, moved right by xOff per
	/// column, and at row i / columns, moved down by yOff per row.
	/// </summary>
	float			xOff		=	120f;
	float			yOff		=	-110f;

	/// <summary>
	/// Grids for the ten-column scene, one per table, read row by row; only index 0 of each table
	/// feeds number, and the other entries are only displayed.
	/// </summary>
	int[] lstTable1 = new int[]{1, 11, 21, 31, 41, 51, 61, 71, 81, 91, 
								3, 13, 23, 33, 43, 53, 63, 73, 83, 93,
								5, 15, 25, 35, 45, 55, 65, 75, 85, 95,
								7, 17, 27, 37, 47, 57, 67, 77, 87, 97,
								9, 19, 29, 39, 49, 59, 69, 79, 89, 99};
	int[] lstTable2 = new int[]{2, 11, 22, 31, 42, 51, 62, 71, 82, 91, 
								3, 14, 23, 34, 43, 54, 63, 74, 83, 94, 
								6, 15, 26, 35, 46, 55, 66, 75, 86, 95, 
								7, 18, 27, 38, 47, 58, 67, 78, 87, 98, 
								10, 19, 30, 39, 50, 59, 70, 79, 90, 99};
	int[] lstTable3 = new int[]{4, 13, 22, 31, 44, 53, 62, 71, 84, 93, 
								5, 14, 23, 36, 45, 54, 63, 76, 85, 94, 
								6, 15, 28, 37, 46, 55, 68, 77, 86, 95, 
								7, 20, 29, 38, 47, 60, 69, 78, 87, 100, 
								12, 21, 30, 39, 52, 61, 70, 79, 92};
	int[] lstTable4 = new int[]{8, 13, 26, 31, 44, 57, 62, 75, 88, 93, 
								9, 14, 27, 40, 45, 58, 63, 76, 89, 94,
								10, 15, 28, 41, 46, 59, 72, 77, 90, 92,
								11, 24, 29, 42, 47, 60, 73, 78, 91, 95, 
								12, 25, 30, 43, 56, 61, 74, 79};
	int[] lstTable5 = new int[]{16, 21, 26, 31, 52, 57, 62, 83, 88, 93,
								17, 22, 27, 48, 53, 58, 63, 84, 89, 94,
								18, 23, 28, 49, 54, 59, 80, 85, 90, 95,
								19, 24, 29, 50, 55, 60, 81, 86, 91, 92,
								20, 25, 30, 51, 56, 61, 82, 87};
	int[] lstTable6 = new int[]{32, 37, 42, 47, 52, 57, 62, 98, 51, 56,
								33, 38, 43, 48, 53, 58, 63, 99, 61, 46,
								34, 39, 44, 49, 54, 59, 96, 100, 41, 35,
								40, 45, 50, 55, 60, 97, 36};
	int[] lstTable7 = new int[]{64, 69, 74, 79, 84, 85, 86, 87, 88, 89, 
								65, 70, 75, 80, 90, 91, 92, 93, 94, 95, 
								66, 71, 76, 81, 96, 97, 98, 99, 78, 83, 
								67, 72, 77, 82, 68, 73, 100};

	/// <summary>
	/// Grids for the six-column scene, with six tables instead of seven; lstNum3 to lstNum6 hold 29
	/// entries, so their last row has five cells.
	/// </summary>
	int[] lstNum1 = new int[]{1, 11, 21, 31, 41, 51, 
							  3, 13, 23, 33, 43, 53,
							  5, 15, 25, 35, 45, 55,
							  7, 17, 27, 37, 47, 57,
							  9, 19, 29, 39, 49, 59};
	int[] lstNum2 = new int[]{2, 11, 22, 31, 42, 51, 
							  3, 14, 23, 34, 43, 54, 
							  6, 15, 26, 35, 46, 55, 
							  7, 18, 27, 38, 47, 58, 
							  10, 19, 30, 39, 50, 59};
	int[] lstNum3 = new int[]{4, 13, 22, 31, 44, 53, 
							  5, 14, 23, 36, 45, 54, 
							  6, 15, 28, 37, 46, 55, 
							  7, 20, 29, 38, 47, 60, 
							  12, 21, 30, 39, 52};
	int[] lstNum4 = new int[]{8, 13, 26, 31, 44, 57, 
							  9, 14, 27, 40, 45, 58,
							  10, 15, 28, 41, 46, 59,
							  11, 24, 29, 42, 47, 60, 
							  12, 25, 30, 43, 56};
	int[] lstNum5 = new int[]{16, 21, 26, 31, 52, 57,
							  17, 22, 27, 48, 53, 58,
							  18, 23, 28, 49, 54, 59,
							  19, 24, 29, 50, 55, 60,
							  20, 25, 30, 51, 56};
	int[] lstNum6 = new int[]{32, 37, 42, 47, 52, 57, 
							  33, 38, 43, 48, 53, 58, 
							  34, 39, 44, 49, 54, 59, 
							  35, 40, 45, 50, 55, 60, 
							  36, 41, 46, 51, 56};
	// Use this for initialization
	void Start () {
		// The layout is picked by scene name; any other scene lays out nothing but still starts
		// the interstitial. In the ten-column case, i = 23 lands at column 3, row 2, which is
		// local position (360, -220).
		switch (Application.loadedLevelName) {
		case "Magic Number100":
			for (int i=0; i < lstTable1.Length; i++) {
				GameObject go = (GameObject) Instantiate(numPrefab, Vector3.zero, Quaternion.identity);
				go.GetComponentInChildren<UILabel>().text = lstTable1[i].ToString();
				go.transform.parent = parentNum;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3((i%10)*xOff, (i/10)*yOff, 0);
			}
			break;
		case "Magic Number60":
			// Moves the grid origin for the narrower layout; here i = 23 gives column 5, row 3,
			// which is local position (600, -330).
			parentNum.localPosition = new Vector3(-250f, 210f, 0f);
			for (int i=0; i < lstNum1.Length; i++) {
				GameObject go = (GameObject) Instantiate(numPrefab, Vector3.zero, Quaternion.identity);
				go.GetComponentInChildren<UILabel>().text = lstNum1[i].ToString();
				go.transform.parent = parentNum;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3((i%6)*xOff, (i/6)*yOff, 0);
			}
			break;
		}
		// Reads the interstitial unit ID that MainMenu.Start stores in a static field, so the menu
		// scene must have run before this one.
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MainMenu.MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}

	/// <summary>
	/// Adds the current table's first entry to number, then moves to the next table. Label text
	/// that matches no case makes the click do nothing. On the last table the sum is written to
	/// lblNumber and panelDialog opens instead of a redraw.
	/// </summary>
	public void btnYes_Click () {
		switch (Application.loadedLevelName) {
		case "Magic Number100":
			switch (lbTable.text) {
			case "Table 1":
				number = number + lstTable1[0];

				StartCoroutine(UpdateTable(lstTable2));
				lbTable.text = "Table 2";
				break;
			case "Table 2":
				number = number + lstTable2[0];

				StartCoroutine(UpdateTable(lstTable3));
				lbTable.text = "Table 3";
				break;
			case "Table 3":
				number = number + lstTable3[0];

				StartCoroutine(UpdateTable(lstTable4));
				lbTable.text = "Table 4";
				break;
			case "Table 4":
				number = number + lstTable4[0];

				StartCoroutine(UpdateTable(lstTable5));
				lbTable.text = "Table 5";
				break;
			case "Table 5":
				number = number + lstTable5[0];
				
				StartCoroutine(UpdateTable(lstTable6));
				lbTable.text = "Table 6";
				break;
			case "Table 6":
				number = number + lstTable6[0];
				
				StartCoroutine(UpdateTable(lstTable7));
				lbTable.text = "Table 7";
				break;
			case "Table 7":
				number = number + lstTable7[0];
				
				panelDialog.SetActive(true);
				lblNumber.text = number.ToString();
				break;
			}
			break;
		case "Magic Number60":
			switch (lbTable.text) {
			case "Table 1":
				number = number + lstNum1[0];
				
				StartCoroutine(UpdateTable(lstNum2));
				lbTable.text = "Table 2";
				break;
			case "Table 2":
				number = number + lstNum2[0];
				
				StartCoroutine(UpdateTable(lstNum3));
				lbTable.text = "Table 3";
				break;
			case "Table 3":
				number = number + lstNum3[0];
				
				StartCoroutine(UpdateTable(lstNum4));
				lbTable.text = "Table 4";
				break;
			case "Table 4":
				number = number + lstNum4[0];
				
				StartCoroutine(UpdateTable(lstNum5));
				lbTable.text = "Table 5";
				break;
			case "Table 5":
				number = number + lstNum5[0];
				
				StartCoroutine(UpdateTable(lstNum6));
				lbTable.text = "Table 6";
				break;
			case "Table 6":
				number = number + lstNum6[0];
				
				panelDialog.SetActive(true);
				lblNumber.text = number.ToString();
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Takes its own ticket from redraws, destroys the current cells, and waits 0.2 seconds. It
	/// then stops if another UpdateTable has started in the meantime, so two quick clicks lay out
	/// only the newer table. Cells are placed with the same column rule as Start, again chosen by
	/// scene name.
	/// </summary>
	IEnumerator UpdateTable(int[] tbl) {
		int redraw = ++redraws;
		// Destroy takes effect at the end of the frame, so the old cells are gone before the
		// delayed layout below adds new ones.
		UnityUtils.DestroyAllChildren(parentNum.gameObject);
		yield return new WaitForSeconds(0.2f);
		if (redraw != redraws)
			yield break;
		for (int i=0; i < tbl.Length; i++) {
			GameObject go = (GameObject) Instantiate(numPrefab, Vector3.zero, Quaternion.identity);
			go.GetComponentInChildren<UILabel>().text = tbl[i].ToString();
			go.transform.parent = parentNum;
			go.transform.localScale = Vector3.one;
			switch (Application.loadedLevelName) {
			case "Magic Number100":
				go.transform.localPosition = new Vector3((i%10)*xOff, (i/10)*yOff, 0);
				break;
			case "Magic Number60":
				go.transform.localPosition = new Vector3((i%6)*xOff, (i/6)*yOff, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Moves to the next table like btnYes_Click but leaves number unchanged; on the last table it
	/// shows the same result dialog with the sum collected so far.
	/// </summary>
	public void btnNo_Click () {
		switch (Application.loadedLevelName) {
		case "Magic Number100":
			switch (lbTable.text) {
			case "Table 1":
				StartCoroutine(UpdateTable(lstTable2));
				lbTable.text = "Table 2";
				break;
			case "Table 2":
				StartCoroutine(UpdateTable(lstTable3));
				lbTable.text = "Table 3";
				break;
			case "Table 3":
				StartCoroutine(UpdateTable(lstTable4));
				lbTable.text = "Table 4";
				break;
			case "Table 4":
				StartCoroutine(UpdateTable(lstTable5));
				lbTable.text = "Table 5";
				break;
			case "Table 5":
				StartCoroutine(UpdateTable(lstTable6));
				lbTable.text = "Table 6";
				break;
			case "Table 6":
				StartCoroutine(UpdateTable(lstTable7));
				lbTable.text = "Table 7";
				break;
			case "Table 7":
				panelDialog.SetActive(true);
				lblNumber.text = number.ToString();
				break;
			}
			break;
		case "Magic Number60":
			switch (lbTable.text) {
			case "Table 1":
				StartCoroutine(UpdateTable(lstNum2));
				lbTable.text = "Table 2";
				break;
			case "Table 2":
				StartCoroutine(UpdateTable(lstNum3));
				lbTable.text = "Table 3";
				break;
			case "Table 3":
				StartCoroutine(UpdateTable(lstNum4));
				lbTable.text = "Table 4";
				break;
			case "Table 4":
				StartCoroutine(UpdateTable(lstNum5));
				lbTable.text = "Table 5";
				break;
			case "Table 5":
				StartCoroutine(UpdateTable(lstNum6));
				lbTable.text = "Table 6";
				break;
			case "Table 6":
				panelDialog.SetActive(true);
				lblNumber.text = number.ToString();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Opens an external share page for the app through Application.OpenURL.
	/// </summary>
	public void ShareFace () {
		Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.tricks");
	}

	public void OpenHelp () {
		bgHelp.SetActive(true);
	}

	/// <summary>
	/// Reloads the current scene by name. This recreates this component, so number and redraws
	/// start again from zero and the table label returns to its scene value.
	/// </summary>
	public void PlayAgain_Click () {
		switch (Application.loadedLevelName) {
		case "Magic Number100":
			Application.LoadLevel("Magic Number100");
			break;
		case "Magic Number60":
			Application.LoadLevel("Magic Number60");
			break;
		}
	}

	public void CloseHelp () {
		bgHelp.SetActive(false);
	}

	/// <summary>
	/// Escape, which Unity also reports for the Android Back button, calls BackGame to load the
	/// scene at build index 0.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackGame();
		}
	}
	
	public void BackGame () {
		Application.LoadLevel(0);
	}

}
