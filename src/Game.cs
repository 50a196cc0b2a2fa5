// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class Game : MonoBehaviour
{
    // ---- nested enums. Values are cast to int and used as indexes into GameConfig arrays.

    public enum ZeltTyp { None = -1, Imbiss, Klein, Mittel, Gross, Riesig }     // [order] Imbiss=0..Gross=3 pinned by CharacterSystem.2.cs:365-367; None value a guess
    public enum ZeltDesign { None = -1, Standard, Buergerlich, Schickimicki } // [order] carousel order; Konkurrent.zeltDesign = Random.Range(0, 3)
    public enum PersonalTyp { Schlecht, Mittel, Gut, Billig }                 // [order] carousel cycles Schlecht>Mittel>Gut; place of Billig unknown
    public enum DirndlTyp { Schlecht, Mittel, Gut, Billig }                   // [order] as PersonalTyp
    public enum ToiletteTyp { Primitiv, Standard, Komfort }                   // [order] carousel order
    public enum BierSorte { Schlecht, Mittel, Gut, Premium, Count }           // [order] Count is used as the array length
    public enum HendlSorte { Schlecht, Mittel, Gut, Premium }                 // [order] carousel order
    public enum RideTyp { Medium, Big }
    public enum ViewMode { Aufbauphase, Wiesenphase }
    public enum State { Wiesenphase }                                          // only Wiesenphase is referenced

    // ---- nested records

    // Reference type: GameVars.cs copies an element to a local, mutates the local and expects
    // the array element to change; elements are created with new Game.Konkurrent().
    public class Konkurrent
    {
        public int name;                 // index into GameConfig.namenKonkurrenten
        public ZeltTyp zeltTyp;
        public int zeltDesign;           // int, not ZeltDesign: assigned br.ReadInt32() / Random.Range(0, 3)
        public int stellplatz;
        public int kaufTag;
        public int kaufStunde;
        public int kaufMinute;
        public int gesamtUmsatz;
        public int platzierung;
    }
    // Reference type: Festplatz.cs / Aufbauphase.cs mutate a local copy of an array element.
    public class ZeltStellplatz
    {
        public int preis;
        public int attraction;
        public int besitzer;
        public ZeltTyp zeltTyp;
        public int zeltDesign;           // int, not ZeltDesign: assigned (int) game.vars.zeltDesign
        public int zeltPrefabIndex;
        public float zeltPopUpTime;
        public Transform transform;
    }
    // Reference type: Festplatz.cs mutates a local copy of an array element.
    public class RideStellplatz
    {
        public RideTyp rideTyp;
        public bool rideSpawned;
        public int rideSpawnTag;
        public int rideSpawnStunde;
        public int rideSpawnMinute;
        public int ridePrefabIndex;
        public int rideAttraction;
        public float ridePopUpTime;
        public Transform transform;
    }
    // Value type: GameVars.OnInit allocates the array and never news its elements, and src
    // only ever writes through the array element (eventboerseGebote[i].x = ...).
    public struct EventGebot
    {
        public int state;
        public int gebot;
        public float time;
    }

    // ---- constants (values unknown; all used as array sizes or loop bounds)
    public const int ANZAHL_KONKURRENTEN = 0;
    public const int ANZAHL_EVENTS_BAND = 0;
    public const int ANZAHL_EVENTS_GESAMT = 0;
    public const int ANZAHL_RIDE_STELLPLAETZE = 0;
    public const int ANZAHL_RIDE_STELLPLAETZE_BIG = 0;
    public const int ANZAHL_RIDE_STELLPLAETZE_MEDIUM = 0;
    public const int RIDES_COUNT = 0;
    public const int ZELTE_PLUS_ZUSATZZELTE = 0;

    public static void SetGUIEnabled(bool enabled) { }

    // ---- references to other scene objects
    public GameVars vars;
    public GameConfig config;
    public Festplatz festplatz;
    public Aufbauphase aufbauphase;
    public Sky sky;
    public GUISkin guiSkin;
    public State state;

    // ---- GUI assets
    public Font fontSmallNormal;
    public Font fontSmallBold;
    public Font fontMediumNormal;
    public Font fontMediumBold;
    public Font fontLargeNormal;
    public Font fontLargeBold;
    public Color textColorDark;
    public Color textColorGreen;
    public Color textColorRed;
    public Texture textureWirt01;
    public Texture textureWirt02;
    public Texture textureWirt03;
    public Texture textureLustknabe;

    // ---- sound effects ([guess] AudioClip)
    public AudioClip sfxButton;
    public AudioClip sfxBuy;
    public AudioClip sfxPlopp;
    public AudioClip sfxPage;
    public AudioClip sfxCharacterSelektiert;
    public AudioClip sfxCharacterServieren;
    public AudioClip sfxCharacterKassieren;
    public AudioClip sfxCharacterSchlagen;
    public AudioClip sfxCharacterKotzen;
    public AudioClip sfxEventWC;
    public AudioClip sfxEventZapfanlage;
    public AudioClip sfxEventGrill;
    public AudioClip sfxEventSoundanlage;
    public AudioClip sfxEventStromausfall;

    // ---- savegames / options
    public FileInfo[] savegameFileList;   // src reads .Length, [i].Name, [i].FullName
    public int savegameFileIndex;
    public string savegameFilename;
    public Vector2 savegameScrollPos;
    public bool mustChangeResolution;
    public void GetSavegameFileList() { }
    public bool CheckIfFilenameExists(string path) => default;

    // ---- text and GUI helpers
    public string GetText(string id) => default;
    public void SetupGUIMatrix() { }
    public void DrawAnzeigeGeld(int geld) { }
    public bool DrawMessageBox(string textId) => default;
    public bool DrawMessageBoxTutorial(string textId) => default;
    public int DrawYesNoMessageBox(string textId) => default;

    // ---- audio
    public void PlaySfx(AudioClip clip) { }
    public void PlaySfxEvent(AudioClip clip) { }
    public void PlayMusic() { }
    public void PauseMusic() { }
    public void StartMusicBand01() { }
    public void StartMusicBand02() { }
    public void StartMusicBand03() { }
    public void PauseMusicBand01() { }
    public void PauseMusicBand02() { }
    public void PauseMusicBand03() { }
    public void StopMusicBand01() { }
    public void StopMusicBand02() { }
    public void StopMusicBand03() { }
    public void StopFestplatzAtmo() { }
    public void SetMusicVolume(float volume) { }
    public void SetAmbientVolume(float volume) { }

    // ---- game rules
    public int MinKostenOhneZeltMitStellplatz(ZeltTyp zeltTyp) => default;
    public int MinKostenOhneZeltUndStellplatz() => default;
    public float PrimaerzielSpielerzelt() => default;
    public float BierMixQuality() => default;
    public bool NochBierDa() => default;
    public bool NochHendlDa() => default;
    public void GibBierAnBesucher() { }
    public void GibHendlAnBesucher() { }
    public void VerringereBierVorrat() { }
    public void VerringereHendlVorrat() { }
}
