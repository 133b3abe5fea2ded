/*
 * Menu buttons play a click; StartGame hides the ButtonsPanel and lets Update widen the camera's
 * field of view up to 175, then loads the loading scene with the game as the next scene.
 */
using UnityEngine;

public class MenuButtonCommand : MonoBehaviour {

    public AudioClip clickAudio;
	private Camera mainCamera;
	private float timeCounter;
	private bool isStartGame;
	
	void Start(){
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
    }
	
	void Update()
	{
		if (!isStartGame) {
			return;
		}

		if (mainCamera.fieldOfView < 175) {
			// The view grows by 100 degrees per second, so starting from 60 it takes about 1.15
			// seconds to pass 175.
			mainCamera.fieldOfView += Time.deltaTime * 100;
		} else {
			GlobalClient.nextScene = SceneType.en_game;
			Application.LoadLevel ("loading");
		}
	}
	
	public void StartGame ()
	{
		audio.PlayOneShot (clickAudio);
		isStartGame = true;
		GameObject buttonsPanel = GameObject.FindGameObjectWithTag ("ButtonsPanel");
		buttonsPanel.SetActive (false);
    }
	
	public void OpenShop ()
	{
		audio.PlayOneShot (clickAudio);
		Application.LoadLevel ("shop");
	}
	
	public void QuitGame ()
	{
		audio.PlayOneShot (clickAudio);
		Application.Quit ();
	}
}
