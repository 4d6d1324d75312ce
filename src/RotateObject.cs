using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateObject : MonoBehaviour {


	// Use this for initialization
	void Start () {
	    
	}

    public void rotateGO(GameObject go, float angle, float lerpTime)
    {
        StartCoroutine(rotate(go, angle, lerpTime));
    }

    /// <summary>
    /// Turns go by each frame and read unscaled time, so they run while the game is paused.
    /// </summary>
    public IEnumerator rotate(GameObject go, float angle, float lerpTime)
    {
        var _timeStartedLerping = Time.unscaledTime;
        float timeSinceStarted = Time.unscaledTime - _timeStartedLerping;
        float percentage = timeSinceStarted / lerpTime;
        while (true)
        {
            timeSinceStarted = Time.unscaledTime - _timeStartedLerping;
            percentage = timeSinceStarted / lerpTime;
            // Lerps from the current angle on every step and feeds that result to Rotate as a
            // delta, so the turn grows each frame instead of ending at angle.
            float lerpValue = Mathf.Lerp(go.transform.eulerAngles.z, go.transform.eulerAngles.z + angle, percentage);
            go.transform.Rotate(new Vector3(0, 0, lerpValue));
            if (percentage >= 1)
            {
                break;
            }
            // Waits one physics step between increments.
            yield return new WaitForFixedUpdate();
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
