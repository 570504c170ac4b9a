/*
 * Gives a random gift from one of several tiers and updates the card screen. The result text is
 * shown, the choice buttons can be hidden, and a done button appears.
 * GiveRandomGiftWithSelectedLevel maps the stored level number onto a tier, and GiftMessage later
 * forwards the configured message to another object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomCardGiftGenerator : MonoBehaviour
{
    public Text CardResultShowText;
    public GameObject[] Buttons;
    public RandomCardTier[] Tiers;
    public GameObject GameObjectToRecieveMessageAfterGiftRecieve;
    public string Message;
    public GameObject DoneButton;
    public bool HideButtonsOnGiftGive = true;

    // Use this for initialization
    void Start()
    {
        if (DoneButton != null)
        {
            DoneButton.SetActive(false);
        }
        // If a scene object named RandomCardResult is found, it replaces the inspector-set text.
        GameObject cardResultTest = GameObject.Find("RandomCardResult");
        if (cardResultTest != null)
        {
            CardResultShowText = cardResultTest.GetComponent<Text>();
        }
    }

    public void GiveRandomGiftFromTier(int t)
    {
        Debug.Log("Tier " + t);
        string Gift = Tiers[t].GiveRandomGift();
        if (CardResultShowText != null)
        {
            CardResultShowText.text = Gift;
        }
        if (HideButtonsOnGiftGive)
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].SetActive(false);
            }
        }

        Debug.Log("Gift Message 1");
        if (DoneButton != null)
        {
            DoneButton.SetActive(true);
        }
    }



    public void GiftMessage()
    {
        Debug.Log("Gift Message 2");
        // DontRequireReceiver keeps a missing handler method from logging an error.
        GameObjectToRecieveMessageAfterGiftRecieve.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
    }

    public void GiveRandomGiftWithSelectedLevel()
    {
        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");
        int total = PlayerPrefs.GetInt("TotalLevels");
        Debug.Log("Selected Tier is " + selectedLevel +"  Tier "+total);
        // Scales the level's share of all levels onto the tier count. Example: level 3 of 10 with
        // 4 tiers gives 1.2, which is truncated to tier 1.
        float indexNormalized = (float)selectedLevel/total;
        float SelectedTier = indexNormalized * GetTotalTiersCount();
        GiveRandomGiftFromTier((int)SelectedTier);
    }

    public int GetTotalTiersCount()
    {
        return Tiers.Length;
    }



    // Update is called once per frame
    void Update()
    {

    }
}
