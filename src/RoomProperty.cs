/*
 * Names the keys for the room's custom properties.
 */
using UnityEngine;

public class RoomProperty  
{
    public const string MaxProps = "MaxProps";
    public const string CurrentProps = "CurrentProps";
    public const string CurrentMobs = "CurrentMobs";
    public const string CurrentWave = "CurrentWave";
    /// <summary>
    /// The Map and Mode key strings are short; RoomPropertyFunction reads them as literal strings
    /// rather than through these constants.
    /// </summary>
    public const string Map = "C0";
    public const string Mode = "C1";
    public const string StartTime = "PropertyStartTime";
    public const string FriendlyFire = "FriendlyFire";
    public const string Building = "Buildin";
    public const string Password = "Password";
    public const string TimeDay = "TimeDay";
 
}
