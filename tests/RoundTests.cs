/*
 * The tests drive the main scene that Program.Boot builds, mostly through typed commands such as
 * "Director GoTo_3", "wait 10" or "slide PowerSlider 3.5", and check panels, texts, gold and
 * PlayerPrefs. Gold and scores are kept in PlayerPrefs, which carry them across a reset and
 * another Boot within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 8 and 12: the game's round and menus, on the start's main scene.</summary>
public class RoundTests : SceneTest
{
	/// <summary>
	/// These are looked up by name on every read, so after the scene is rebuilt they return the new
	/// components. The LoadMainMenu test relies on this.
	/// </summary>
	UI_Script ui => Get<UI_Script>("UI_Script");
	Thrower thrower => Get<Thrower>("Thrower");
	Director director => Get<Director>("Director");

	/// <summary>
	/// The gold counter is nine digits with leading zeros, and 2.1 s of waiting adds 2 gold. The
	/// constructor's run counts as the first start. After Engine.Reset, the second start still
	/// shows 202 and the rate panel stays hidden. The panel appears on the fifth start.
	/// </summary>
	[Fact]
	public void AFreshStartHas200GoldThatGrowsEachGoldInAndIsKept()
	{
		Assert.Equal(200, ui.gold);
		Assert.Equal("000000200", ui.goldCounterText.text);
		Assert.True(Get("AndroidButton").activeSelf);
		Assert.DoesNotContain(director.levelPanels, p => p.activeSelf);
		Type("wait 2.1");
		Assert.Equal(202, ui.gold);
		Assert.Equal(0.5f, director.mainMusic.volume, 1);
		Assert.Equal("(0.00, 10.00, -20.00)", director.mainCam.position.ToString());

		Engine.Reset();
		Program.Boot("google");
		Assert.Equal(202, ui.gold);
		Assert.False(ui.ratePanel.activeSelf);
		Boot("google");
		Boot("google");
		Boot("google");
		Assert.True(ui.ratePanel.activeSelf);
	}

	/// <summary>
	/// Right after GoTo_4 the camera's yaw moves from 350 to between 350.1 and 351 on its way to
	/// 10. This means it turns up through 360, the short way, rather than down through 180.
	/// </summary>
	[Fact]
	public void PickingAStageMovesTheCameraAndShowsItsPanelsAndContestant()
	{
		Type("Director GoTo_3", "wait 10");
		Assert.True(director.levelPanels[3].activeSelf && director.levelPanels[10].activeSelf);
		Assert.False(director.levelPanels[0].activeSelf);
		Assert.True(Get("Contestant3").activeSelf);
		Assert.Equal(3, Get<Gambler>("Gambler").betNum);
		Assert.True(Vector3.Distance(director.mainCam.position, director.camPositions[3].position) < 0.05f);
		director.mainCam.eulerAngles = new Vector3(0, 350, 0);
		director.camPositions[4].eulerAngles = new Vector3(0, 10, 0);
		Type("Director GoTo_4");
		Assert.InRange(director.mainCam.eulerAngles.y, 350.1f, 351);

		var follow = Get<FollowTarget>("Main Camera");
		Type("Director GoTo_8");
		Assert.True(follow.lookAtCamPos);
		Type("Director GoTo_9");
		Assert.True(follow.lookAtDrone);
	}

	/// <summary>
	/// With about 200 gold, stage 9's bet is refused and gold is unchanged. Stage 2's bet takes 20,
	/// and its "-$20" text is gone within 3 s.
	/// </summary>
	[Fact]
	public void ABetTakesTheStakeOrShowsNotEnoughGold()
	{
		Type("wait 1");
		var gambler = Get<Gambler>("Gambler");
		int gold = ui.gold;
		gambler.BetOn_9();
		Assert.True(ui.notEnoughGoldPanel.activeSelf);
		Assert.Equal(gold, ui.gold);

		gambler.BetOn_2();
		Assert.Equal(gold - 20, ui.gold);
		var removed = gambler.goldRemoved;
		Assert.Equal("-$20", removed.text);
		Assert.True(removed.gameObject.activeSelf && thrower.btns.activeSelf);
		Type("wait 3");
		Assert.False(removed.gameObject.activeSelf);
		Assert.Equal(0.25f, director.mainMusic.volume, 1);
	}

	/// <summary>
	/// This is the player's throw: a bet on stage 1, one second of turning left, forward and upward
	/// power set on the sliders, then launch.
	/// </summary>
	void Throw()
	{
		Type("Gambler BetOn_1", "Thrower MoveLeft", "wait 1", "Thrower StopLeft",
			"slide PowerSlider 3.5", "slide UpPowerSlider 4.5", "Thrower Launch");
	}

	[Fact]
	public void AThrowAddsPainFromItsImpactsAndEndsItsTurnAtRest()
	{
		Throw();
		Assert.Equal(2, Get("Contestant1").transform.eulerAngles.y, 1);
		Assert.False(Get("Contestant1").activeSelf);
		var body = thrower.rbToThrow;
		Type("wait 2");
		Assert.True(thrower.pain > 0 && thrower.hits > 0);
		Assert.Equal(((int)thrower.pain).ToString(), thrower.painText.text);
		Assert.Equal(thrower.hits.ToString(), thrower.hitText.text);
		Assert.False(thrower.isCPU);

		// The loop allows up to 1200 frames, 20 s at 1/60 each, for the body to come to rest and
		// the turn to pass to the CPU.
		for (int frame = 0; frame < 1200 && !thrower.isCPU; frame++)
			Engine.Frame();
		Assert.Contains("PLAYER STOPED MOVING", log.ToString());
		Assert.True(body == null && thrower.isCPU);
		Assert.Equal(thrower.painText.text, PlayerPrefs.GetInt("MyPain").ToString());
		Assert.True(Get<Gambler>("Gambler").cpuClockPanel.activeSelf);
	}

	[Fact]
	public void TheCpuThrowsWithItsRandomPowerAndTheResultIsShown()
	{
		Throw();
		Type("wait 40");
		Assert.True(Get<Gambler>("Gambler").sumUpPanel.activeSelf);
		var cpuPowers = new float[] { 1, 2, 3, 4, 5, 6, 7 };
		// Each CPU force must be one of the whole numbers 1 to 7.
		Assert.Contains(thrower.fwdForce, cpuPowers);
		Assert.Contains(thrower.upForce, cpuPowers);
		int mine = PlayerPrefs.GetInt("MyPain"), cpu = PlayerPrefs.GetInt("CPUPain");
		Assert.Equal(mine > cpu ? "CONGRATULATIONS" : mine < cpu ? "UNFORTUNATELY" : "INCREDIBLE", Get<Gambler>("Gambler").youWonOrNotText.text);
		Assert.Equal(cpu.ToString(), Get<Gambler>("Gambler").cpuAmount.text);
	}

	[Fact]
	public void ACpuThrowWithNoImpactsScoresNoPain()
	{
		// Pain added with no impacts scores 0 for the CPU. The expected text is the one the theory
		// below gives when the player's score is higher.
		Type("Gambler BetOn_1", "Thrower AddPain 2", "Thrower EndTurn", "Thrower SaveCPUScore");
		Assert.Equal(0, PlayerPrefs.GetInt("CPUPain"));
		Assert.Equal("YOU TAKE HOME", Get<Gambler>("Gambler").youWonOrNotText2.text);
	}

	/// <summary>
	/// Stage 1's stake is 10 out of 200. A win pays twice the stake, 200 - 10 + 20 = 210. A tie
	/// gives the stake back, 200. A loss keeps it, 190.
	/// </summary>
	[Theory]
	[InlineData(300, 200, "YOU TAKE HOME", 210)]
	[InlineData(200, 200, "ITS A TIE!", 200)]
	[InlineData(100, 200, "YOU HAVE LOST", 190)]
	public void TheResultPaysTwiceTheStakeGivesItBackOrKeepsIt(int mine, int cpu, string result, int gold)
	{
		Type("Gambler BetOn_1");
		PlayerPrefs.SetInt("MyPain", mine);
		PlayerPrefs.SetInt("CPUPain", cpu);
		Type("Thrower CompareScore");
		Assert.Equal(result, Get<Gambler>("Gambler").youWonOrNotText2.text);
		Assert.Equal(gold, ui.gold);
	}

	[Fact]
	public void BackToTheMenuRemovesTheBodyAndTopsGoldUpTo100()
	{
		// About 40 gold remains after removing 150 and the stake of 10, and going back to the menu
		// tops it up to 100. The first panel returns only after a further second.
		Type("UI_Script RemoveCoins 150");
		Throw();
		var body = thrower.rbToThrow;
		Type("Thrower DisapearNow");
		Assert.True(body == null && Get("DisapearEffect").activeSelf);
		Type("Thrower BackToMenu", "Thrower Ended");
		Assert.True(thrower.endPanel.activeSelf && !thrower.painPanel.activeSelf);
		Assert.Equal(100, ui.gold);
		Assert.False(director.levelPanels[0].activeSelf);
		Type("wait 1");
		Assert.True(director.levelPanels[0].activeSelf);
		Assert.Equal(0, director.camNum);
	}

	[Fact]
	public void TheVaultShowsAPileForEachThousandAboveAThousandUpTo22()
	{
		// About 2,200 gold shows 2 piles. Adding 30,000 would give about 32 by the same count, but
		// only 22 appear.
		Type("UI_Script AddCoins 2000", "UI_Script WalletTab");
		Assert.True(ui.walletPanel.activeSelf && ui.vaultCam.activeSelf && !ui.stagesPanel.activeSelf);
		Assert.Equal("VAULT", ui.menuItemText.text);
		Assert.Equal(2, ui.vaultGold.Count(p => p.activeSelf));
		Type("UI_Script StagesTab");
		Assert.True(ui.stagesPanel.activeSelf && !ui.vaultCam.activeSelf);
		Type("UI_Script VaultCamOn", "wait 1");
		Assert.True(ui.vaultCam.activeSelf);
		Type("UI_Script AddCoins 30000", "UI_Script FirstLoadWalletTab");
		Assert.Equal(22, ui.vaultGold.Count(p => p.activeSelf));
	}

	[Fact]
	public void CoinsChangeAndAreSaved()
	{
		Type("UI_Script AddGold");
		Assert.Equal("000000201", ui.goldCounterText.text);
		// VideoReward must add 1000, since 201 + 1000 - 1 = 1200.
		Type("UI_Script VideoReward", "UI_Script RemoveCoins 1");
		Assert.Equal(1200, ui.gold);
		Assert.Equal(1200, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void LoadMainMenuRebuildsTheSceneButKeepsPersistentObjects()
	{
		var iap = Get("IAPPersistentObject");
		var old = thrower;
		// After the rebuild, old compares equal to null. The IAP object is still the same instance
		// and exists only once.
		Type("Stages LoadMainMenu");
		Assert.True(old == null && thrower != null);
		Assert.Same(iap, Engine.objects.Single(g => g.name == "IAPPersistentObject"));
	}
}
