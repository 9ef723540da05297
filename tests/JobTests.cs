using UnityEngine;
using Xunit;

// One class: the engine stand-in is static.
public class JobTests
{
	/// <summary>
	/// Advances the same 1.5 s as Step, so every timed reaction to the line has played out.
	/// </summary>
	static void Run(Scene scene, string line)
	{
		scene.Play(line);
		Time.Advance(1.5f);
	}

	[Fact]
	public void OpeningGivesThreeTriesAndAFourDigitCodeInASlot()
	{
		var scene = Scene.Build(0);
		var panel = scene.panel;
		// The code is four digits with no leading zero and appears in one of the two passcode
		// texts.
		Assert.Matches("^[1-9][0-9]{3}$", panel.mainCode);
		Assert.Contains(panel.mainCode, new[] { panel.passCodesText[0].text, panel.passCodesText[1].text });
		Run(scene, "0 0 0 0 enter");
		// After one wrong code, closing and reopening runs OnEnable again and is expected to show
		// three tries again.
		panel.gameObject.SetActive(false);
		scene.Play("open");
		Assert.Equal("TRIES LEFT : 3", panel.chanceText.text);
	}

	[Fact]
	public void KeypadTakesFourDigitsAndBackRemovesTheLast()
	{
		var scene = Scene.Build(0);
		// The fifth digit is expected to be ignored, so back removes the 4.
		scene.Play("1 2 3 4 5 back");
		Assert.Equal("123", scene.panel.screenText.text);
	}

	[Fact]
	public void RightCodeGrantsAccessAndClosesASecondLater()
	{
		var scene = Scene.Build(0);
		bool? cleared = null;
		CodePanel.CodeLockSystemCallBack seen = isClear => cleared = isClear;
		CodePanel.OnCodeOverCallBack += seen;
		scene.Play(string.Join(" ", scene.panel.mainCode.ToCharArray()) + " enter");
		// At 0.5 s the grant is shown and the event has fired, but the panel only closes by 1.5 s.
		Time.Advance(0.5f);
		CodePanel.OnCodeOverCallBack -= seen;
		Assert.Equal("Access Granted", scene.panel.screenText.text);
		Assert.True(cleared);
		Assert.True(scene.panel.gameObject.activeSelf);
		Time.Advance(1f);
		Assert.False(scene.panel.gameObject.activeSelf);
	}

	[Fact]
	public void WrongCodesDenyOfferContinueThenEndTheGame()
	{
		var scene = Scene.Build(0);
		var panel = scene.panel;
		// The second enter must cost no extra try, and 1 back typed while Access Denied shows must
		// leave that text.
		scene.Play("0 0 0 0 enter enter");
		Time.Advance(0.5f);
		scene.Play("1 back");
		Assert.Equal("Access Denied", panel.screenText.text);
		Assert.Equal("TRIES LEFT : 2", panel.chanceText.text);
		Time.Advance(1f);
		Assert.Equal("", panel.screenText.text);
		Assert.True(panel.ContinueBtns[0].activeSelf);
		// With no video loaded, the next failure offers cash instead; the third ends the game.
		AdsManager.Instance.videoLoaded = false;
		Run(scene, "0 0 0 0 enter");
		Assert.True(panel.ContinueBtns[1].activeSelf);
		scene.Play("0 0 0 0 enter");
		Time.Advance(0.5f);
		Assert.Equal("INTRUDER ALERT", panel.screenText.text);
		Time.Advance(1f);
		Assert.True(GameController.Instance.gameOver);
		Assert.False(panel.gameObject.activeSelf);
	}

	[Fact]
	public void VideoUnlocksOnlyWhenWatched()
	{
		var scene = Scene.Build(0);
		var grants = 0;
		CodePanel.AccessHasGranted count = () => grants++;
		CodePanel.accessGranted += count;
		// A failed video neither grants access nor closes the panel; a loaded one grants once.
		AdsManager.Instance.videoLoaded = false;
		Run(scene, "video");
		Assert.True(scene.panel.gameObject.activeSelf);
		AdsManager.Instance.videoLoaded = true;
		Run(scene, "video");
		CodePanel.accessGranted -= count;
		Assert.Equal(1, grants);
		Assert.False(scene.panel.gameObject.activeSelf);
	}

	[Fact]
	public void CashUnlocksOnlyWithAHundred()
	{
		var scene = Scene.Build(50);
		Run(scene, "cash");
		Assert.Equal("NOT ENOUGH COINS!\nYou have only 50 cash", scene.panel.msgText.text);
		Assert.True(scene.panel.gameObject.activeSelf);
		PlayerPrefs.SetInt("Dollars", 150);
		Run(scene, "cash");
		Assert.Equal(50, PlayerPrefs.GetInt("Dollars"));
		Assert.False(scene.panel.gameObject.activeSelf);
	}

	[Fact]
	public void LadderClimbsOnlyThePlayer()
	{
		var scene = Scene.Build(0);
		var walker = scene.walker;
		scene.ladder.gameObject.SendMessage("OnTriggerStay", new GameObject().AddComponent<Collider>());
		Assert.False(walker.climbing);
		scene.ladder.playClimbingAudio = false;
		walker.inputY = 1;
		scene.Play("crouch climb");
		Assert.True(walker.crouchState);
		walker.inputY = 0;
		scene.Play("climb");
		Assert.True(walker.climbing && walker.noClimbingSfx);
		Assert.False(walker.crouchState);
		walker.jumpBtn = true;
		scene.Play("leave");
		Assert.False(walker.climbing || walker.noClimbingSfx || walker.jumpBtn);
		// The clock has not moved, so leaving must set the landing time 0.25 s past now.
		Assert.Equal(Time.time + 0.25f, walker.landStartTime);
	}
}
