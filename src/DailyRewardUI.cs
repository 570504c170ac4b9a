/*
 * Per-cell view of one daily reward, holding the texts, icon and claimed marker that the dialogue
 * handler switches; of the three mark methods, only MarkAsClaim changes anything.
 */
using UnityEngine;

public class DailyRewardUI : MonoBehaviour {
	public UnityEngine.UI.Text Heading;
	public UnityEngine.UI.Text Name;
	public UnityEngine.UI.Text Ammount;
	public UnityEngine.UI.Image Icon;
	public GameObject Claimed;

	// Use this for initialization
	void Start () {
	
	}

	public void MarkAsAlreadyClaimed(){
	}

	/// <summary>
	/// Moves the one shared glow object under this cell at its local origin, gives the cell a
	/// yellow "Today" heading, and adds ScaleUpDown to the icon, to the name twice and to the
	/// amount.
	/// </summary>
	public void MarkAsClaim(GameObject Glow){
		Heading.color=Color.yellow;
		Heading.text = "Today";
		Glow.SetActive (true);
		Glow.transform.parent=this.gameObject.transform;
		Glow.transform.localPosition =new Vector3 (0f,0f,0f);
		Icon.gameObject.AddComponent<ScaleUpDown> ();
		Name.gameObject.AddComponent<ScaleUpDown> ();
		Name.gameObject.AddComponent<ScaleUpDown> ();
		Ammount.gameObject.AddComponent<ScaleUpDown> ();
	}

	public void MarkAsToClaimInFuture(){
	}
	// Update is called once per frame
	void Update () {
	
	}
}
