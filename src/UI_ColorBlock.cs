/*
 * Groups the four colors that UI_ColorSelector writes to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class UI_ColorBlock {

    public Color MainColor;
    public Color SecondaryColor;
    public Color TextColor;
    public Color SecondaryTextColor;
}
