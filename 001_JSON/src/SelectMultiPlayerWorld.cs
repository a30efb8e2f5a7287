/*
 * The multiplayer world selection page: a world button starts a new match in that world and goes
 * on to the upgrade page, as a single race does.
 */
using UnityEngine;

public class SelectMultiPlayerWorld : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SelectWorld(int world)
    {
        Menu_BikeMaster.IsMultiPlayer = true;
        SelectWorld_BM.selectedWorld = world;
        DemoGUI.Instance.GameInstance = new MultiplayerGame();
        Close();
        BS_Menu.Obj.upgradePage.Open();
    }
}
