// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class Settings
{
    public enum LanguageID { DE, EN }
    public static Settings Instance => default;
    public LanguageID Language { get => default; set { } }
    public float SfxVolume { get => default; set { } }
    public float MusicVolume { get => default; set { } }
    public float AmbientVolume { get => default; set { } }
    public Resolution VideoMode { get => default; set { } }
    public int Quality { get => default; set { } }
    public int GetVideoModeIndex(Resolution mode) => default;
    public string GetVideoModeDesc(Resolution mode) => default;
    public void Save() { }
    public void Restore() { }
}
