using UnityEngine;

public class EnableOnEnable : MonoBehaviour {

    public GameObject[] ToEnable;

    // Use this for initialization
    void Start () {
		
	}

    void OnEnable ()
    {
        // Runs on every enable, and every entry must be assigned.
        for (int i = 0; i < ToEnable.Length; i++)
        {
            ToEnable[i].SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
