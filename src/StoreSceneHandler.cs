using UnityEngine;

public class StoreSceneHandler : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
    }

    public void StoreBackPressed()
    {
        // Returns to the scene the caller saved under "StoreBackScene".
        MASHApplication.LoadLevel(PlayerPrefs.GetString("StoreBackScene"));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
