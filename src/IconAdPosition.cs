using UnityEngine;

public class IconAdPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Copies the local position of a marker object named IconAdPosition if the scene has one.
		GameObject bannerobj = GameObject.Find ("IconAdPosition");
		if (bannerobj != null) {
			this.transform.localPosition = bannerobj.transform.localPosition;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
