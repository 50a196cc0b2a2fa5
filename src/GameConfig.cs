// PLACEHOLDER (temporary, from the inventory signatures): to be replaced by the real class.
#pragma warning disable CS0649, CS0169, CS0414
using System.IO;
using UnityEngine;

public class GameConfig
{
    public static int[] figurBand;        // static: src reads GameConfig.figurBand[...]
    public static int[] figurPromi;

    public int startkapital;
    public int aufbauphaseTage;
    public int aufbauphaseStundeMin;
    public int aufbauphaseStundeMax;
    public float aufbauphaseZeitFaktor;
    public int wiesenphaseTage;
    public int wiesenphaseStundeMin;
    public int wiesenphaseStundeMax;
    public float wiesenphaseZeitFaktor;

    public int[] zeltPreise;              // indexed by (int) ZeltTyp
    public int[,] zeltDesignAufpreise;    // [(int) ZeltTyp, (int) ZeltDesign]
    public int[] besucherMultiplikator;   // indexed by (int) ZeltTyp
    public int[] mieteToiletten;          // indexed by (int) ToiletteTyp
    public int maxToiletten;
    public int[] dirndlAufpreise;         // indexed by (int) DirndlTyp

    public int[] aufbauphaseEinkaufspreisBier;   // indexed by (int) BierSorte
    public int[] aufbauphaseEinkaufspreisHendl;  // indexed by (int) HendlSorte
    public int[] wiesenphaseEinkaufspreisBier;
    public int[] wiesenphaseEinkaufspreisHendl;
    public int[] aufbauphaseGehaltBedienung;     // indexed by (int) PersonalTyp
    public int[] aufbauphaseGehaltKueche;
    public int[] aufbauphaseGehaltReinigung;
    public int[] aufbauphaseGehaltSecurity;
    public int[] aufbauphaseGehaltTechniker;
    public int[] wiesenphaseGehaltBedienung;     // an array, while the four below are scalars
    public int wiesenphaseGehaltKueche;
    public int wiesenphaseGehaltReinigung;
    public int wiesenphaseGehaltSecurity;
    public int wiesenphaseGehaltTechniker;
    public int maxMitarbeiterBedienung;
    public int maxMitarbeiterKueche;
    public int maxMitarbeiterReinigung;
    public int maxMitarbeiterSecurity;
    public int maxMitarbeiterTechniker;
    public int rabattBier;                // percent
    public int rabattHendl;
    public int rabattBedienungen;

    public int bierStepSize;
    public int maxBierProTag;
    public int maxBierZukauf;
    public int hendlStepSize;
    public int maxHendlProTag;
    public int maxHendlZukauf;
    public int bierFuellstandMin;
    public int bierFuellstandMax;
    public int bierVerkaufspreisMin;
    public int bierVerkaufspreisMax;
    public int hendlVerkaufspreisMin;
    public int hendlVerkaufspreisMax;
    public int zeltTemperaturMin;
    public int zeltTemperaturMax;
    public int zeltLautstaerkeMin;
    public int zeltLautstaerkeMax;
    public int DefaultVerkaufspreisBier() => default;
    public int DefaultVerkaufspreisHendl() => default;
    public int DefaultZeltTemperatur() => default;
    public int DefaultZeltLautstaerke() => default;

    public int[] minAnzahlWCBesucheBisKaputt;        // indexed by (int) ToiletteTyp
    public int[] maxAnzahlWCBesucheBisKaputt;
    public int[] minAnzahlBierlBisZapfanlageKaputt;  // indexed by (int) ZeltDesign
    public int[] maxAnzahlBierlBisZapfanlageKaputt;
    public int[] minAnzahlHendlBisGrillKaputt;       // indexed by (int) ZeltDesign
    public int[] maxAnzahlHendlBisGrillKaputt;
    public int eventsSoundsystem;
    public int eventsStromausfall;

    public int eventboerseNumEvents;
    public int eventboerseSimulationSteps;
    public int eventboerseErhoehungMin;
    public int eventboerseGebotZeitMin;
    public int eventboerseGebotZeitMax;
    public int[] eventboerseMindestgebote;
    public int[] eventAttraktivitaet;
    public int musikboerseNumBands;
    public int[] musikboerseBandPreise;
    public int[] musikboerseBandQualitaet;

    public int konkurrenzUmsatzImbissMin;
    public int konkurrenzUmsatzImbissMax;
    public int konkurrenzUmsatzKleinMin;
    public int konkurrenzUmsatzKleinMax;
    public int konkurrenzUmsatzMittelMin;
    public int konkurrenzUmsatzMittelMax;
    public int konkurrenzUmsatzGrossMin;
    public int konkurrenzUmsatzGrossMax;
    public int konkurrenzUmsatzRiesigMin;
    public int konkurrenzUmsatzRieisgMax;  // sic: src spells the Max one "Rieisg"

    public string[] namenKonkurrenten;
    public string[] namenRidesBig;
    public string[] namenRidesMedium;
}
