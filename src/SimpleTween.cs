/*
 * Extension method that moves a transform between two positions over a given time by starting a
 * coroutine on a MonoBehaviour attached to that transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class SimpleTween {
    public static void DOMove(this Transform transform, Vector3 startPosition ,Vector3 endposition, float time = 1, float delay = 0){
		transform.GetComponent<MonoBehaviour>().StartCoroutine(DOMoveCoroutine(transform, startPosition, endposition, time, delay));
	}
	/// <summary>
	/// After the delay it snaps to the start, lerps by elapsed/time each frame, then sets the exact
	/// end. With a time of 1, at 0.25 s the position is a quarter of the way. A time of 0 or less
	/// skips the loop.
	/// </summary>
	public static IEnumerator DOMoveCoroutine(Transform transform, Vector3 startPosition, Vector3 endPosition, float time = 1, float delay = 1)
	{
		yield return new WaitForSeconds(delay);
		transform.position = startPosition;

		float count = 0;
		while (count < time)
		{
			count += Time.deltaTime;
			transform.position = Vector3.Lerp(startPosition, endPosition, count / time);
			yield return null;
		}
		transform.position = endPosition;
	}
}
