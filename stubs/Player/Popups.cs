// The host's part of the Unity player (console stand-in): the user's answer to native popups (AndroidMessage).
public static class Popups
{
    // Closes the open AndroidMessage popup (its OK button: the plugin dispatches "complete"); returns what happened.
    public static string CloseOpen()
    {
        return AndroidMessage.CloseCurrent() ? "popup closed" : "no popup";
    }
}
