using UnityEngine;

public class HideAdsBanner : MonoBehaviour
{
    public GameObject hidenObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnClick() {
        // hidenObject must be assigned, or this throws a NullReferenceException.
        hidenObject.SetActive(false);
    }
}
