using UnityEngine;

/// <summary>
/// Attach to an empty game object in a persistent scene. Receives ShowChartboostAd from Gambler and Storefront.
/// </summary>
public class ChartboostPersistentObject : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	void ShowChartboostAd()
	{
		ChartboostAndroid.showInterstitial("Default");
	}
}
