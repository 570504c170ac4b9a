using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The gameplay settings, read once from Resources/MASHGameplaySettings.xml, so every caller gets
/// the same ProductInfo objects.
/// </summary>
[XmlRoot("MASHGameplaySettings")]
public class MASHGameplaySettings
{
	public ProductInfo[] Products;
	public float HoursToCheckBeforeNextReward = 24f;
	public bool DailyRewardsAllowed = true;
	public bool AlwaysShowDailyRewardOnStart;
	public string MAIN_MENU_NAME = "MainMenu";
	public int ButtonsTypeInLevelSelectionIndex;
	public int TotalLevels;

	static MASHGameplaySettings instance;

	/// <summary>
	/// Reads a settings file from Resources with the same reader settings as LevelContainer.
	/// </summary>
	public static T LoadSettings<T>(string name)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
		return (T)serializer.Deserialize(XmlReader.Create(new StringReader(Resources.Load<TextAsset>(name).text), settings));
	}

	static MASHGameplaySettings GetInstance()
	{
		if (instance == null)
		{
			instance = LoadSettings<MASHGameplaySettings>("MASHGameplaySettings");
			// Init on a product that is not shown only loads its saved count.
			for (int i = 0; i < instance.Products.Length; i++)
			{
				instance.Products[i].Init();
			}
			// The level selection, gameplay screens and card gifts read the count from here.
			PlayerPrefs.SetInt("TotalLevels", instance.TotalLevels);
		}
		return instance;
	}

	public static ProductInfo[] getProducts()
	{
		return GetInstance().Products;
	}

	public static float getHoursToCheckBeforeNextReward()
	{
		return GetInstance().HoursToCheckBeforeNextReward;
	}

	public static bool getDailyRewardsAllowed()
	{
		return GetInstance().DailyRewardsAllowed;
	}

	public static bool getAlwaysShowDailyRewardOnStart()
	{
		return GetInstance().AlwaysShowDailyRewardOnStart;
	}

	public static string getMAIN_MENU_NAME()
	{
		return GetInstance().MAIN_MENU_NAME;
	}

	public static int getButtonsTypeInLevelSelectionIndex()
	{
		return GetInstance().ButtonsTypeInLevelSelectionIndex;
	}
}
