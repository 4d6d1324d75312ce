/*
 * On start, sets every camera that exists at that moment to a 0.6 aspect ratio.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {

	void Start() {
		for (int i = 0; i < Camera.allCamerasCount; i++) {
			Camera.allCameras[i].aspect = 0.6f;
		}
	}
}
