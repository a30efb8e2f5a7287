/*
 * Which popup the device's custom popup answers (GameConfigs2015.OnPopupClicked); Default is unlock all bikes.
 */
public enum PopupShownEvent
{
    Default,
    FreeCash,
    Rematch,
    Decline,
    OpponentQuit,
    OpponentConnectionLost,
    YouConnectionLost,
    updategamenow
}
