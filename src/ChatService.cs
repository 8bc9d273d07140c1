/*
 * Runs the in-game chat panel. Start collects the player names and turns the object off in local
 * multiplayer and single player modes. A sent message is shown through AddChatMessageToChatPanel
 * and then passed to gameController.iNetwork.Chat when a network exists. An incoming message uses
 * the same method with isMsgFromClient true, and while the chat group is hidden it also shows the
 * badge and a shortened bubble. Blocking turns off input and makes every new message be dropped.
 * Closing the window stops sending until ResetAutoClose is called.
 */
using System;
using System.Collections.Generic;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script should be attached to the chat panel
/// </summary>

public class ChatService : MonoBehaviour
{

    public Font hindiFont;
    public Font englishFont;

    //instantiated msgParent will be cast into Message Object
    public Transform msgParent;
    public Transform chatPanel;
    public InputField inputMessageField;
    public Button sendButton;
    public GameController gameController;
    public GameObject notificationBadge;
    public GameObject chatGroup;
    public GameObject block;
    public GameObject chatIcon;
    public GameObject chatBubble;
    public Text blockText;

    /// <summary>
    /// Index 1 is shown while blocked, so the label always names the action the next BlockUser call
    /// will take.
    /// </summary>
    private string[] blockUnblock = { "Block", "Unblock" };
    private List<string> playerNames;
    private bool isBlocked;
    private bool isSettingOn;
    private bool isWindowForcefullyClosed;

    private void Start()
    {
        isBlocked = false;
        isSettingOn = false;
        isWindowForcefullyClosed = false;
        playerNames = new List<string>();
        SceneData sceneData = Utility.GetSceneData();
        for (int i = 0; i < sceneData.Players.Count; i++)
        {
            playerNames.Add(sceneData.Players[i].Name);
        }
        // Player names are collected before the check, so they are filled even when the object is
        // then turned off.
        if (sceneData.GameMode == GameMode.LocalMultiplayer || sceneData.GameMode == GameMode.SinglePlayer)
        {
            gameObject.SetActive(false);
        }
    }

    public void CloseChatWindow()
    {
        // OnSendClick returns early while this flag is set; only ResetAutoClose clears it.
        isWindowForcefullyClosed = true;
        Audio.instance.PlayEffect((int)Sound.MessageClose);
        chatGroup.SetActive(false);
        chatIcon.SetActive(true);
    }

    /// <summary>
    /// soundId is an index into Audio's effect clips, such as a Sound value.
    /// </summary>
    public void PlaySound(int soundId)  // For quick chat and stickers sound
    {
        Audio.instance.PlayEffect(soundId);
    }

    public void ResetAutoClose()
    {
        isWindowForcefullyClosed = false;
        Debug.LogError("ResetAutoClose" + isWindowForcefullyClosed);
    }

    public void BlockUser()
    {
        // Each call flips the state and resets isSettingOn without hiding the block object, so the
        // next OnSettingsClicked sets it to true and shows the object again.
        isBlocked = !isBlocked;
        blockText.text = isBlocked ? blockUnblock[1] : blockUnblock[0];
        sendButton.interactable = !isBlocked;
        inputMessageField.interactable = !isBlocked;
        isSettingOn = false;
    }

    public void OnSettingsClicked()
    {
        isSettingOn = !isSettingOn;
        block.SetActive(isSettingOn);
        blockText.text = isBlocked ? blockUnblock[1] : blockUnblock[0];
    }

    /// <summary> - On Send Button Click - Goes to messagebox 
    /// </summary>
    public void OnSendClick(InputField inputMessageField)
    {

        // A closed window stops the send before the empty check, so nothing plays, is shown or is
        // sent.
        if (isWindowForcefullyClosed)
        {
            return;
        }
        Debug.Log("Input Field Value : " + inputMessageField.text);
        if (string.IsNullOrEmpty(inputMessageField.text))
        {
            Debug.Log("Show Warning Box");
            return;
        }
        Audio.instance.PlayEffect((int)Sound.Message);
        AddChatMessageToChatPanel(inputMessageField.text);
        // The message is shown locally whether or not a network exists, and it is sent only when
        // iNetwork is set.
        if (gameController.iNetwork != null)
        {
            gameController.iNetwork.Chat(inputMessageField.text);
        }
        //						Message Send
        inputMessageField.text = string.Empty;
    }

    /// <summary>Adds The Message To Messagebox And Resizes The Scroll View
    /// </summary>		
    public void AddChatMessageToChatPanel(string message, bool isMsgFromClient = false)
    {
        string senderPrefix = string.Empty;
        // While blocked, the method returns before anything is created, so neither incoming nor
        // own messages appear.
        if (isBlocked)
        {
            return;
        }
        Text text = null;
        // msgParent is cloned as a template for each message and must carry a RectTransform and a
        // Text, because both are fetched without a null check.
        Transform messageObject = Instantiate(msgParent.transform);
        messageObject.SetParent(chatPanel.transform);
        messageObject.localScale = Vector3.one;
        RectTransform messageObjectTransform = messageObject.GetComponent<RectTransform>();
        // The anchored position is set from the clone's world x and y right after it is parented
        // under chatPanel.
        messageObjectTransform.anchoredPosition = new Vector3(messageObjectTransform.position.x, messageObjectTransform.position.y, 0);
        text = messageObject.GetComponent<Text>();
        if (isMsgFromClient)
        {
            senderPrefix = "Player : ";
            if (!chatGroup.activeSelf)
            {
                Audio.instance.PlayEffect((int)Sound.MessageOpen);
                notificationBadge.SetActive(true);
                // The size fitter is turned off while the text is replaced and then turned back
                // on. The bubble is then deactivated and reactivated so that components acting on
                // enable run again for each new message.
                chatBubble.GetComponent<ContentSizeFitter>().enabled = false;
                chatBubble.GetComponentInChildren<Text>().text = BubbleMessage(message);
                chatBubble.GetComponent<ContentSizeFitter>().enabled = true;
                chatBubble.SetActive(false);
                chatBubble.SetActive(true);
            }
            text.alignment = TextAnchor.UpperLeft;
            // A light purple, in 0 to 1 RGB, marks the other player's lines; own lines keep the
            // template's color.
            text.color = new Color(0.752f, 0.603f, 0.854f);

        }
        else
        {
            senderPrefix = "You : ";
            text.alignment = TextAnchor.UpperLeft;
        }
        text.text = senderPrefix + message;
    }

    private void ChangeFont(SupportedLanguages language, Text chatText)
    {
        LocalizationManager.instance.ChangeFont(language, chatText);
    }

    /// <summary>
    /// To make display limited chracter in chat bubble
    /// </summary>
    private string BubbleMessage(string message)
    {
        // Cuts to the first 13 characters and adds "..."; "Hello everyone there" becomes "Hello
        // everyon...", and a message of 13 characters or fewer is kept whole.
        if (message.Length > 13)
        {
            message = message.Substring(0, 13) + "...";
        }
        return message;
    }

    public void OnClientMessageRecieved(bool isHindi)
    {
    }
}
