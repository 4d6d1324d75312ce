/*
 * When a ball touches this trigger, the ball is hidden with a sound. Once the last ball is gone,
 * the key appears where that ball was and drops to y -1.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level009Arrow : MonoBehaviour
{
    public GameObject key;
    // Start is called before the first frame update
    void Start()
    {
        
    }
   
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("ball"))
        {   
            
            gameObject.GetComponent<AudioSource>().Play();
            // The ball is hidden before checkFinish runs, so it already counts as gone.
            col.gameObject.SetActive(false);
            if(GameObject.Find("Items").GetComponent<Level009Controller>().checkFinish())
            {
                key.transform.position = col.gameObject.transform.position;
                key.SetActive(true);
               Invoke("keyToBottom", 0.2f);

            }
        }
    }

    void keyToBottom()
    {
        TweenPosition.Begin(key, 1f, new Vector3(key.transform.position.x, -1.3f, key.transform.position.z));

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
