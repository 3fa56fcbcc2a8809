// Stand-in for Android Native Plugin's AndroidMessage: the native dialog is written to the log instead.
using UnityEngine;

public static class AndroidMessage
{
    public static void Create(string title, string message)
    {
        Debug.Log("[AndroidMessage] " + title + ": " + message);
    }
}
