/*
 * Serializable record of a brand's name, store and social page links, and an app id string,
 * editable in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class ApplicationBrand
{
    [SerializeField]
	public string BrandName;

    [SerializeField]
	public string MoreAppURL_Android;

    [SerializeField]
	public string MoreAppsURL_iOS;

    [SerializeField]
	public string FB_URL;

    [SerializeField]
	public string Twitter_URL;

    [SerializeField]
	public string GPlus_URL;

    [SerializeField]
    public string AppLovinAppID;
}
