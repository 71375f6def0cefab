/*
 * Runs a nine-slot betting round against a CPU thrower. Each BetOn_ method charges its betAmounts
 * entry through uIScript up front, stores the slot as a 1-based betNum, picks the matching thrower
 * character and enables throwing; without enough gold it shows a warning panel instead. CPUTurn
 * then shows the clock panel, flags the thrower as CPU, moves the camera to the bet slot and
 * randomizes the CPU's throw. One of YouLost, YouWon or ATie closes the round: each turns betNum
 * into a 0-based index and pays nothing, twice the stake or the stake back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gambler : MonoBehaviour 
{
	public UI_Script uIScript;
	public Director director;
	public Thrower thrower;
	public FollowTarget fTarget;
	public int betNum;
	/// <summary>
	/// Stakes are indexed by slot minus one, so slots 1 to 9 need at least nine entries.
	/// </summary>
	public int[] betAmounts;
	public GameObject cpuClockPanel;
	public GameObject sumUpPanel;
	public GameObject appearEffect;
	/// <summary>
	/// Player objects for slots 1 to 9 sit at indices 0 to 8; CheckPosition also moves appearEffect
	/// onto the chosen one.
	/// </summary>
	public GameObject[] nPlayers;

	public Text youWonOrNotText;
	public Text totalAmountText;
	public Text goldRemoved;
	public Text youWonOrNotText2;
	public Text yourAmount;
	public Text cpuAmount;

	public AudioSource aSource;
	public AudioClip moneySound;
	public AudioClip completedSound;

	float rndLeft;
	float rndRight;
	int rndHeight;
	int rndForward;

	/// <summary>
	/// The int overloads of Random.Range exclude the upper bound, so both CPU timers get whole
	/// numbers 1 to 4 and both power sliders get 1 to 7; for example Range(1, 5) can return 4 but
	/// never 5.
	/// </summary>
	void AllRandom()
	{
		rndLeft = Random.Range (1, 5);
		thrower.CPUTimerLeft = rndLeft;
		rndRight = Random.Range (1, 5);
		thrower.CPUTimerRight = rndRight;
		rndHeight = Random.Range (1, 8);
		thrower.upPowerValue.value = rndHeight;
		rndForward = Random.Range (1, 8);
		thrower.powerValue.value = rndForward;
	}

	/// <summary>
	/// Order matters: CheckPosition reads betNum, so a BetOn_ call must have set it earlier in the
	/// round.
	/// </summary>
	public void CPUTurn()
	{
		print ("Its the cpus turn");
		ClockTurnPanel ();
		thrower.isCPU = true;
		CheckPosition ();
		AllRandom ();
	}

	[ContextMenu("CheckPosition")]
	public void CheckPosition()
	{
		// Each branch moves the camera to the bet slot, places the appear effect on that slot's
		// player and, one second later, activates both through the named PlayerOn_ method;
		// renaming those methods breaks the string Invoke without a compile error. A betNum
		// outside 1 to 9 does nothing.
		if (betNum == 1) {
			director.GoToCam (1);
			Invoke ("PlayerOn_1", 1);
			appearEffect.transform.position = nPlayers[0].transform.position;
		}
		if (betNum == 2) {
			director.GoToCam (2);
			Invoke ("PlayerOn_2", 1);
			appearEffect.transform.position = nPlayers[1].transform.position;

		}
		if (betNum == 3) {
			director.GoToCam (3);
			Invoke ("PlayerOn_3", 1);
			appearEffect.transform.position = nPlayers[2].transform.position;

		}
		if (betNum == 4) {
			director.GoToCam (4);
			Invoke ("PlayerOn_4", 1);
			appearEffect.transform.position = nPlayers[3].transform.position;

		}
		if (betNum == 5) {
			director.GoToCam (5);
			Invoke ("PlayerOn_5", 1);
			appearEffect.transform.position = nPlayers[4].transform.position;

		}
		if (betNum == 6) {
			director.GoToCam (6);
			Invoke ("PlayerOn_6", 1);
			appearEffect.transform.position = nPlayers[5].transform.position;

		}
		if (betNum == 7) {
			director.GoToCam (7);
			Invoke ("PlayerOn_7", 1);
			appearEffect.transform.position = nPlayers[6].transform.position;

		}
		if (betNum == 8) {
			director.GoToCam (8);
			Invoke ("PlayerOn_8", 1);
			appearEffect.transform.position = nPlayers[7].transform.position;

		}
		if (betNum == 9) {
			director.GoToCam (9);
			Invoke ("PlayerOn_9", 1);
			appearEffect.transform.position = nPlayers[8].transform.position;
			// Only slot 9 also sets fTarget.lookAtDrone.
			fTarget.lookAtDrone = true;

		}

	}

	/// <summary>
	/// Called by Invoke from CheckPosition after the one-second delay; the other PlayerOn_ methods
	/// do the same for their own slot.
	/// </summary>
	public void PlayerOn_1()
	{
		nPlayers[0].SetActive(true);
		appearEffect.SetActive (true);
		print ("Checking PlayerOn_1");
	}
	public void PlayerOn_2()
	{
		nPlayers[1].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_3()
	{
		nPlayers[2].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_4()
	{
		nPlayers[3].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_5()
	{
		nPlayers[4].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_6()
	{
		nPlayers[5].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_7()
	{
		nPlayers[6].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_8()
	{
		nPlayers[7].SetActive(true);
		appearEffect.SetActive (true);
	}
	public void PlayerOn_9()
	{
		nPlayers[8].SetActive(true);
		appearEffect.SetActive (true);
	}

	public void TurnClockPanelOff()
	{
		cpuClockPanel.SetActive (false);
	}

	public void ClockTurnPanel()
	{
		cpuClockPanel.SetActive (true);
	}

	public void SumUp()
	{
		sumUpPanel.SetActive (true);
	}

	#region Place Bets

	public void BetOn_1()
	{
		//this allows only to bet the number you have

		if (uIScript.gold >= betAmounts [0]) {
			
			// The stake leaves the purse now, not at the result: with 500 gold and a 100 stake
			// gold drops to 400, and a later win adds 200 (600), a tie adds 100 (500) and a loss
			// adds nothing (400).
			uIScript.RemoveCoins (betAmounts [0]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (1);
			//place the bet
			betNum = 1;
			//bring the prefab character number
			thrower.SetCharacter (0);
			//enable the player ability to throw
			thrower.CanNowThrow ();
			//lower the music
			director.MusicIsDown ();
			print ("Betting to 1");
				print ("placing bet on " + betNum);

			// goldRemoved is switched on and shows the charge, for example -$100.
			goldRemoved.gameObject.SetActive (true);
			goldRemoved.text = "-$"+ betAmounts[0].ToString();
		}

		else if (uIScript.gold < betAmounts [0]) {
			// The else-if is the exact complement, so every call takes one branch; in this branch
			// betNum, the character and the throw permission are left as they were.
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Same as BetOn_1 for slot 2: stake betAmounts[1], camera 2, character index 1. BetOn_3 to
	/// BetOn_9 follow the same pattern, with slot N using index N-1.
	/// </summary>
	public void BetOn_2()
	{
		if (uIScript.gold >= betAmounts [1]) {
			
			uIScript.RemoveCoins (betAmounts [1]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (2);
			betNum = 2;
			thrower.SetCharacter (1);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
			goldRemoved.text = "-$"+ betAmounts[1].ToString();
		}

		else if (uIScript.gold < betAmounts [1]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_3()
	{
		if (uIScript.gold >= betAmounts [2]) {
			
			uIScript.RemoveCoins (betAmounts [2]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (3);
			betNum = 3;
			thrower.SetCharacter (2);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[2].ToString();
		}

		else if (uIScript.gold < betAmounts [2]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_4()
	{
		if (uIScript.gold >= betAmounts [3]) {
			
			uIScript.RemoveCoins (betAmounts [3]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (4);
			betNum = 4;
			thrower.SetCharacter (3);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[3].ToString();
		}

		else if (uIScript.gold < betAmounts [3]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_5()
	{
		if (uIScript.gold >= betAmounts [4]) {
			
			uIScript.RemoveCoins (betAmounts [4]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (5);
			betNum = 5;
			thrower.SetCharacter (4);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[4].ToString();
		}

		else if (uIScript.gold < betAmounts [4]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_6()
	{
		if (uIScript.gold >= betAmounts [5]) {
			
			uIScript.RemoveCoins (betAmounts [5]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (6);
			betNum = 6;
			thrower.SetCharacter (5);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[5].ToString();
		}

		else if (uIScript.gold < betAmounts [5]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_7()
	{
		if (uIScript.gold >= betAmounts [6]) {
			
			uIScript.RemoveCoins (betAmounts [6]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (7);
			betNum = 7;
			thrower.SetCharacter (6);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[6].ToString();
		}

		else if (uIScript.gold < betAmounts [6]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_8()
	{
		if (uIScript.gold >= betAmounts [7]) {
			
			uIScript.RemoveCoins (betAmounts [7]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (8);
			betNum = 8;
			thrower.SetCharacter (7);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[7].ToString();
		}

		else if (uIScript.gold < betAmounts [7]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}
	public void BetOn_9()
	{
		if (uIScript.gold >= betAmounts [8]) {
			
			uIScript.RemoveCoins (betAmounts [8]);
			aSource.clip = moneySound;
			aSource.Play ();
			director.GoToCam (9);
			betNum = 9;
			thrower.SetCharacter (8);
			thrower.CanNowThrow ();
			director.MusicIsDown ();
				goldRemoved.gameObject.SetActive (true);
		goldRemoved.text = "-$"+ betAmounts[8].ToString();
		}

		else if (uIScript.gold < betAmounts [8]) {
			print ("Not enough Gold");
			aSource.clip = completedSound;
			aSource.Play ();
			uIScript.notEnoughGoldPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Maps the 1-based betNum to betAmounts[betNum - 1] for logging; only slot 1 also checks and
	/// subtracts gold, writing uIScript.gold directly, and any value outside 1 to 9 falls to
	/// default.
	/// </summary>
	void PlaceBet()
	{
		switch (betNum) {
		case 1:
			print ("bet is " + betAmounts [0]);
			if (uIScript.gold >= betAmounts [0]) {
				uIScript.gold = uIScript.gold - betAmounts [0];
				aSource.clip = moneySound;
				aSource.Play ();
				print ("placing bet");
			}
			else if (uIScript.gold < betAmounts [0]) {
				print ("Not enough Gold");
			}
			break;
		case 2:
			print ("bet is " + betAmounts [1]);

			break;
		case 3:
			print ("bet is " + betAmounts [2]);
			break;
		case 4:
			print ("bet is " + betAmounts [3]);
			break;
		case 5:
			print ("bet is " + betAmounts [4]);
			break;
		case 6:
			print ("bet is " + betAmounts [5]);
			break;
		case 7:
			print ("bet is " + betAmounts [6]);
			break;
		case 8:
			print ("bet is " + betAmounts [7]);
			break;
		case 9:
			print ("bet is " + betAmounts [8]);
			break;
		default:
			print("Invalid num");
			break;
		}




	}

	#endregion Place Bets

	#region WinsOrLoss

	public void YouLost()
	{
		youWonOrNotText.text = "UNFORTUNATELY";
		youWonOrNotText2.text = "YOU HAVE LOST";
		// Scores come from the PlayerPrefs keys MyPain and CPUPain, which read as 0 if never
		// saved.
		int myPainScore = PlayerPrefs.GetInt ("MyPain");
		int cpuPainScore = PlayerPrefs.GetInt ("CPUPain");
		yourAmount.text = "" + myPainScore;
	cpuAmount.text = "" + cpuPainScore;
		// After a result betNum holds the 0-based index until the next BetOn_ sets it again.
		// Each of YouLost, YouWon and ATie lowers it, so only one of them may run per bet.
		betNum -= 1;
		// After the decrement the index shows the stake already taken by the BetOn_ call, e.g.
		// betNum 3 becomes 2 and displays betAmounts[2]; no gold moves here.
		totalAmountText.text = betAmounts[betNum].ToString();
		thrower.ResetCPU ();
		print ("Removing " + betAmounts[betNum] + " Gold");

		if (thrower.hasAds) {
			CallChartboost ();
		}

	}

	public void YouWon()
	{
		youWonOrNotText.text = "CONGRATULATIONS";
		youWonOrNotText2.text = "YOU TAKE HOME";
		int myPainScore = PlayerPrefs.GetInt ("MyPain");
		int cpuPainScore = PlayerPrefs.GetInt ("CPUPain");
		yourAmount.text = "" + myPainScore;
		cpuAmount.text = "" + cpuPainScore;

		//we need to double the bet result

		betNum -= 1;
			print ("Bet num i " + betNum);
		// Pays twice the stake: a 100 bet returns 200, a net gain of 100 since the 100 was
		// deducted when betting.
		int payout = betAmounts[betNum]* 2;
		totalAmountText.text = payout.ToString();

		thrower.ResetCPU ();
		//add the gold to the total
		uIScript.AddCoins (payout);
		print ("Adding " + payout  + " Gold");
		if (thrower.hasAds) {
			CallChartboost ();
		}
	}

	public void ATie()
	{
		youWonOrNotText.text = "INCREDIBLE";
		youWonOrNotText2.text = "ITS A TIE!";
		int myPainScore = PlayerPrefs.GetInt ("MyPain");
		int cpuPainScore = PlayerPrefs.GetInt ("CPUPain");
		yourAmount.text = "" + myPainScore;
		cpuAmount.text = "" + cpuPainScore;
		betNum -= 1;
		totalAmountText.text = betAmounts[betNum] + " GOLD BACK";
		thrower.ResetCPU ();
		// Refunds exactly the stake, so a tie leaves the purse where it was before the bet.
		uIScript.AddCoins (betAmounts[betNum]);
		print ("Refunding " + betAmounts[betNum] + " Gold");

		if (thrower.hasAds) {
			CallChartboost ();
		}

	}

	#endregion
	/// <summary>
	/// SendMessage finds ShowChartboostAd by name on thrower.chartBoost; with default options Unity
	/// logs an error if no component there has that method.
	/// </summary>
	public void CallChartboost()
	{
		thrower.chartBoost.SendMessage ("ShowChartboostAd");
	}
}
