/*
 * Forwards open and the touchable toggles to the assigned Exit so other components or events can
 * reach it.
 */
using UnityEngine;

public class ExitEvents : MonoBehaviour {

	public Exit exit;

	public void open () {
		exit.open();
	}

	public void touchableEnable () {
		exit.touchableEnable();
	}

	public void touchableDisable () {
		exit.touchableDisable();
	}
}
