// Stand-ins for outside services the game calls: FB (sign-in), GoogleIAB (billing, always unpaid),
// Analytics (event hits kept in a list) and PlusButtonsAPIExample (a social plugin's buttons).
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
    public static bool IsLoggedIn; // no one signs in here unless a test sets it
}

public static class GoogleIAB
{
    public static List<string> requested = new List<string>();

    // Nothing is ever paid: the request is only recorded.
    public static void purchaseProduct(string sku)
    {
        requested.Add(sku);
    }
}

public class Analytics
{
    public static Analytics gua = new Analytics();
    public static List<string> hits = new List<string>();

    public void sendEventHit(string category, string action, string label = null)
    {
        string hit = category + "/" + action + (label != null ? "/" + label : "");
        hits.Add(hit);
        Debug.Log("Analytics " + hit);
    }
}

public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee;
    public bool shown, created;

    void Awake() { mee = this; }
    public void CreatePlusButtons() { created = true; }
    public void ShoweButtons() { shown = true; }
    public void HideButtons() { shown = false; }
}
