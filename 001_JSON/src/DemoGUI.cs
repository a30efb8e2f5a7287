/*
 * The multiplayer link, kept across scenes: through the real-time service it tells the opponent this
 * side has loaded and sends the bike's position; the opponent's messages start a waiting race and move its bike.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DemoGUI : MonoBehaviour
{
    public static DemoGUI Instance;
    public MultiplayerGame GameInstance = new MultiplayerGame();
    // When the opponent last spoke.
    public DateTime MessageGotAt;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        RealtimeMultiplayer.MessageReceived += OnMessageReceived;
    }

    void OnDisable()
    {
        RealtimeMultiplayer.MessageReceived -= OnMessageReceived;
    }

    void OnMessageReceived(string message)
    {
        MessageGotAt = DateTime.Now;
        if (!GameInstance.GotMessageFromOpponent)
        {
            GameInstance.GotMessageFromOpponent = true;
            // A race that loaded first waits paused for this; one loaded later starts in its own Awake.
            if (BikeUpgrade.Instance && BikeUpgrade.IsGamePaused)
            {
                BikeUpgrade.Instance.StartGame();
            }
        }
        if (message.StartsWith("pos:") && BikeUpgrade.Instance && BikeUpgrade.Instance.OpponentBike)
        {
            string[] xyz = message.Substring(4).Split(',');
            BikeUpgrade.Instance.OpponentBike.transform.position = new Vector3(
                float.Parse(xyz[0], CultureInfo.InvariantCulture),
                float.Parse(xyz[1], CultureInfo.InvariantCulture),
                float.Parse(xyz[2], CultureInfo.InvariantCulture));
        }
    }
}

/// <summary>
/// This player's side of the match: what it sends, and whether the opponent has spoken yet.
/// </summary>
[Serializable]
public class MultiplayerGame
{
    public bool GotMessageFromOpponent;

    public void StartGameOnOpponentLoad()
    {
        RealtimeMultiplayer.SendToOpponent("loaded");
    }

    public void SendOpponentPosition()
    {
        Vector3 p = BikeUpgrade.Instance.Bike.transform.position;
        RealtimeMultiplayer.SendToOpponent(string.Format(CultureInfo.InvariantCulture, "pos:{0},{1},{2}", p.x, p.y, p.z));
    }
}
