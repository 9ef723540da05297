/*
 * Holds one shared game-over flag; Awake makes the latest instance the static Instance.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController Instance;
	public bool gameOver;

	private void Awake()
	{
		Instance = this;
	}

	public void setGameOver()
	{
		gameOver = true;
		Debug.Log("GAME OVER");
	}
}
