using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrickTests {
	// Starts the game as the host does, then plays the lines, 4 s of game time after each.
	static void FromMenu (params string[] lines) {
		// A new controller per test, so the banner, unit IDs and interstitial count seen here come
		// from this test alone.
		SA_Singleton<AndroidAdMobController>.instance = new AndroidAdMobController();
		// LoadLevel only records the name; the first frame of the Run below builds the menu, and
		// its later frames run Start and Update.
		Application.LoadLevel(0);
		Assert.True(Program.Run());
		foreach (string line in lines) {
			// False means no active script has a public parameterless method of that name; the
			// line becomes the failure message.
			Assert.True(Program.Play(line), line);
			Assert.True(Program.Run());
		}
	}

	static MonoBehaviour Script () {
		// Single throws unless exactly one is found; the widgets are Behaviours, not
		// MonoBehaviours, so only the level's script counts.
		return Object.FindObjectsOfType<MonoBehaviour>().Single();
	}

	static T Field<T> (string name) {
		MonoBehaviour script = Script();
		// GetField returns null for an unknown or non-public name, and GetValue then throws.
		return (T) script.GetType().GetField(name).GetValue(script);
	}

	static string Children (GameObject parent) {
		// Children names joined in order, e.g. a, b, c give "abc"; a removed child no longer
		// counts, since Remove clears its parent.
		string names = "";
		for (int i = 0; i < parent.transform.childCount; i++)
			names += parent.transform.GetChild(i).gameObject.name;
		return names;
	}

	[Fact]
	public void MenuPicksSelectOnFirstVisit () {
		// The test's name treats 0 as a first visit; after the menu's frames the value must lie in
		// 1..3.
		UnityUtils.select = 0;
		FromMenu();
		Assert.InRange(UnityUtils.select, 1, 3);
	}

	[Theory]
	[InlineData(2, "_2")]
	[InlineData(3, "_1")]
	public void MenuKeepsSelectAndShowsTheBannerOfItsPair (int select, string pair) {
		// A value already set must survive the menu: 2 pairs with the "_2" IDs and 3 with "_1".
		UnityUtils.select = select;
		FromMenu();
		AndroidAdMobController ads = SA_Singleton<AndroidAdMobController>.instance;
		Assert.Equal(select, UnityUtils.select);
		Assert.Equal("YOUR_ADMOB_INTERSTITIAL_UNIT_ID" + pair, MainMenu.MY_INTERSTISIALS_AD_UNIT_ID);
		Assert.Equal("YOUR_ADMOB_BANNER_UNIT_ID" + pair, ads.bannersUnitID);
		Assert.Equal(ads.bannersUnitID, ads.banner.unitID);
		Assert.Equal(TextAnchor.LowerCenter, ads.banner.anchor);
		Assert.Equal(GADBannerSize.BANNER, ads.banner.size);
		Assert.True(ads.banner.shown);
	}

	[Theory]
	[InlineData("MagicCard_Click", "Magic Card")]
	[InlineData("MagicNumber100_Click", "Magic Number100")]
	[InlineData("MagicNumber60_Click", "Magic Number60")]
	[InlineData("MagicSymbol_Click", "Magic Symbol")]
	public void MenuButtonLoadsItsTrick (string button, string level) {
		FromMenu(button);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void EscapeOnTheMenuQuits () {
		FromMenu();
		Assert.True(Program.Play("Escape"));
		Assert.False(Program.Run());
	}

	[Fact]
	public void UnityUtilsDestroyExactlyWhatTheyNameAtTheEndOfTheFrame () {
		GameObject[] parents = new GameObject[6];
		// Six like parents, each with children a, b, c tagged x, y, x, so each call is checked on
		// its own parent.
		for (int p = 0; p < parents.Length; p++) {
			parents[p] = new GameObject("parent");
			foreach (string name in new string[] { "a", "b", "c" }) {
				GameObject child = new GameObject(name);
				child.tag = name == "b" ? "y" : "x";
				child.transform.parent = parents[p].transform;
			}
		}
		UnityUtils.DestroyAllChildren(parents[0]);
		UnityUtils.DestroyAllChildrenWithTag(parents[1], "x");
		UnityUtils.DestroyAllChildrenWithoutTag(parents[2], "x");
		UnityUtils.DestroyAllChildrenWithName(parents[3], "b");
		UnityUtils.DestroyAllChildrenWithoutName(parents[4], "b");
		UnityUtils.DestroyObject(parents[5].transform.GetChild(0).gameObject);
		// Each call on null must return without throwing.
		UnityUtils.DestroyObject(null);
		UnityUtils.DestroyAllChildren(null);
		UnityUtils.DestroyAllChildrenWithTag(null, "x");
		UnityUtils.DestroyAllChildrenWithoutTag(null, "x");
		UnityUtils.DestroyAllChildrenWithName(null, "b");
		UnityUtils.DestroyAllChildrenWithoutName(null, "b");
		// Destroy only queues; nothing leaves the tree before the end of a frame.
		Assert.Equal("abc", Children(parents[0]));
		UnityPlayer.Frame(0.1f);
		// Expected: all gone; tag x gone leaves b; all but tag x gone leaves ac; name b gone
		// leaves ac; all but b gone leaves b; the first child gone leaves bc.
		Assert.Equal(new string[] { "", "b", "ac", "ac", "b", "bc" }, parents.Select(Children).ToArray());
	}

	// Answers each card by whether it shows n; yes on exactly those cards must give n.
	[Theory]
	[InlineData("MagicNumber100_Click", 7, 100, 10, 0, 0)]
	[InlineData("MagicNumber60_Click", 6, 60, 6, -250, 210)]
	public void NumberTrickFindsEveryNumber (string trick, int cards, int top, int perRow, float x, float y) {
		// A fresh game from the menu for each n: 101 runs for the 100 trick, 61 for the 60 trick.
		for (int n = 0; n <= top; n++) {
			FromMenu(trick);
			MagicNumberScript script = (MagicNumberScript) Script();
			Assert.Equal(new Vector3(x, y, 0), script.parentNum.localPosition);
			for (int card = 1; card <= cards; card++) {
				Assert.Equal("Table " + card, script.lbTable.text);
				bool holds = false;
				for (int i = 0; i < script.parentNum.childCount; i++) {
					Transform cell = script.parentNum.GetChild(i);
					// Cell i sits at column i % perRow and row i / perRow, 120 across and 110
					// down; e.g. i = 13 with 10 per row gives (360, -110).
					Assert.Equal(new Vector3(i % perRow * 120, i / perRow * -110, 0), cell.localPosition);
					holds |= cell.gameObject.GetComponent<UILabel>().text == n.ToString();
				}
				Assert.False(script.panelDialog.activeSelf);
				Assert.True(Program.Play(holds ? "btnYes_Click" : "btnNo_Click"));
				// The result is not checked; its 40 frames let the next card settle before the
				// grid is read.
				Program.Run();
			}
			// After the last answer the dialog shows the number the answers add up to.
			Assert.True(script.panelDialog.activeSelf);
			Assert.Equal(n.ToString(), script.lblNumber.text);
		}
	}

	// A second answer within the 0.2 s redraw must leave only the card it asks for.
	[Fact]
	public void QuickSecondAnswerShowsOnlyTheNextCard () {
		FromMenu("MagicNumber60_Click", "btnYes_Click");
		MagicNumberScript script = (MagicNumberScript) Script();
		Assert.True(Program.Play("btnYes_Click"));
		// One 0.1 s frame only, so btnNo lands inside the redraw that the second yes began.
		UnityPlayer.Frame(0.1f);
		Assert.True(Program.Play("btnNo_Click"));
		Program.Run();
		Assert.Equal("Table 4", script.lbTable.text);
		// Three answers bring card 4, which must hold 29 cells ending in 56.
		Assert.Equal(29, script.parentNum.childCount);
		Assert.Equal("56", script.parentNum.GetChild(28).gameObject.GetComponent<UILabel>().text);
	}

	[Fact]
	public void SymbolTrickShowsTheChosenSymbolOnMultiplesOfNineThenInTheDialog () {
		FromMenu("MagicSymbol_Click");
		MagicSymbolScript script = (MagicSymbolScript) Script();
		Transform grid = script.parentNum;
		Assert.Equal(new Vector3(-540, -110, 0), grid.localPosition);
		// The grid starts at zero scale, hidden while help is open.
		Assert.Equal(Vector3.zero, grid.localScale);
		Assert.Equal(99, grid.childCount);
		// Cell 90 shows 99 - 90 = 9, a multiple of nine, so its texture is the chosen symbol.
		string symbol = grid.GetChild(90).gameObject.GetComponent<UITexture>().mainTexture.name;
		for (int i = 0; i < 99; i++) {
			GameObject cell = grid.GetChild(i).gameObject;
			string texture = cell.GetComponent<UITexture>().mainTexture.name;
			Assert.Equal((99 - i).ToString(), cell.GetComponent<UILabel>().text);
			// Eleven per row, 110 apart, rows stepping down from y 300; e.g. i = 12 gives (110,
			// 190).
			Assert.Equal(new Vector3(i % 11 * 110, 300 - i / 11 * 110, 0), cell.transform.localPosition);
			Assert.Matches("^img_([1-9]|[12][0-9]|3[01])$", texture);
			// From i = 18 the cells show 81 down to 1; 99 and 90, at i = 0 and 9, are not held to
			// the symbol.
			if (i >= 18 && (99 - i) % 9 == 0)
				Assert.Equal(symbol, texture);
		}
		// No frame runs between these calls and their asserts, so help and Next must act at once.
		Program.Play("CloseHelp");
		Assert.Equal(Vector3.one, grid.localScale);
		Program.Play("btnNext_Click");
		Assert.Equal(Vector3.zero, grid.localScale);
		Assert.True(script.panelDialog.activeSelf);
		TweenRotation spin = script.panelDialog.GetComponentInChildren<TweenRotation>();
		// At 2.9 s after Next the spin runs and the item is hidden; at 3.1 s the spin has stopped
		// and the item shows the symbol.
		UnityPlayer.Frame(2.9f);
		Assert.True(spin.enabled);
		Assert.False(script.item.gameObject.activeSelf);
		UnityPlayer.Frame(0.2f);
		Assert.False(spin.enabled);
		Assert.True(script.item.gameObject.activeSelf);
		Assert.Equal(symbol, script.item.mainTexture.name);
	}

	[Theory]
	[InlineData("MagicNumber100_Click", false)]
	[InlineData("MagicSymbol_Click", true)]
	public void HelpShowsAndHides (string trick, bool hidesGrid) {
		FromMenu(trick);
		// The same Transform is checked after each toggle.
		Transform grid = Field<Transform>("parentNum");
		Program.Play("CloseHelp");
		Assert.False(Field<GameObject>("bgHelp").activeSelf);
		Assert.Equal(Vector3.one, grid.localScale);
		Program.Play("OpenHelp");
		Assert.True(Field<GameObject>("bgHelp").activeSelf);
		// Only the symbol trick hides its grid again while help is open.
		Assert.Equal(hidesGrid ? Vector3.zero : Vector3.one, grid.localScale);
	}

	[Theory]
	[InlineData("MagicNumber60_Click")]
	[InlineData("MagicSymbol_Click")]
	public void ShareOpensTheSharer (string trick) {
		// Application's fields are static and outlive the previous test.
		Application.openedURL = null;
		FromMenu(trick, "ShareFace");
		Assert.StartsWith("http://www.facebook.com/sharer/sharer.php?u=", Application.openedURL);
	}

	[Theory]
	[InlineData("MagicNumber100_Click", "btnYes_Click", "Magic Number100")]
	[InlineData("MagicNumber60_Click", "btnYes_Click", "Magic Number60")]
	[InlineData("MagicSymbol_Click", "btnNext_Click", "Magic Symbol")]
	public void PlayAgainStartsTheTrickAnew (string trick, string move, string level) {
		FromMenu(trick, move);
		MonoBehaviour before = Script();
		Assert.True(Program.Play("PlayAgain_Click"));
		Program.Run();
		Assert.Equal(level, Application.loadedLevelName);
		// Reloading the level makes a new script rather than resetting the old one.
		Assert.NotSame(before, Script());
		Assert.Equal("Table 1", Field<UILabel>("lbTable").text);
		// Table and dialog are back where a first visit leaves them.
		Assert.False(Field<GameObject>("panelDialog").activeSelf);
	}

	[Theory]
	[InlineData("MagicNumber100_Click", "BackGame")]
	[InlineData("MagicNumber60_Click", "Escape")]
	[InlineData("MagicSymbol_Click", "BackGame")]
	[InlineData("MagicSymbol_Click", "Escape")]
	public void BackReturnsToTheMenu (string trick, string back) {
		FromMenu(trick, back);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		// Back must leave the menu's script as the only one.
		Assert.IsType<MainMenu>(Script());
	}

	[Theory]
	[InlineData("MagicNumber100_Click")]
	[InlineData("MagicSymbol_Click")]
	public void TrickStartsTheMenusInterstitial (string trick) {
		FromMenu(trick);
		AndroidAdMobController ads = SA_Singleton<AndroidAdMobController>.instance;
		Assert.NotNull(MainMenu.MY_INTERSTISIALS_AD_UNIT_ID);
		Assert.Equal(MainMenu.MY_INTERSTISIALS_AD_UNIT_ID, ads.interstisialsUnitID);
		// The count starts at zero with each new controller, so exactly one interstitial comes
		// from loading the trick.
		Assert.Equal(1, ads.interstitialsStarted);
	}

	[Fact]
	public void HostPrintsTheScreenAndRefusesUnknownButtons () {
		FromMenu("MagicNumber60_Click");
		Assert.False(Program.Play("Nothing"));
		string screen = Program.Screen();
		// Root objects come first; bgHelp is made inactive in the number trick, so Show skips it,
		// and clones carry Instantiate's "(Clone)" suffix.
		Assert.StartsWith("== Magic Number60\nMagicNumberScript (0, 0)\n", screen);
		Assert.Contains("\nlbTable (0, 0): Table 1\n", screen);
		Assert.Contains("\nparentNum (-250, 210)\n  numPrefab(Clone) (0, 0): 1\n  numPrefab(Clone) (120, 0): 11\n", screen);
		Assert.DoesNotContain("bgHelp", screen);
	}
}
