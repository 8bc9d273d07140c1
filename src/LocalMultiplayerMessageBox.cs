/*
 * Shows a "tap the dice" prompt once for each active local player. The constructor copies each
 * active player's name and seat index into a private record array. Each Show call finds the first
 * record not yet prompted, lights the dice indicator, shows the message box, plays a sound and
 * marks that record. Once every record is marked, Show does nothing.
 */
using Com.Peltaria.Common.GamePlay;
using Com.PritaRix.MessageBox;
using System.Linq;
using UnityEngine;

public class LocalMultiplayerMessageBox
{
    private LocalMultiplayerMessageBoxData[] data;
    public LocalMultiplayerMessageBox(IPlayer[] players)
    {
        // The filter keeps player order, so data[i] matches the i-th active player; inactive
        // players get no record and are never prompted.
        IPlayer[] activePlayers = players.Where(p => p.IsActive).ToArray();
        data = new LocalMultiplayerMessageBoxData[activePlayers.Length];
        for (int i = 0; i < data.Length; i++)
        {
            Debug.Log("Data Initialized");
            data[i] = new LocalMultiplayerMessageBoxData();
            data[i].IsMessageBoxShown = false;
            data[i].PlayerName = activePlayers[i].PlayerName;
            data[i].PlayerIndex = activePlayers[i].PlayerIndex;
        }
    }

    /// <summary>
    /// The playerName argument is not read, because the message text comes from the stored record.
    /// currentPlayerIndex only drives the dice indicator, so the prompted name need not belong to
    /// the current player.
    /// </summary>
    public void Show(string playerName,int currentPlayerIndex)
    {        
        for (int i = 0; i < data.Length; i++)
        {
            if (!data[i].IsMessageBoxShown)
            {
                MonoBehaviour.FindObjectOfType<UIManager>().OnDiceClickIndicatorForLocalMultiplayer(currentPlayerIndex);
                MessageBoxData messageBoxData = new MessageBoxData();
                messageBoxData.Message = data[i].PlayerName + " tap the dice";
                messageBoxData.MessageBoxType = MessageBoxType.NONE;
                // In the Snake scene the box is never flipped; in other scenes the flip follows
                // the record's seat index through DoesPlayerNeedFlip.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Snake")
                {
                    messageBoxData.Flip = false;
                }
                else
                {
                    messageBoxData.Flip = DoesPlayerNeedFlip(data[i].PlayerIndex);
                }
                Debug.LogError("Flip Value : " + messageBoxData.Flip);
                messageBoxData.Title = string.Empty;                
                messageBoxData.OnMessageBoxClicked = obj =>
                {
                };
                MessageBox.Show(
                    messageBoxData,                    
                    false);
                Audio.instance.PlayEffect(3);
                // Marking the record before returning limits it to one prompt, and the return
                // stops the loop at the first unprompted record.
                data[i].IsMessageBoxShown = true;
                return;
            }
        }
    }

    /// <summary>
    /// Seats 1 and 2 get a flipped box; every other index, including negative ones, gets false.
    /// </summary>
    private bool DoesPlayerNeedFlip(int playerIndex)
    {
        if(playerIndex == 1 || playerIndex == 2)
        {
            return true;
        }

        else
        {
            return false;
        }
    }
    public class LocalMultiplayerMessageBoxData
    {
        public bool IsMessageBoxShown { get; set; }

        public string PlayerName { get; set; }

        public int PlayerIndex { get; set; }

        public override string ToString()
        {
            return string.Format("[LocalMultiplayerMessageBoxData: IsMessageBoxShown={0}, PlayerName={1}, PlayerIndex={2}]", IsMessageBoxShown, PlayerName, PlayerIndex);
        }
    }
}
