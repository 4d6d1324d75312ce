/*
 * Rotating tile that starts turned by a random 0 to 5 steps of -60° and turns one more step per
 * touch, telling the controller when it reaches alignment.
 */
using UnityEngine;

public class Level060Point : MonoBehaviour
{
    public bool isFinish;
    public Level060Controller controller;
    private float imprecision = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        int n = Random.Range(0, 6);
        for (int i = 0; i < n; i++){
            gameObject.transform.Rotate(new Vector3(0,0,-60));
        }
        // rotation.z is the quaternion's z component, which is sin(angle/2) for a pure z turn, not
        // degrees. From zero, 0° gives 0 and passes ±0.2, -60° gives -0.5 and -180° gives -1.
        // Start sets the flag but does not call the controller.
        if ((gameObject.transform.rotation.z + imprecision > 0) && ((gameObject.transform.rotation.z - imprecision < 0))) {
            isFinish = true;
        } else {
            isFinish = false;
        }
    }

    void OnTouchDown (Vector2 pos) {
        this.GetComponent<AudioSource>().Play();
        gameObject.transform.Rotate(new Vector3(0,0,-60));
        if ((gameObject.transform.rotation.z + imprecision > 0) && ((gameObject.transform.rotation.z - imprecision < 0))) {
            isFinish = true;
            controller.checkFinish();
        } else {
            isFinish = false;
        }
    }

    void OnTouchUp () {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
