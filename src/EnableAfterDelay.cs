using UnityEngine;

public class EnableAfterDelay : MonoBehaviour
{

    public GameObject[] Objects;
    public float Delay;
    // Use this for initialization
    void Start()
    {
        // Fires once, Delay seconds after Start; null entries in Objects are skipped.
        Invoke("Enable", Delay);
    }

    void Enable ()
    {
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i] != null)
            {
                Objects[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
