/*
 * Ends the menu animation at once, then opens Menu2D's quit confirmation.
 */
using UnityEngine;

public class ExtiBtn : MenuAnimation
{
	public override void AnimationStarted ()
	{
		AnimationDone ();
		if (Menu2D.Instance != null)
			Menu2D.Instance.ShowQuitConfirm ();
	}
}
