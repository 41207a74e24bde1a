using UnityEngine;

/// <summary>
/// Turns sizes in pixels of the 960x640 reference screen into pixels of the current screen.
/// </summary>
public static class Utils
{
	public static float getX(float x)
	{
		return x * Screen.width / 960f;
	}

	public static float getY(float y)
	{
		return y * Screen.height / 640f;
	}
}
