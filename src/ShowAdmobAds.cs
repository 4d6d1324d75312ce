using UnityEngine;

public class ShowAdmobAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows an ad once, when this component starts.
		AdsManager.Instance.showAdmobAds ();
	}
	
}
