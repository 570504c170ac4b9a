using UnityEngine;
using UnityEngine.UI;

public class SliderValueText : MonoBehaviour {

    public string Prefix;

    public string Postfix;

    private Text T;
    public Slider SliderValue;

    // Use this for initialization
    void Start () {
        T = GetComponent<Text>();
	}

    void OnEnable ()
    {
        // OnEnable can run before Start, so the Text is fetched here if it is still unset.
        if (T == null)
        {
            T = GetComponent<Text>();
        }
        // The label updates only on enable, not while the slider moves.
        T.text = Prefix + SliderValue.value.ToString() + Postfix;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
