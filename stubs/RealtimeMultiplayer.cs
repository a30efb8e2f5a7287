// Stand-in for the real-time multiplayer service: messages this player sends wait in Outbox for the
// opponent's side; what the opponent sends arrives through DeliverFromOpponent as MessageReceived.
using System;
using System.Collections.Generic;

public static class RealtimeMultiplayer
{
    public static readonly Queue<string> Outbox = new Queue<string>();
    public static event Action<string> MessageReceived;

    public static void SendToOpponent(string msg) { Outbox.Enqueue(msg); }

    internal static void Reset() { Outbox.Clear(); MessageReceived = null; }

    public static void DeliverFromOpponent(string msg) { if (MessageReceived != null) MessageReceived(msg); }
}
