/*
 * Test component that fetches a remote resource through a coroutine and asks the shared
 * advertisement handler which ad type applies at a chosen event, storing the answer in a public
 * field for inspection.
 */
using UnityEngine;
using System.Collections;

public class AdvertisementSettingsReadTest : MonoBehaviour
{
    public AdvertisementHandler Handler;
    public AdvertisementEventType AtEvent;
    public AdvertisementType AdShowingThisTime;
    public string FileData;
    public string url = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";
    // Use this for initialization
    void Start ()
    {
        // Start overwrites any inspector values for both fields, so the event query uses the
        // handler's instance and the game complete event.
        Handler = AdvertisementHandler.GetInstance();
        AtEvent = AdvertisementEventType.GameComplete;
    }

    public void GetOnlineFileDataButtonClick()
    {
        Debug.Log("Get File");
        StartCoroutine(GetOnlineFileData());
    }
    
    public IEnumerator GetOnlineFileData()
    {
        Debug.Log("File Data 1");
        WWW www = new WWW(url);
        yield return www;
        Debug.Log("File Data 2");
    }
    
    public void ShowAllAds()
    {
    }

    public void TestAdToShowAtSelectedEvent()
    {
        AdShowingThisTime = Handler.GetAdTypeToShowAtAdEvent(AtEvent);
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
