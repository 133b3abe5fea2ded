/*
 * Game-over buttons play the click, then either restart through GameControl or end the game and
 * load the result scene.
 */
using UnityEngine;

public class GameoverPanelCommand : MonoBehaviour
{
    public GameControl gameControl;	
	public AudioClip clickAudio;

	public void Again ()
	{
		audio.PlayOneShot (clickAudio);
        
		gameControl.AgainGame ();
	}
	
	public void End ()
	{
		audio.PlayOneShot (clickAudio);
		gameControl.End ();
		Application.LoadLevel ("result");
	}

}
