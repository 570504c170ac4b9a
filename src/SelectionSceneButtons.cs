/*
 * Sets up the level selection screen and its navigation. Start shows only the button group chosen
 * by the gameplay settings, collects that group's children as level buttons, and locks or unlocks
 * each one against the saved unlocked count, which defaults to 1. LevelDidSelected records the
 * clicked level, and NextButtonPressed stores it as SelectedLevel before loading Gameplay. The
 * store buttons save the scene name that those screens' back buttons return to.
 */
using UnityEngine;

public class SelectionSceneButtons : MonoBehaviour {

    int sLevelNo;
    GameObject LevelButtonsParent;
    public GameObject[] LevelButtons;
    int UnlockedLevelsCount;
    public GameObject[] LevelButtonStyleParents;

    [Tooltip("Overrides MASH->Gameplay Settings Values")]
    public int SelectedLevelButtonStyle;
    bool NotUsed;
    int TotalLevels = 10;
	// Use this for initialization
	void Start () {
        SelectedLevelButtonStyle = MASHGameplaySettings.getButtonsTypeInLevelSelectionIndex();
        NotUsed = true;
        for (int i = 0; i < LevelButtonStyleParents.Length;i++ )
        {
            if (LevelButtonStyleParents[i] != null)
            {
                NotUsed = false;
            }
        }

        // With no style groups assigned, Start stops here and the buttons keep their current
        // state.
        if (NotUsed == true)
        {
            return;
        }
        for (int i = 0; i < LevelButtonStyleParents.Length; i++)
        {
            if (LevelButtonStyleParents[i] != null)
            {
                LevelButtonStyleParents[i].SetActive(false);
            }
        }
        LevelButtonsParent = LevelButtonStyleParents[SelectedLevelButtonStyle];
        LevelButtonsParent.SetActive(true);
        // The level total comes from PlayerPrefs, not from the field's default of 10.
        TotalLevels = PlayerPrefs.GetInt("TotalLevels");
        Debug.Log("Getting Total Levels " + TotalLevels);

        UnlockedLevelsCount = PlayerPrefs.GetInt("UnlockedLevelsCount");

        if (UnlockedLevelsCount == 0)
        {
            int defaultValue = 1;
            UnlockedLevelsCount = defaultValue;
            PlayerPrefs.SetInt("UnlockedLevelsCount", defaultValue);

        }

        LevelButtons = new GameObject[TotalLevels];
        int i1 = 0;
        // Child order in the hierarchy decides which button is which level. Example: with 3 levels
        // unlocked, children 0 to 2 unlock and the rest lock.
        foreach (Transform child in LevelButtonsParent.transform)
        {
            LevelButtons[i1] = child.gameObject;
            i1++;
        }

        for (int i = 0; i < TotalLevels; i++)
        {
            GameObject thisB = LevelButtons[i];
            
            LevelSelectionButton levelButton = thisB.GetComponent<LevelSelectionButton>();
            
            if (i < UnlockedLevelsCount)
            {
                levelButton.UnlockButton();
            }
                else
            {
                levelButton.LockButton();
            }
        }

    }


    public void StoreButtonPressed()
    {
    
      // StoreSceneHandler reads this key to return here.
      PlayerPrefs.SetString("StoreBackScene", "LevelSelection");
      MASHApplication.LoadLevel("Store");
    }


    public void ProductsPurchaseButtonPressed()
    {

        PlayerPrefs.SetString("ProductBackScene", "LevelSelection");
        MASHApplication.LoadLevel("ProductPurchase");
    }


    public void BackButtonPress()
    {
        
        MASHApplication.LoadLevel("MainMenu");
       
    }


    public void NextButtonPressed()
    {
        PlayerPrefs.SetInt("SelectedLevel",sLevelNo);
        MASHApplication.LoadLevel("Gameplay");
    }

    public void LevelDidSelected(int no)
    {
        sLevelNo = no;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
