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
        var _startAngle = go.transform.eulerAngles.z;
        float timeSinceStarted = Time.unscaledTime - _timeStartedLerping;
        float percentage = timeSinceStarted / lerpTime;
        while (true)
        {
            timeSinceStarted = Time.unscaledTime - _timeStartedLerping;
            percentage = timeSinceStarted / lerpTime;
            // Lerps from the start angle and turns by what is left to that value, so the turn
            // ends at angle.
            float lerpValue = Mathf.Lerp(_startAngle, _startAngle + angle, percentage);
            go.transform.Rotate(new Vector3(0, 0, lerpValue - go.transform.eulerAngles.z));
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
