/*
 * The game scene's controller: counts the time played while the player lives, shows the game-over
 * panel, brings the player back, and keeps the time for the result scene.
 */
using UnityEngine;


public class GameControl : MonoBehaviour
{
	public GameObject gameoverPanel;
	public Player player;

	private float gameTime;

	void Update ()
	{
		if (!player.IsDead ()) {
			gameTime += Time.deltaTime;
		}
	}

	public float GetGameTime ()
	{
		return gameTime;
	}

	public void ShowGameoverUI ()
	{
		gameoverPanel.SetActive (true);
	}

	public void AgainGame ()
	{
		gameoverPanel.SetActive (false);
		player.Again ();
	}

	public void End ()
	{
		GlobalClient.resultTime = GetGameTime ();
	}
}
