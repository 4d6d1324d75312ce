/*
 * Judges the animals' positions after each move; when they are right, it plays the win sound,
 * sends the animals away and opens the exit.
 */
using UnityEngine;

public class Level019Controller : MonoBehaviour {

	public GameObject[] arrStones;

	public GameObject[] arrAnimals;

	public AudioSource magicAudio;

	public AudioSource clickAudio;

	public GameObject collider;
	
	void Start () {
		
	}

	public void checkFinish(){
		// Stays off on failure; it is switched back on only when the check succeeds.
		collider.SetActive(false);
		
		bool catCorrect = false;
		bool dogCorrect = false;

		// Each occupied stone must hold a cat left of x -0.1 or a dog right of x 0.1. The first
		// misplaced animal stops the scan as a failure, and success also needs at least one
		// correctly placed cat and one dog.
		for(int i = 0; i < arrStones.Length; i++){
			if(arrStones[i].GetComponent<Level019Stone>().isCollised && arrStones[i].GetComponent<Level019Stone>().collisedObj.name.Contains("cat")){
				if(arrStones[i].GetComponent<Level019Stone>().collisedObj.transform.position.x < -0.1f){
					catCorrect = true;
				} else {
					catCorrect = false;
					break;
				}
			} else if(arrStones[i].GetComponent<Level019Stone>().isCollised && arrStones[i].GetComponent<Level019Stone>().collisedObj.name.Contains("dog")){
				if(arrStones[i].GetComponent<Level019Stone>().collisedObj.transform.position.x > 0.1f){
					dogCorrect = true;
				} else {
					dogCorrect = false;
					break;
				}
			}
		}

		if(catCorrect && dogCorrect){
			magicAudio.Play();
			collider.SetActive(true);

			Invoke("hideAnimals", 1.5f);
		}
	}

	void hideAnimals(){
		for(int i = 0; i < arrAnimals.Length; i++){
			// Each animal slides 2.1 toward its facing side over 0.5 s (a negative x scale moves
			// right), and the exit opens 1 s later.
			if(arrAnimals[i].transform.localScale.x < 0){
				TweenPosition.Begin(arrAnimals[i], 0.5f, new Vector3(arrAnimals[i].transform.position.x + 2.1f, arrAnimals[i].transform.position.y, arrAnimals[i].transform.position.z));
			} else {
				TweenPosition.Begin(arrAnimals[i], 0.5f, new Vector3(arrAnimals[i].transform.position.x - 2.1f, arrAnimals[i].transform.position.y, arrAnimals[i].transform.position.z));
			}
		}

		Invoke("openDoor", 1.0f);
	}

	public void openDoor(){
		gameObject.GetComponent<AudioSource>().Play();
		
		GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}

	void Update () {
		
	}
}
