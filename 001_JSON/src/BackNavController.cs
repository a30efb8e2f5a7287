/*
 * The back key: pages list themselves (Checklist, named in pageNavigationStr) and the back key
 * goes to the last listed page's backClose, then raises backfunctionEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackNavController : MonoBehaviour
{
    public delegate void backFunction();
    public static event backFunction backfunctionEvent;

    public static string pageNavigationStr = "";
    public static BackNavController Instance;
    public List<GameObject> pages = new List<GameObject>();

    void Awake()
    {
        Instance = this;
        // A new scene starts a new list: drop the names and handlers of the last scene's pages.
        pageNavigationStr = "";
        backfunctionEvent = null;
    }

    public void Checklist(GameObject page)
    {
        pages.Add(page);
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        if (pages.Count > 0)
        {
            pages[pages.Count - 1].SendMessage("backClose", null, SendMessageOptions.DontRequireReceiver);
        }
        if (backfunctionEvent != null)
        {
            backfunctionEvent();
        }
    }
}
