using UnityEngine;

public class ProductSceneHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    public void StoreBackPressed()
    {
        // Goes back to whatever scene name the caller stored under "ProductBackScene" before
        // opening this one.
        MASHApplication.LoadLevel(PlayerPrefs.GetString("ProductBackScene"));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
