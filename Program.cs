// The start: builds the scene and plays typed words.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the parts a typed word acts on, all wired up by Build.
/// </summary>
public class Scene
{
	public FPSRigidBodyWalker walker;
	public Collider player;
	public LadderRFPS ladder;
	public CodePanel panel;

	static void Main(string[] args)
	{
		// The optional first argument is the starting cash; int.Parse throws on anything but a
		// whole number.
		var scene = Build(args.Length > 0 ? int.Parse(args[0]) : 0);
		// The empty first line makes Step print the state before any input; the loop ends once
		// ReadLine gives null at the end of input.
		var line = "";
		do
			scene.Step(line);
		while ((line = Console.ReadLine()) != null);
	}

	public static Scene Build(int dollars)
	{
		PlayerPrefs.SetInt("Dollars", dollars);
		var scene = new Scene();
		// These come first so their Awake has set each static Instance before the panel is
		// enabled.
		new GameObject().AddComponent<GameController>();
		new GameObject().AddComponent<AdsManager>();
		var playerObj = new GameObject { tag = "Player" };
		scene.walker = playerObj.AddComponent<FPSRigidBodyWalker>();
		playerObj.AddComponent<InputControl>();
		scene.player = playerObj.AddComponent<Collider>();
		var camera = new GameObject { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>().playerObj = playerObj;
		scene.ladder = new GameObject().AddComponent<LadderRFPS>();

		var panelObj = new GameObject();
		panelObj.SetActive(false);
		panelObj.AddComponent<AudioSource>();
		var panel = scene.panel = panelObj.AddComponent<CodePanel>();
		panel.screenText = NewText();
		panel.chanceText = NewText();
		panel.enterText = NewText();
		panel.msgText = NewText();
		panel.passCodesText = new[] { NewText(), NewText() };
		panel.ContinueBtns = new[] { new GameObject(), new GameObject() };
		Array.ForEach(panel.ContinueBtns, button => button.SetActive(false));
		// Six clips, named in this order, fill PanelSounds indices 0 to 5.
		panel.PanelSounds = "key full enter granted denied alert".Split().Select(name => new AudioClip { name = name }).ToArray();
		panel.playSound = true;
		panelObj.SetActive(true);
		return scene;
	}

	static Text NewText()
	{
		return new GameObject().AddComponent<Text>();
	}

	public void Play(string line)
	{
		// Only spaces split words and empty entries are dropped, so repeated spaces are harmless;
		// words act one by one, left to right.
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// A digit counts only as a one-character word, so 12 is skipped; climb and leave call
			// the ladder's trigger methods with the player's collider.
			if (word.Length == 1 && char.IsDigit(word[0]))
				panel.BtnPress(word);
			else if (word == "back")
				panel.BackPressed();
			else if (word == "enter")
				panel.EnterPressed();
			else if (word == "video")
				panel.WatchVideo();
			else if (word == "cash")
				panel.EnoughCash();
			else if (word == "open")
				panel.gameObject.SetActive(true);
			else if (word == "climb")
				ladder.gameObject.SendMessage("OnTriggerStay", player);
			else if (word == "leave")
				ladder.gameObject.SendMessage("OnTriggerExit", player);
			else if (word == "crouch")
				walker.GetComponent<InputControl>().crouchHold = walker.crouchState = true;
			else
				Console.WriteLine("skipped: " + word);
		}
	}

	// Runs the clock 1.5 s, the longest chain of waits, showing the screen at 0.5 s.
	void Step(string line)
	{
		Play(line);
		Console.WriteLine($"> ladder climbing: {walker.climbing} | crouchState: {walker.crouchState} | landStartTime: {walker.landStartTime} | time: {Time.time}");
		Time.Advance(0.5f);
		Console.WriteLine($"> at 0.5 s, screen: {panel.screenText.text} | {panel.chanceText.text}");
		Time.Advance(1f);
		// Pairs video with ContinueBtns[0] and cash with ContinueBtns[1] by index, keeping the
		// active ones.
		var buttons = string.Join(" ", new[] { "video", "cash" }.Where((name, i) => panel.ContinueBtns[i].activeSelf));
		Console.WriteLine($"> panel {(panel.gameObject.activeSelf ? "open" : "closed")} | screen: {panel.screenText.text} | {panel.chanceText.text} | passcodes {panel.passCodesText[0].text} {panel.passCodesText[1].text} | buttons: {buttons} | cash {PlayerPrefs.GetInt("Dollars")} | game over: {GameController.Instance.gameOver} | {panel.msgText.text.Replace('\n', ' ')}");
	}
}
