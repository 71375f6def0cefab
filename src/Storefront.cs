/*
 * Handles store menu actions: real-money purchase buttons and Chartboost ads. Each Pay method
 * reads the "appstore" preference. For "amazon", "google" or "ios" it broadcasts
 * TryToConsumeProduct with a fixed product id to the object named IAPPersistentObject, and any
 * other value does nothing. A rewarded video is cached in Start and shown on request, with
 * storeMessage shown instead when none is ready.
 */
using UnityEngine;

public class Storefront : MonoBehaviour {

    public GameObject storeMessage;
    public GameObject chartboost;
    private bool cached;

    void Start() {
        Cache_Ad_Now();
        // Found by name, so the persistent Chartboost object must already exist when Start runs;
        // show_Ad_Now depends on this reference.
        chartboost = GameObject.Find("ChartboostPersistentObject");
    }

    // IAP REAL MONEY

    public void PayTwoDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            // BroadcastMessage calls TryToConsumeProduct on every component of IAPPersistentObject
            // and its children; GameObject.Find returns null when no such object exists, and this
            // line would then throw.
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytwodollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytwodollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    /// <summary>
    /// Same flow as PayTwoDollar, with the five-dollar product id.
    /// </summary>
    public void PayFiveDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityfivedollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityfivedollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    public void PayTenDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytendollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytendollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    public void PayTwentyDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytwentydollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcitytwentydollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    public void PayFiftyDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityfiftydollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityfiftydollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    public void PayOneHundredDollar(){
        //AMAZON
        if(PlayerPrefs.GetString("appstore") == "amazon") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityhundreddollar");
            Debug.Log("Buying on Amazon");
        }
        //GOOGLE PLAY / IOS
        else if(PlayerPrefs.GetString("appstore") == "google" || PlayerPrefs.GetString("appstore") == "ios") {
            GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "ragdollcityhundreddollar");
            Debug.Log("Buying on Google or IOS");
        }
    }

    void removeStoreMessage(){
        storeMessage.SetActive(false);
    }

    public void Cache_Ad_Now () {
        // Asks Chartboost to start loading a rewarded video at the "Default" location, so one may
        // be ready when watch_Ad_Now runs.
        ChartboostAndroid.cacheRewardedVideo("Default");
    }
    public void watch_Ad_Now () {
        // A fresh cache request is made on every call; if no video has finished loading yet,
        // nothing is shown except storeMessage.
        ChartboostAndroid.cacheRewardedVideo("Default");

        if(ChartboostAndroid.hasCachedRewardedVideo("Default")){
            ChartboostAndroid.showRewardedVideo("Default");
        }else{
            storeMessage.SetActive(true);
        }
    }
    public void show_Ad_Now () {
        // Calls ShowChartboostAd through SendMessage on the object found in Start, so it needs
        // Start to have run first.
        chartboost.SendMessage("ShowChartboostAd");
    }
}
