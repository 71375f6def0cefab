/*
 * Keeps the player's gold total, saved under the PlayerPrefs key "Gold", and drives the menu
 * panels. Start shows buttons for the current store, loads gold, counts launches for the rating
 * prompt, and grants starting gold once. Update adds one gold each time the goldIn countdown
 * expires. AddCoins and RemoveCoins change and save the total; AddCoins is the target of the
 * purchase broadcast. CheckTreasure shows one vault pile per thousand gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Script : MonoBehaviour {


	/// <summary>
	/// Seconds between free gold. Start copies it to goldInRestarter so Update can refill the
	/// countdown.
	/// </summary>
	public float goldIn = 1f;
	public int gold;
	public int goldInVault;
	/// <summary>
	/// Loaded from "VaultGold" in Start.
	/// </summary>
	public int goldInVaultCounter;
	/// <summary>
	/// Checked once in Start: clears every saved preference, including the gold total.
	/// </summary>
	public bool resetPrefs;
	float goldInRestarter;
	bool firstTime;
	int rateInt;


	
	public Text menuItemText;
	public Text goldCounterText;
	public Text goldLevelCounterText;

	
	public GameObject iosButton;
	public GameObject iosButton2;
	public GameObject androidButton;
	public GameObject stagesPanel;
	public GameObject walletPanel;
	public GameObject ratePanel;
	public GameObject notEnoughGoldPanel;
	public GameObject vaultCam;
	public GameObject[] vaultGold;
	public Director director;
	// Use this for initialization
	void Start () 
	{
		
		// Store buttons are chosen from the "appstore" preference; an unset value shows neither.
		if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "amazon")
			
		{
			
			androidButton.SetActive(true);
			
		}
		
		if(PlayerPrefs.GetString("appstore") == "ios")
			
		{
			
			iosButton.SetActive(true);
			iosButton2.SetActive(true);
		}

		goldInVaultCounter = PlayerPrefs.GetInt("VaultGold");
		gold = PlayerPrefs.GetInt("Gold");
		goldInRestarter = goldIn;

		// rateInt begins at 0, so this counts the current launch before the stored count is added.
		rateInt++;

		if(resetPrefs)
		{
            resetPrefs = false;
			PlayerPrefs.DeleteAll();
			gold = 0;
		}

		// With 4 launches stored, 1 + 4 = 5 opens the rating panel and saves 0. Otherwise the new
		// count is saved.
		rateInt += PlayerPrefs.GetInt("RateInt");
		if(rateInt >= 5)
		{
			rateInt = 0;
			ratePanel.SetActive(true);
		}
		PlayerPrefs.SetInt("RateInt", rateInt);


		// Grants 200 gold once, when the saved total is under 200. Because resetPrefs clears
		// "FirstTime", a reset grants it again.
		firstTime = PlayerPrefs.GetInt("FirstTime") == 1;
		if(gold < 200 && !firstTime)
		{
			
			firstTime = true;
			PlayerPrefs.SetInt("FirstTime", 1);
			gold = 200;
			PlayerPrefs.SetInt("Gold",gold);
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counts down in real seconds. With goldIn at 1, about one gold is added and saved each
		// second.
		goldIn-= Time.deltaTime;

		// D9 pads to nine digits, so 42 shows as "000000042".
		goldCounterText.text = gold.ToString("D9");
		goldLevelCounterText.text = gold.ToString("D9");
		if(goldIn <= 0)
		{
			gold++;
			PlayerPrefs.SetInt("Gold",gold);
			// Refills to the start value; time past zero in this frame is dropped.
			goldIn = goldInRestarter;
		}

	}


	/// <summary>
	/// Same as WalletTab but leaves the vault camera off.
	/// </summary>
	public void FirstLoadWalletTab()
	{
		stagesPanel.SetActive(false);
		walletPanel.SetActive(true);
		CheckTreasure();
		menuItemText.text = "VAULT";
		
	}

	public void WalletTab()
	{
		stagesPanel.SetActive(false);
		walletPanel.SetActive(true);
		vaultCam.SetActive(true);
		CheckTreasure();
		menuItemText.text = "VAULT";
	}

	
	public void StagesTab()
	{
		
		stagesPanel.SetActive(true);
		walletPanel.SetActive(false);
		menuItemText.text = "STAGES";
		vaultCam.SetActive(false);
	}


	public void BackToMainPanel()
	{
		
		director.MainPanel();
		
	}

	void _VaultCamOn()
	{

		vaultCam.SetActive(true);

	}


	public void VaultCamOn()
	{
		// The vault camera turns on one second after this call.
		Invoke("_VaultCamOn",1);

	}

	public void VaultCamOff()
	{

		vaultCam.SetActive(false);

	}


	public void VideoReward()
	{
		
		AddCoins(1000);
		
	}

	/// <summary>
	/// Called through the purchase broadcast and by VideoReward, which adds 1000.
	/// </summary>
	public void AddCoins(int gld)
	{
		
		gold += gld;
		PlayerPrefs.SetInt("Gold",gold);
	}

	public void RemoveCoins(int gd)
	{
		
		gold -= gd;

		PlayerPrefs.SetInt("Gold",gold);
	}

	[ContextMenu ("CheckTreasure")]
	public void CheckTreasure()
	{
		// All piles are hidden first. Then each 1000 above zero shows one more: 2500 gold shows
		// piles 0 and 1, and exactly 1000 shows none. vaultGold needs at least 22 entries.
		for(int i = 0; i < vaultGold.Length; i++)
		{
			vaultGold[i].SetActive(false);
		}

		if(gold > 1000)
		{
			
			vaultGold[0].SetActive(true);

		}


		if(gold > 2000)
		{
			
			vaultGold[1].SetActive(true);
			
		}


		if(gold > 3000)
		{
			
			vaultGold[2].SetActive(true);
			
		}


		if(gold > 4000)
		{
			
			vaultGold[3].SetActive(true);
			
		}


		if(gold > 5000)
		{
			
			vaultGold[4].SetActive(true);
			
		}


		if(gold > 6000)
		{
			
			vaultGold[5].SetActive(true);
			
		}


		if(gold > 7000)
		{
			
			vaultGold[6].SetActive(true);
			
		}


		if(gold > 8000)
		{
			
			vaultGold[7].SetActive(true);
			
		}


		if(gold > 9000)
		{
			
			vaultGold[8].SetActive(true);
			
		}


		if(gold > 10000)
		{
			
			vaultGold[9].SetActive(true);
			
		}


		if(gold > 11000)
		{
			
			vaultGold[10].SetActive(true);
			
		}


		if(gold > 12000)
		{
			
			vaultGold[11].SetActive(true);
			
		}


		if(gold > 13000)
		{
			
			vaultGold[12].SetActive(true);
			
		}


		if(gold > 14000)
		{
			
			vaultGold[13].SetActive(true);
			
		}


		if(gold > 15000)
		{
			
			vaultGold[14].SetActive(true);
			
		}


		if(gold > 16000)
		{
			
			vaultGold[15].SetActive(true);
			
		}


		if(gold > 17000)
		{
			
			vaultGold[16].SetActive(true);
			
		}


		if(gold > 18000)
		{
			
			vaultGold[17].SetActive(true);
			
		}


		if(gold > 19000)
		{
			
			vaultGold[18].SetActive(true);
			
		}


		if(gold > 20000)
		{
			
			vaultGold[19].SetActive(true);
			
		}


		if(gold > 21000)
		{
			
			vaultGold[20].SetActive(true);
			
		}


		if(gold > 22000)
		{
			
			vaultGold[21].SetActive(true);
			
		}



	}

	public void AddGold()
	{
		
		gold ++;
		PlayerPrefs.SetInt("Gold",gold);
		goldCounterText.text = gold.ToString("D9");
		goldLevelCounterText.text = gold.ToString("D9");
		print("Adding gold");
	}

	
	public void MoreGames()
	{
		
		
		// Each store check is independent; an unset or unknown store opens nothing.
		if(PlayerPrefs.GetString("appstore") == "google")
		{
			
			Application.OpenURL("market://search?q=pub:Sample Studio");
			print("More games google");

		}
		
		if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			Application.OpenURL("amzn://apps/android?p=com.example.moreapps");
			print("More games amzon");
		}
		
		if(PlayerPrefs.GetString("appstore") == "ios")
		{
			
			
			Application.OpenURL("https://itunes.apple.com/us/developer/sample-developer/id1000000001");
			print("More games IOS");
		}
		
		
	}
	
	public void RateGame()
	{
		
		
		// Opens the rating page for the current store. As in MoreGames, any other value does
		// nothing.
		if(PlayerPrefs.GetString("appstore") == "google")
		{
			
			Application.OpenURL("market://details?id=com.example.throwgame");
			print("Rate games google");
			
		}
		
		if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			Application.OpenURL("amzn://apps/android?p=com.example.throwgame");
			print("Rate games amzon");
		}
		
		
		if(PlayerPrefs.GetString("appstore") == "ios")
		{
			
			Application.OpenURL("https://itunes.apple.com/us/developer/other-developer/id1000000002");
			print("Rate games IOS");
			
		}
		
	}
	
	public void Quit()
	{
		
		
		Application.Quit();
		
	}
}
