/*
 * Checks a sequence of figure taps against a fixed password by appending each tapped figure's name
 * to currentPass. While currentPass is still a prefix of the password, the tapped figure turns
 * blue and a sound plays. An exact match fades every door figure to transparent and opens the exit
 * after 0.5 s. A wrong step dims all figures, plays an error sound and restarts the sequence from
 * empty. scaleFlower switches a flower between an enlarged view and its small position.
 */
using UnityEngine;

public class Level038Controller : MonoBehaviour
{
    public GameObject[] arrFigures, arrFiguresOnDoor;
    /// <summary>
    /// The figure names, joined in tap order, must spell this string exactly. A name can cover
    /// several characters, so the number of taps depends on the name lengths.
    /// </summary>
    string password = "figudo2enhqlr0idhaka1uqoojn0ofbvkb6noaixz4kmhgje7czbsag5kuoagk2";
    string currentPass = "";

    bool isScaled;

    public AudioSource magicAudio, errorAudio;
    public GameObject flower;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void clickToFigura(GameObject figura){
        currentPass += figura.name;
        // Ordinal comparison keeps culture rules out of the matching. Example: with a password of
        // "abcd", tapping "ab" and then "cd" matches, but tapping "ab" and then "x" fails on the
        // second tap.
        if(password.StartsWith(currentPass, System.StringComparison.Ordinal)){
            TweenColor.Begin(figura, 0.1f, Color.blue);
            magicAudio.Play();
            if(password == currentPass){
                for(int i = 0; i < arrFiguresOnDoor.Length; i++){
                    TweenColor.Begin(arrFiguresOnDoor[i], 0.1f, new Color32(255, 255, 255, 0));
                }
                Invoke("openDoor", 0.5f);
                
            }
        }
        else{
            for(int i = 0; i < arrFigures.Length; i++){
                 // Alpha 95 out of 255 dims every figure, including those already turned blue, so
                 // the screen shows that the sequence was reset.
                 TweenColor.Begin(arrFigures[i], 0.1f, new Color32(255, 255, 255, 95));
            }
            errorAudio.Play();
            // The failing tap is discarded along with the rest, so the next tap has to begin the
            // password again.
            currentPass = "";

            
        }
    }


    public void scaleFlower(){
        if(!isScaled){
            TweenScale.Begin(flower, 0.2f, new Vector3(1.9f, 1.9f, 1f));
            TweenPosition.Begin(flower, 0.2f, new Vector3(-0.45f, 2.1f, -0.12f));
        }
        else {
            TweenPosition.Begin(flower, 0.2f, new Vector3(-1.57f, 0.13f, 0.12f));
            TweenScale.Begin(flower, 0.2f, new Vector3(0.55f, 0.55f, 1f));
        }
        // The flag flips on every call, so taps alternate between the enlarged and the small
        // state.
        isScaled = !isScaled;
    }

    public void openDoor(){
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
