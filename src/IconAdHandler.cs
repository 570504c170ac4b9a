/*
 * Rotates icon ads. A coroutine downloads the image at the current Icons entry's URL, shows it as
 * a sprite, waits DelayPerAd seconds, moves to the next entry with wrap-around, and starts itself
 * again. The image stays transparent until the first download succeeds. A press opens the store
 * link of the icon currently shown, not the one being downloaded.
 */
using UnityEngine;
using System.Collections;
using System;

public class IconAd{
	public string IconURL;
	public string PlayStoreURL;
}

public class IconAdHandler : MonoBehaviour {

	public UnityEngine.UI.Image icon;

	/// <summary>
	/// Index of the entry being fetched; currentshowingiconindex stays -1 until a download
	/// succeeds.
	/// </summary>
	int currentindex;

	float DelayPerAd=5f;
	int currentshowingiconindex=-1;
	// Use this for initialization
	void Start () {
		DelayPerAd = AdInitializer.DelayPerIconAd;
		UnityEngine.Debug.Log ("Icon Ad Handler Start");
		icon.color=new Color(1,1,1,0);
		StartCoroutine(ChangeIcon());
	}


	IEnumerator ChangeIcon(){
		using (WWW www = new WWW(AdInitializer.Icons[currentindex].IconURL)) {
			yield return www;
			// On error the previous icon stays up and the rotation still moves on.
			if(!string.IsNullOrEmpty(www.error)){
				UnityEngine.Debug.Log(www.error);
			}else{
				// Each read of www.texture makes a new texture, so it is read once; the icon shown
				// before is freed with its texture.
				Texture2D texture=www.texture;
				if(currentshowingiconindex>=0){
					Destroy(icon.sprite.texture);
					Destroy(icon.sprite);
				}
				currentshowingiconindex=currentindex;
				UnityEngine.Debug.Log("Done Icon From URL "+AdInitializer.Icons[currentindex].IconURL);
				// The pivot (0,0) is the texture's bottom-left corner; SetNativeSize then sizes
				// the image to the texture.
				icon.sprite=UnityEngine.Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0, 0));
				icon.color = new Color (1, 1, 1, 1);
				icon.type=UnityEngine.UI.Image.Type.Simple;
				icon.SetNativeSize();
			}
		}

		yield return new WaitForSeconds(DelayPerAd);
		currentindex++;
		// Wraps to the first entry, which requires Icons to have at least one entry.
		if(currentindex==AdInitializer.Icons.Length){
			currentindex=0;		
		}
		// Each run ends by starting a new coroutine for the next icon instead of looping in place.
		StartCoroutine(ChangeIcon());
	}

	public void IconAdDidPressed(){
		if(currentshowingiconindex<0){
			return;
		}
		UnityEngine.Debug.Log (" Opening URL  "+AdInitializer.Icons[currentshowingiconindex].PlayStoreURL);
		Application.OpenURL (AdInitializer.Icons[currentshowingiconindex].PlayStoreURL);
	}
	// Update is called once per frame
	void Update () {
	}
}
