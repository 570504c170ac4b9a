/*
 * Writes the selected color block to PlayerPrefs every frame, in the editor too, where
 * UI_ColorApply components read it back.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI_ColorSelector : MonoBehaviour {

    public UI_ColorBlock SelectedColorBlock;

    private void Awake() {

    }

    /// <summary>
    /// Stores each channel under the prefix plus R, G, B or A, the keys GetColorWithPrefix reads.
    /// </summary>
    public void SetColorWithPrefix(string str, Color C) {
        PlayerPrefs.SetFloat(str+"R", C.r);
        PlayerPrefs.SetFloat(str+"G", C.g);
        PlayerPrefs.SetFloat(str+"B", C.b);
        PlayerPrefs.SetFloat(str+"A", C.a);
    }

    void Start () {

    }

    public void SetColor(int index) {
    }
	
	// Update is called once per frame
	void Update () {

        // These prefixes must match UI_ColorApply's exactly.
        SetColorWithPrefix("MainColor",SelectedColorBlock.MainColor);
        SetColorWithPrefix("SecondaryColor", SelectedColorBlock.SecondaryColor);
        SetColorWithPrefix("TextColor", SelectedColorBlock.TextColor);
        SetColorWithPrefix("SecondaryTextColor", SelectedColorBlock.SecondaryTextColor);
    }
}
