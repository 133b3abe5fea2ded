/*
 * The scenes that the loading scene can open next.
 */
public enum SceneType
{
	en_game,
}
