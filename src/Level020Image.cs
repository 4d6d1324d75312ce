/*
 * Gives a sprite a random colour from the controller's list and steps it to the next colour on
 * each tap, keeping isTrueColor in step with trueColorIndex; the controller checks again 0.5 s
 * after each tap.
 */
using UnityEngine;

public class Level020Image : MonoBehaviour {

	public int trueColorIndex;

	Level020Controller controller;

	int colorIndex;

	public bool isTrueColor;
	
	void Start () {
		controller = FindObjectOfType<Level020Controller>().GetComponent<Level020Controller>();

		// The upper bound is exclusive, and arrColors must not be empty.
		colorIndex = Random.Range(0, controller.arrColors.Count);

		GetComponent<SpriteRenderer>().color = controller.arrColors[colorIndex];

		if(trueColorIndex == colorIndex){
			isTrueColor = true;
		}
	}
	
	void OnTouchUp(){
		controller.clickAudio.Play();

		// Wraps around: with 3 colours, index 2 goes back to 0.
		if(colorIndex + 1 < controller.arrColors.Count){
			colorIndex++;
		} else {
			colorIndex = 0;
		}

		TweenColor.Begin(gameObject, 0.2f, controller.arrColors[colorIndex]);

		if(trueColorIndex == colorIndex){
			isTrueColor = true;
		} else {
			isTrueColor = false;
		}

		Invoke("checkFinish", 0.5f);
	}

	void checkFinish(){
		controller.checkFinish();
	}

	void Update () {
		
	}
}
