using UnityEngine;

public class DisableOnEnable : MonoBehaviour {


    public GameObject[] ToDisable;

    // Use this for initialization
    void Start () {
		
	}

    void OnEnable ()
    {
        // Runs on every enable, and every entry must be assigned.
        for (int i = 0; i < ToDisable.Length; i++)
        {
            ToDisable[i].SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
