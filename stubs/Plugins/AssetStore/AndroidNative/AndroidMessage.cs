// Stand-in for Android Native Plugin's AndroidMessage: the native dialog is written to the log instead.
using UnityEngine;

public class AndroidMessage
{
    public string title { get; private set; }
    public string message { get; private set; }

    public static AndroidMessage Create(string title, string message)
    {
        AndroidMessage dialog = new AndroidMessage();
        dialog.title = title;
        dialog.message = message;
        Debug.Log("[AndroidMessage] " + title + ": " + message);
        return dialog;
    }
}
