/*
 * Recolors the attached Button, Image or Text every frame, in edit mode too, from colors kept in
 * PlayerPrefs under four key prefixes. Update reloads all four colors first. A Button then takes
 * priority over an Image. Text is handled on its own branch, so one object can get both a button
 * or image color and a text color. Type picks the main or secondary set. Inverted flips RGB only
 * for images and text.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ColorApply : MonoBehaviour {
    /// <summary>
    /// Values other than Main and Secondary leave all colors unchanged.
    /// </summary>
    public ContentType Type;

    public bool Inverted;

    private Color MainColor;

    private Color SecondaryColor;

    private Color TextColor;

    private Color SecondaryTextColor;

    private void Start() {

    }

    public void Update() {

        MainColor = GetColorWithPrefix("MainColor");
        SecondaryColor = GetColorWithPrefix("SecondaryColor");
        TextColor = GetColorWithPrefix("TextColor");
        SecondaryTextColor = GetColorWithPrefix("SecondaryTextColor");

        if (GetComponent<Button>() != null) {
            SetButtonColor();
        }
        else if (GetComponent<Image>() != null) {
            SetImageColor();
        }

        if (GetComponent<Text>() != null) {
            SetTextColor();
        }
    }

    public void SetButtonColor() {

        Button button = GetComponent<Button>();

        if (Type == ContentType.Main) {

            // ColorBlock is a struct, so the copy is edited and then assigned back to apply it.
            ColorBlock C = button.colors;

            C.normalColor = MainColor;
            C.highlightedColor = MainColor;
            // Pressed uses the other color of the pair. Inverted has no effect on buttons.
            C.pressedColor = SecondaryColor;

            button.colors = C;
        }

        if (Type == ContentType.Secondary) {

            ColorBlock C = button.colors;

            C.normalColor = SecondaryColor;
            C.highlightedColor = SecondaryColor;
            C.pressedColor = MainColor;

            button.colors = C;

        }
    }

    public Color Inverse(Color C) {
        // Alpha is kept, so (0.2, 0.5, 1, 0.8) becomes (0.8, 0.5, 0, 0.8).
        return new Color(1-C.r,1-C.g,1-C.b,C.a);
    }

    public void SetImageColor() {

        Image image = GetComponent<Image>();

        if (Type == ContentType.Main) {

            if (!Inverted) {
                image.color = MainColor;
            } else {
                image.color = Inverse(MainColor);
            }

        }
        if (Type == ContentType.Secondary) {

            if (!Inverted) {
                image.color = SecondaryColor;
            } else {
                image.color = Inverse(SecondaryColor);
            }
        }
    }

    public void SetTextColor() {


        Text text = GetComponent<Text>();

        if (Type == ContentType.Main) {

            if (!Inverted) {
                text.color = TextColor;
            } else {
                text.color = Inverse(TextColor);
            }

        }
        if (Type == ContentType.Secondary) {

            if (!Inverted) {
                text.color = SecondaryTextColor;
            } else {
                text.color = Inverse(SecondaryTextColor);
            }
        }

    }

    public Color GetColorWithPrefix(string str) {
        
        // A missing key reads as 0, so an unset prefix yields transparent black.
        float R_float = PlayerPrefs.GetFloat(str+"R");
        float G_float = PlayerPrefs.GetFloat(str+"G");
        float B_float = PlayerPrefs.GetFloat(str+"B");
        float A_float = PlayerPrefs.GetFloat(str+"A");

        return new Color(R_float,G_float,B_float,A_float);
    }

}
