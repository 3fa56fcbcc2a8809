/*
 * Serializable entries pairing a name and price with a GameObject (Cars) or a Texture
 * (PlayersSkins).
 */
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

[Serializable]
public class Cars {
    public string Name;
    public GameObject Item;
    public int Price;
}

[Serializable]
public class PlayersSkins
{
    public string Name;
    public Texture Texture;
    public int Price;
}
