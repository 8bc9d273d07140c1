/*
 * Runs a matchmaking loading screen that animates dots while it waits for an opponent. On enable
 * it starts two coroutines: one for the dot animation and one timer. It also hooks a connection
 * callback into the matchmaking UI. If the timer runs out before a real player connects, and no
 * fake player has been added yet, it builds a random AI opponent, passes it to the matchmaking UI
 * and sets the scene's game mode to fake multiplayer. A real connection, an AI being added or
 * disabling the object stops both coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Peltaria.Common;
using Com.Peltaria.Networking;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Loading Class to Display Loading Screen
/// Count and CoRoutine Varibles are used for logic which say if no real player is Connected in 7 seconds then an AI player is added
/// </summary>

public class Loading : MonoBehaviour
{
    [SerializeField]
    private Text loading;
    /// <summary>
    /// Counts dots appended since the text was last reset; it goes to -1 at reset so the increment
    /// after it restarts the cycle at 0.
    /// </summary>
    private int count = 0;
    private IEnumerator coroutine;
    private IEnumerator playerWait;
    public MatchMakingUI matchMakingUI;

    public bool isrealPlayerConnected;
    private bool isGirlName;
    #region UnityEvents 
    private void OnEnable()
    {
        Debug.Log("OnEnable");
        isrealPlayerConnected = false;
        // The enumerators are stored so StopCoroutine can halt these exact running instances
        // later.
        coroutine = WaitAndPrint(0.1f);
        playerWait = WaitForPlayer(CMConstants.MULTIPLAYER_WAIT_TIME);

        StartCoroutine(coroutine);

        StartCoroutine(playerWait);

        // Plain assignment replaces any handler set earlier rather than adding another.
        matchMakingUI.OnRealPlayerConnection = OnRealPlayerConnection;
    }
    #endregion

    #region Coroutines
    IEnumerator WaitForPlayer(float waitTime){
         
        yield return new WaitForSeconds(waitTime);

        Debug.Log("Utility.GetNetworkManager ().IsFakePlayerAdded: "+ Utility.isFakePlayerAdded);
        // Both checks stop an AI from being added twice or after a real opponent has arrived.
        if(!Utility.isFakePlayerAdded && !isrealPlayerConnected){

                Utility.isFakePlayerAdded = true;
                AddAI();
                StopCoroutine(coroutine);
                StopCoroutine(playerWait);
        }

    }

    void AddAI(){

        matchMakingUI.PlayerConnected(GetFakePlayer());
        Utility.GetSceneData ().GameMode = GameMode.FakeMultiplayer;

    }

    PlayerOnNetwork GetFakePlayer(){

        isGirlName = false;
        PlayerOnNetwork player = new PlayerOnNetwork ();
        // The integer Random.Range excludes its upper bound, so color is 0 to 3 and language 0 to
        // 2.
        player.ColorType = (ColorType)UnityEngine.Random.Range (0, 4);
        player.supportedLanguage = (SupportedLanguages)UnityEngine.Random.Range (0, 3);
        Debug.LogError ("AI supoorted Language : " + player.supportedLanguage);
        // This must be set before GetAIName, which reads the field to pick a name list.
        isGirlName = UnityEngine.Random.Range (0, 2) == 0 ? true : false;
        player.Name = GetAIName (player.supportedLanguage);
        int[] girlImages = new int[] { 1, 3, 5 };
        int[] boyImages = new int[] { 0, 2, 4 };
        // Girl names get an odd avatar index and boy names an even one.
        player.AvtaarIndex = isGirlName ? girlImages [UnityEngine.Random.Range (0, girlImages.Length)] : boyImages [UnityEngine.Random.Range (0, boyImages.Length)];
        return player;
    }

    public string GetAIName(SupportedLanguages language){
        switch (language) {
        case SupportedLanguages.ENGLISH:
        case SupportedLanguages.INDONESIAN:
                // Indonesian shares the English name lists.
                return isGirlName ? CMConstants.englishFemaleNames [UnityEngine.Random.Range (0, CMConstants.englishFemaleNames.Length)] : CMConstants.englishMaleNames [UnityEngine.Random.Range (0, CMConstants.englishMaleNames.Length)];
        case SupportedLanguages.HINDI:
                return isGirlName ? com.peltaria.localization.Utility.ConvertToChanakya(CMConstants.hindiFemaleNames [UnityEngine.Random.Range (0, CMConstants.hindiFemaleNames.Length)]) : com.peltaria.localization.Utility.ConvertToChanakya(CMConstants.hindiMaleNames [UnityEngine.Random.Range (0, CMConstants.hindiMaleNames.Length)]);
        default:
            // Any other language gets this fixed name.
            return "Vikram Sethi";
        }
    }
    private IEnumerator WaitAndPrint(float waitTime)
    {
        while (true){
            yield return new WaitForSeconds(waitTime);
              
            loading.text += ".";
            
            // Starting from count 0, ticks one to three each append a dot; tick four appends a
            // fourth and hits count 3, which replaces the text with the base message and re-runs
            // the LocalizedText Start.
            if (count == 3)
            {
                count = -1;
                loading.text = "Waiting For Opponent";
                loading.GetComponent<LocalizedText>().Start();
            }
            count++;
        }
    }
    #endregion  

    public void OnRealPlayerConnection(){
         isrealPlayerConnected = true;
        StopCoroutine(coroutine);
        StopCoroutine(playerWait);

    }
    private void OnDisable()
    {
        Debug.Log("Stop");
        if(Utility.GetNetworkManager() !=null ){
            // Clearing the shared flag lets a later enable add an AI again.
            Utility.isFakePlayerAdded = false;
        }
        StopCoroutine(coroutine);
        StopCoroutine(playerWait);
    }
}
