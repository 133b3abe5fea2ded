/*
 * Result-screen buttons play a click, then restart the game through the loading scene, go back to
 * the menu or open the shop.
 */
using UnityEngine;

public class ResultButtonCommand : MonoBehaviour {

    public AudioClip clickAudio;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void RestartGame ()
	{
		audio.PlayOneShot (clickAudio);
		GlobalClient.nextScene = SceneType.en_game;
		Application.LoadLevel ("loading");
    }
	
	public void BackToMenu ()
	{
		audio.PlayOneShot (clickAudio);
		Application.LoadLevel ("menu");
	}
	
	public void OpenShop ()
	{
		audio.PlayOneShot (clickAudio);
		Application.LoadLevel ("shop");
    }
}
