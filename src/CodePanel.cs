/*
 * Runs a four-digit code lock panel. Each time the object is enabled, it resets to three tries and
 * picks a random code, which it shows among decoy codes in passCodesText. The digit, back and
 * enter buttons edit screenText, and EnterPressed starts a delayed check that either grants access
 * or counts down tries. The shared Access flag blocks input while a check or its result is
 * pending. Access can also be bought for 100 Dollars stored in PlayerPrefs, or earned by a
 * completed rewarded video; both routes end in AccessGranted, which raises accessGranted and hides
 * the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CodePanel : MonoBehaviour
{
	public static CodePanel instance;
	/// <summary>
	/// Raised with true on a correct code and with false when the last try fails.
	/// </summary>
	public static event CodeLockSystemCallBack OnCodeOverCallBack;
	public static event AccessHasGranted accessGranted;
	public Text screenText;
	public Text chanceText;
	public Text enterText;
	public Text msgText;
	public string mainCode;
	public Text[] passCodesText;
	public bool playSound;
	public GameObject[] ContinueBtns;
	[HideInInspector]
	public bool falseCode;
	private int PassCode;
	private bool Access = false;
	private int TriesLeft;
	private AudioSource Audio;
	public AudioClip[] PanelSounds;

	public delegate void CodeLockSystemCallBack(bool isClear);
	public delegate void AccessHasGranted();

	#region CodeLockCallback

	private void Awake()
	{
		
	}


	public void CodeLockInfo(bool isClear)
	{
		Debug.Log("InCodeOverCallBack, Access:  " + isClear);
		if (OnCodeOverCallBack != null)
		{

			OnCodeOverCallBack(isClear);
		}
	}

	public  void WatchVideo()
	{
		if (AdsManager.Instance)
		{
			// Removing the handler before adding it means repeated calls never subscribe it twice.
			AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Unlock, 0);
		}	
	}

	 void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
	{
		// Any other result is ignored, so the panel stays open.
		if (_result == RewardVideoResults.COMPLETED)
		{
			StartCoroutine(AccessGranted());
		}
	}

	public void EnoughCash()
	{
		if (PlayerPrefs.GetInt("Dollars") >= 100)
		{
			PlayerPrefs.SetInt("Dollars",PlayerPrefs.GetInt("Dollars") - 100);
			StartCoroutine(AccessGranted());
		}
		else
		{
			msgText.text = "NOT ENOUGH COINS!" + "\n" + "You have only " + PlayerPrefs.GetInt("Dollars") + " cash";
		}
	}

	#endregion

	#region CodeLock
	private void OnEnable()
	{
		if (instance == null)
		{
			instance = this;
		}
        // Both steps run on every enable, so a reopened panel starts with three tries and a new
        // code.
        OpenPanel();
        GenerateCode();
    }

	private void GenerateCode()
	{
		// The integer Random.Range excludes its upper bound, giving 1000 to 9999, so the code
		// always has four digits to match the four-character entry limit.
		mainCode = Random.Range(1000, 10000).ToString();

		// n is 0 or 1, so the real code sits in one of the first two slots, and every other slot
		// gets a decoy.
		var n = Random.Range(0, 2);

		for (int i = 0; i <= passCodesText.Length - 1; i++)
		{
			if (n == i)
				passCodesText[i].text = mainCode;
			else
				passCodesText[i].text = Random.Range(1111, 9999).ToString();
		}
	}

	public void OpenPanel()
	{
		print("InOpenPAnel");
		TriesLeft = 3;
		chanceText.text = "TRIES LEFT : " + TriesLeft.ToString();
		screenText.text = string.Empty;
		screenText.color = new Color(1.0f, 0.0f, 0.0f);
		enterText.color = new Color(1.0f, 0.0f, 0.0f);
		screenText.fontSize = 63;
		Audio = gameObject.GetComponent<AudioSource>();
		Access = false;
	}

    public void BtnPress(string digit)
	{
		print("InBtnPRess1");
		// Input stops at four characters and whenever Access is true, which covers a pending check
		// and a shown result.
		if (screenText.text.Length < 4 && Access == false)
		{
			print("InBtnPRess");
            screenText.text += digit;
			PlaySounds(0);
			if (screenText.text.Length == 4)
			{
                enterText.color = new Color(0.0f, 1.0f, 0.0f);
				PlaySounds(1);
			}
		}
	}

	public void BackPressed()
	{
		string text = screenText.text;
		if ((text.Length > 0) && !Access)
		{
			text = text.Substring(0, text.Length - 1);
			screenText.text = text;
			enterText.color = new Color(1.0f, 0.0f, 0.0f);
			PlaySounds(0);
		}
	}

	public void EnterPressed()
	{
		if (!Access)
		{
			// Access is set before the coroutine starts, so pressing Enter again during the
			// half-second wait does nothing.
			Access = true;
			StartCoroutine(AccessCheck());
			PlaySounds(2);
		}
	}

	IEnumerator AccessCheck()
	{
		yield return new WaitForSeconds(0.5f);
		if (screenText.text == mainCode)
		{
			Access = true;
		}
		else
		{
			Access = false;
		}
		if (Access)
		{
			screenText.text = "Access Granted";
			screenText.color = new Color(0.0f, 1.0f, 0.0f);
			PlaySounds(3);
			CodeLockInfo(Access);
			StartCoroutine(AccessGranted());
		}
		else
		{
			// For example, a first wrong code takes tries from 3 to 2 and shows Access Denied; the
			// third wrong code takes tries to 0 and triggers the intruder alert.
			TriesLeft--;
			chanceText.text = "TRIES LEFT : " + TriesLeft.ToString();
			if (TriesLeft > 0)
			{
				screenText.text = "Access Denied";
				StartCoroutine(Retry());
				PlaySounds(4);
			}
			else
			{
				screenText.text = "INTRUDER ALERT";
                CodeLockInfo(false);
				StartCoroutine(IntruderAlert());
                PlaySounds(5);
            }
			// Access stays true so the buttons remain locked; Retry clears it after one second,
			// while the intruder path leaves it set until the panel is disabled.
			Access = true;
		}
		screenText.fontSize = 55;
	}
	IEnumerator Retry()
	{
		yield return new WaitForSeconds(1.0f);
		Access = false;
		enterText.color = new Color(1.0f, 0.0f, 0.0f);
		screenText.fontSize = 63;
		screenText.text = string.Empty;

		// Shows ContinueBtns[0] when a rewarded video is ready, otherwise ContinueBtns[1].
		if ((AdsManager.Instance) && (AdsManager.Instance.hasUnityAds_RewardedVideo()))
		{
			ContinueBtns[0].SetActive(true);
		}
		else
			ContinueBtns[1].SetActive(true);

		StopCoroutine(Retry());
	}

	IEnumerator AccessGranted()
	{
		if (accessGranted != null)
			accessGranted();
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}

	IEnumerator IntruderAlert()
	{
		yield return new WaitForSeconds(1.0f);
		// After the final failure, the game ends through GameController before the panel hides.
		GameController.Instance.setGameOver();
		gameObject.SetActive(false);
	}

	void PlaySounds(int n)
	{
		Debug.Log("playsound: " + playSound);

		// n indexes PanelSounds: 0 for a key, 1 for a full entry, 2 for enter, 3 for granted, 4
		// for denied and 5 for the intruder alert.
		if (playSound)
			Audio.PlayOneShot(PanelSounds[n]);
	}
	#endregion
}
