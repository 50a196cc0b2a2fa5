/*
 * Builds and animates the fairground scene: one object per tent plot and ride plot, made from
 * prefabs chosen by owner, type and design, plus a floating name or price label and a drop shadow
 * for each plot. OnInit must run first, because it allocates the arrays, clones the label
 * materials and initializes the navigation component. Each frame, OnUpdate runs the pop-up scale
 * animation and copies the game's plot transforms onto the spawned objects. It then places and
 * shows the labels by camera distance and, while plot selection is on, tints plots and raycasts
 * the mouse to find the hovered one. SetZelt and SetRide rebuild one plot after its state in
 * game.vars changes.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class Festplatz : MonoBehaviour
{
    /// <summary>
    /// Label range in XZ distance from the main camera, used for owned tents and spawned rides
    /// outside plot selection.
    /// </summary>
    public float textDistanceThreshold = 500;
    /// <summary>
    /// Wider label range, used only for tent plots of a matching type while plot selection is
    /// active.
    /// </summary>
    public float textDistanceThreshold2 = 1000;
    /// <summary>
    /// Added to the label's viewport position to place its shadow copy, so it is in viewport units
    /// (0..1) and not world units.
    /// </summary>
    public Vector3 textShadowOffset = Vector3.zero;

    public Game game;

    /// <summary>
    /// The main camera renders the world, projects plot positions to the screen and casts the mouse
    /// ray. The GUI camera converts those screen points into viewport coordinates for the labels.
    /// </summary>
    public Camera mainCamera;
    public Camera guiCamera;
    /// <summary>
    /// Template material that OnInit clones into one coloured material per label group. Each group
    /// shares its clone, so changing one clone's colour recolours every label in that group.
    /// </summary>
    public Material textMaterial;
    public GameObject textPrefab;
    public Color textColorRide;
    public Color textColorStellplatzPreis1;
    public Color textColorStellplatzPreis2;
    public Color textColorZeltSpieler;
    public Color textColorZeltKonkurrent;
    public Color textColorDefault;
    public Color textColorShadow;

    /// <summary>
    /// Placeholder prefabs for free tent plots. A free plot of type Riesig uses the Gross
    /// placeholder.
    /// </summary>
    public GameObject prefabStellplatzZeltImbiss;
    public GameObject prefabStellplatzZeltKlein;
    public GameObject prefabStellplatzZeltMittel;
    public GameObject prefabStellplatzZeltGross;

    /// <summary>
    /// Placeholders for ride plots whose ride has not spawned yet.
    /// </summary>
    public GameObject prefabStellplatzRideBig;
    public GameObject prefabStellplatzRideMedium;

    /// <summary>
    /// Design arrays, indexed by the plot's zeltDesign; the index must be within the array for the
    /// plot's type and owner.
    /// </summary>
    public GameObject[] prefabsZelteSpielerImbiss;
    public GameObject[] prefabsZelteSpielerKlein;
    public GameObject[] prefabsZelteSpielerMittel;
    public GameObject[] prefabsZelteSpielerGross;
    public GameObject[] prefabsZelteSpielerRiesig;

    public GameObject[] prefabsZelteKonkurrentImbiss;
    public GameObject[] prefabsZelteKonkurrentKlein;
    public GameObject[] prefabsZelteKonkurrentMittel;
    public GameObject[] prefabsZelteKonkurrentGross;
    public GameObject[] prefabsZelteKonkurrentRiesig;

    /// <summary>
    /// Indexed by the plot's ridePrefabIndex, which also indexes the ride name lists in
    /// game.config.
    /// </summary>
    public GameObject[] prefabsRidesBig;
    public GameObject[] prefabsRidesMedium;

    private FestplatzNavigation navigation;

    /// <summary>
    /// Spawned scene objects, indexed like game.vars.stellplaetzeZelte and stellplaetzeRides.
    /// SetZelt and SetRide destroy and replace entries.
    /// </summary>
    private GameObject[] zelte;
    private GameObject[] rides;

    /// <summary>
    /// Each plot has a label and a shadow label with the same text; only the label changes material
    /// per owner.
    /// </summary>
    private GameObject[] zelteTexts;
    private GameObject[] zelteTextsShadow;

    private GameObject[] ridesTexts;
    private GameObject[] ridesTextsShadow;

    /// <summary>
    /// A slot stays null until a spawned object provides a light; the update loops skip null slots.
    /// </summary>
    private RideLights[] ridesLights;
    private ZeltLights[] zelteLights;

    private Material fontMaterialRide;
    private Material fontMaterialZeltKonkurrent;
    private Material fontMaterialZeltSpieler;
    private Material fontMaterialDefault;
    private Material fontMaterialShadow;
    private Material fontMaterialStellplatzPreis1;
    private Material fontMaterialStellplatzPreis2;

    private GameObject skydome;
    private GameObject baueme;
    private GameObject laternen;
    private GameObject backplaneFence;

    private Game.ViewMode viewMode;

    /// <summary>
    /// True between BeginStellplatzAuswahl and EndStellplatzAuswahl. It switches OnUpdate and the
    /// tent labels into selection behaviour.
    /// </summary>
    private bool stellplatzAuswahl;
    private int stellplatzLayerMask;
    /// <summary>
    /// Index of the free, type-matching plot under the mouse in the current frame, or -1.
    /// </summary>
    private int stellplatzHitIndex;

    /// <summary>
    /// Valid only for the frame just updated, because OnUpdate resets it to -1 before each raycast.
    /// </summary>
    public int GetStellplatzHitIndex()
    {
        return stellplatzHitIndex;
    }

    public void ResetCamera()
    {
        navigation.ResetCamera();
    }

    public void SetInputEnabled(bool enabled)
    {
        navigation.inputEnabled = enabled;
    }

    /// <summary>
    /// Recreates every tent and ride object and its label text from the current game.vars state.
    /// OnInit must have run.
    /// </summary>
    public void Rebuild()
    {
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            SetZelt(i);
        }

        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            SetRide(i);
        }
    }

    /// <summary>
    /// Visible puts every plot object under this transform into Gray, and invisible hides them;
    /// plot objects with other modes are overwritten too.
    /// </summary>
    public void SetStellplaetzeVisible(bool visible)
    {
        ZeltStellplatzObject[] stellplaetze = GetComponentsInChildren<ZeltStellplatzObject>();
        if (visible)
        {
            for (int i = 0; i < stellplaetze.Length; ++i)
            {
                stellplaetze[i].SetMode(ZeltStellplatzObject.Mode.Gray);
            }
        }
        else
        {
            for (int i = 0; i < stellplaetze.Length; ++i)
            {
                stellplaetze[i].SetMode(ZeltStellplatzObject.Mode.Invisible);
            }
        }
    }

    /// <summary>
    /// Returns every plot, including a Selected one, to Gray. Clearing the flag stops OnUpdate from
    /// retinting them next frame.
    /// </summary>
    public void EndStellplatzAuswahl()
    {
        foreach (ZeltStellplatzObject zeltStellplatz in GetComponentsInChildren<ZeltStellplatzObject>())
        {
            zeltStellplatz.SetMode(ZeltStellplatzObject.Mode.Gray);
        }

        stellplatzAuswahl = false;
    }

    /// <summary>
    /// Only sets the flag; the Normal, Gray and Selected tints are applied in the following
    /// OnUpdate calls.
    /// </summary>
    public void BeginStellplatzAuswahl()
    {
        stellplatzAuswahl = true;
    }

    public void OnInit()
    {
        // Turns the layer index into a one-bit raycast mask; for example, layer 8 gives 1 << 8 =
        // 256.
        stellplatzLayerMask = (1 << LayerMask.NameToLayer("Stellplaetze"));

        zelte = new GameObject[Game.ZELTE_PLUS_ZUSATZZELTE];
        rides = new GameObject[Game.RIDES_COUNT];

        ridesLights = new RideLights[Game.RIDES_COUNT];
        zelteLights = new ZeltLights[Game.ZELTE_PLUS_ZUSATZZELTE];

        // These scenery children are looked up by name and are switched on by SetViewMode.
        skydome = transform.Find("skydome").gameObject;
        baueme = transform.Find("baeume").gameObject;
        laternen = transform.Find("laternen").gameObject;
        backplaneFence = transform.Find("backplane_fence").gameObject;

        // Each label group gets its own material instance, so setting one colour does not change
        // the shared template.
        fontMaterialRide = new Material(textMaterial);
        fontMaterialRide.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialRide.color = textColorRide;

        fontMaterialStellplatzPreis1 = new Material(textMaterial);
        fontMaterialStellplatzPreis1.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialStellplatzPreis1.color = textColorStellplatzPreis1;

        fontMaterialStellplatzPreis2 = new Material(textMaterial);
        fontMaterialStellplatzPreis2.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialStellplatzPreis2.color = textColorStellplatzPreis2;

        fontMaterialZeltSpieler = new Material(textMaterial);
        fontMaterialZeltSpieler.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialZeltSpieler.color = textColorZeltSpieler;

        fontMaterialZeltKonkurrent = new Material(textMaterial);
        fontMaterialZeltKonkurrent.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialZeltKonkurrent.color = textColorZeltKonkurrent;

        fontMaterialShadow = new Material(textMaterial);
        fontMaterialShadow.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialShadow.color = textColorShadow;

        fontMaterialDefault = new Material(textMaterial);
        fontMaterialDefault.CopyPropertiesFromMaterial(textMaterial);
        fontMaterialDefault.color = textColorDefault;

        // Labels are scaled to 1 after being parented to this transform.
        Vector3 textScale = Vector3.one;

        // Labels start hidden; UpdateTextsZelte and UpdateTextsRides enable them each frame. A
        // two-digit 1-based suffix names them, so i = 0 gives "text_zelt_01".
        zelteTexts = new GameObject[Game.ZELTE_PLUS_ZUSATZZELTE];
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            zelteTexts[i] = (GameObject)GameObject.Instantiate(textPrefab);
            zelteTexts[i].name = "text_zelt_" + (i + 1).ToString("00");
            zelteTexts[i].transform.parent = this.transform;
            zelteTexts[i].transform.localScale = textScale;
            // Placeholder material; SetZelt swaps in the owner or price colour.
            zelteTexts[i].guiText.material = fontMaterialDefault;
            zelteTexts[i].guiText.enabled = false;
        }

        zelteTextsShadow = new GameObject[Game.ZELTE_PLUS_ZUSATZZELTE];
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            zelteTextsShadow[i] = (GameObject)GameObject.Instantiate(textPrefab);
            zelteTextsShadow[i].name = "text_zelt_" + (i + 1).ToString("00");
            zelteTextsShadow[i].transform.parent = this.transform;
            zelteTextsShadow[i].transform.localScale = textScale;
            zelteTextsShadow[i].guiText.material = fontMaterialShadow;
            zelteTextsShadow[i].guiText.enabled = false;
        }

        ridesTexts = new GameObject[Game.RIDES_COUNT];
        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            ridesTexts[i] = (GameObject)GameObject.Instantiate(textPrefab);
            ridesTexts[i].name = "text_ride_" + (i + 1).ToString("00");
            ridesTexts[i].transform.parent = this.transform;
            ridesTexts[i].transform.localScale = textScale;
            ridesTexts[i].guiText.material = fontMaterialRide;
            ridesTexts[i].guiText.enabled = false;
        }

        ridesTextsShadow = new GameObject[Game.RIDES_COUNT];
        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            ridesTextsShadow[i] = (GameObject)GameObject.Instantiate(textPrefab);
            ridesTextsShadow[i].name = "text_ride_shadow" + (i + 1).ToString("00");
            ridesTextsShadow[i].transform.parent = this.transform;
            ridesTextsShadow[i].transform.localScale = textScale;
            ridesTextsShadow[i].guiText.material = fontMaterialShadow;
            ridesTextsShadow[i].guiText.enabled = false;
        }

        // Navigation lives on the same GameObject and is initialized after the labels, as the last
        // step.
        navigation = GetComponent<FestplatzNavigation>();
        navigation.OnInit();

        stellplatzAuswahl = false;
    }

    /// <summary>
    /// Clears any selection state left from an earlier activation before navigation activates.
    /// </summary>
    public void OnActivate()
    {
        stellplatzAuswahl = false;
        stellplatzHitIndex = -1;
        
        navigation.OnActivate();
    }

    /// <summary>
    /// Objects are animated and synced before their labels are placed, so labels follow this
    /// frame's transforms; navigation updates last.
    /// </summary>
    public void OnUpdate()
    {
        UpdateZelte();
        UpdateRides();
        UpdateTextsZelte();
        UpdateTextsRides();

        // Reset every frame so that a plot hovered earlier is not reported once the mouse leaves
        // it or selection ends.
        stellplatzHitIndex = -1;

        if (stellplatzAuswahl)
        {
            // Budget check for the tint: wealth minus the minimum other costs, the tent cost and a
            // 200000 reserve. With wealth 1000000, minimum costs 300000 and tent 250000, the
            // budget is 1000000 - 750000 = 250000, so a plot priced 200000 turns Normal and one
            // priced 300000 turns Gray.
            int minZusatzkredit = 200000;
            int vermoegenStellplatzAuswahl = game.vars.vermoegen - (game.MinKostenOhneZeltUndStellplatz() + game.aufbauphase.KostenZelt() + minZusatzkredit);

            for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
            {
                // Owned plots keep whatever mode they already have.
                if (game.vars.stellplaetzeZelte[i].besitzer != -1)
                    continue;

                bool sameZeltType = (game.vars.stellplaetzeZelte[i].zeltTyp == game.vars.zeltTyp);
                // A Gross plot also accepts the player's Riesig tent; no other type mismatch is
                // allowed.
                bool gross = (game.vars.stellplaetzeZelte[i].zeltTyp == Game.ZeltTyp.Gross && game.vars.zeltTyp == Game.ZeltTyp.Riesig);
                bool enough = (vermoegenStellplatzAuswahl >= game.vars.stellplaetzeZelte[i].preis);

                if ((sameZeltType || gross) && enough)
                {
                    zelte[i].GetComponent<ZeltStellplatzObject>().SetMode(ZeltStellplatzObject.Mode.Normal);
                }
                else
                {
                    zelte[i].GetComponent<ZeltStellplatzObject>().SetMode(ZeltStellplatzObject.Mode.Gray);
                }
            }

            // The ray only hits colliders on the Stellplaetze layer. The collider is a child of
            // the plot object, so the component is read from the hit's parent.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
            Ray ray = mainCamera.ScreenPointToRay(mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, stellplatzLayerMask))
            {
                ZeltStellplatzObject zeltStellplatz = hit.transform.parent.GetComponent<ZeltStellplatzObject>();
                if (zeltStellplatz != null)
                {
                    int index = zeltStellplatz.stellplatzIndex;

                    // Only ownership and type are tested here, not price, so a plot tinted Gray
                    // for cost can still become Selected and be reported.
                    if (game.vars.stellplaetzeZelte[index].besitzer == -1)
                    {
                        bool sameZeltTyp = (game.vars.stellplaetzeZelte[index].zeltTyp == game.vars.zeltTyp);
                        bool gross = (game.vars.stellplaetzeZelte[index].zeltTyp == Game.ZeltTyp.Gross && game.vars.zeltTyp == Game.ZeltTyp.Riesig);

                        if (sameZeltTyp || gross)
                        {
                            // Overrides the tint set earlier in this frame. The loop above resets
                            // it next frame, so the highlight follows the mouse.
                            zeltStellplatz.SetMode(ZeltStellplatzObject.Mode.Selected);
                            stellplatzHitIndex = index;
                        }
                    }
                }
            }
        }

        navigation.OnUpdate();
    }

    public void OnDrawGUI()
    {
        navigation.RenderGUI();
    }

    /// <summary>
    /// Both phases switch on the same scenery; any other view mode leaves it as it is, and the
    /// camera limits are set for every mode.
    /// </summary>
    public void SetViewMode(Game.ViewMode viewMode)
    {
        switch (viewMode)
        {
            case Game.ViewMode.Aufbauphase:
                skydome.SetActiveRecursively(true);
                baueme.SetActiveRecursively(true);
                laternen.SetActiveRecursively(true);
                backplaneFence.SetActiveRecursively(true);
                break;
            case Game.ViewMode.Wiesenphase:
                skydome.SetActiveRecursively(true);
                baueme.SetActiveRecursively(true);
                laternen.SetActiveRecursively(true);
                backplaneFence.SetActiveRecursively(true);
                break;
        }

        navigation.SetCameraLimits(viewMode);
    }

    /// <summary>
    /// A spawned ride gets its design prefab and a waiting one gets the placeholder; both carry the
    /// configured name. For other ride types the prefab stays null, and no object, text or light is
    /// set.
    /// </summary>
    public void SetRide(int index)
    {
        // Destroy takes effect at the end of the frame, and the array entry is replaced below.
        if (rides[index] != null)
        {
            GameObject.Destroy(rides[index]);
        }

        Game.RideStellplatz rideStellplatz = game.vars.stellplaetzeRides[index];
        Vector3 position = rideStellplatz.transform.position;
        Quaternion rotation = rideStellplatz.transform.rotation;

        string rideName = String.Empty;
        GameObject prefab = null;

        if (rideStellplatz.rideSpawned == false)
        {
            switch (rideStellplatz.rideTyp)
            {
                case Game.RideTyp.Big:
                    rideName = game.config.namenRidesBig[rideStellplatz.ridePrefabIndex];
                    prefab = prefabStellplatzRideBig;
                    break;
                case Game.RideTyp.Medium:
                    rideName = game.config.namenRidesMedium[rideStellplatz.ridePrefabIndex];
                    prefab = prefabStellplatzRideMedium;
                    break;
            }
        }
        else
        {
            switch (rideStellplatz.rideTyp)
            {
                case Game.RideTyp.Big:
                    rideName = game.config.namenRidesBig[rideStellplatz.ridePrefabIndex];
                    prefab = prefabsRidesBig[rideStellplatz.ridePrefabIndex];
                    break;
                case Game.RideTyp.Medium:
                    rideName = game.config.namenRidesMedium[rideStellplatz.ridePrefabIndex];
                    prefab = prefabsRidesMedium[rideStellplatz.ridePrefabIndex];
                    break;
            }
        }

        if (prefab != null)
        {
            // Spawned at the plot's world pose and then parented. UpdateRides overwrites the local
            // transform from the plot each frame.
            rides[index] = (GameObject)(GameObject.Instantiate(prefab, position, rotation));
            rides[index].name = "ride_" + (index + 1).ToString("00");
            rides[index].transform.parent = this.transform;

            GUIText guiText = ridesTexts[index].guiText;
            string name = rideName;
            ridesTextsShadow[index].guiText.text = name;
            guiText.text = name;

            // Only prefabs with a child named RideLight get a light controller, which is attached
            // to that light's GameObject.
            Transform rideLightTransform = rides[index].transform.Find("RideLight");
            if (rideLightTransform != null)
            {
                Light lightSource = rideLightTransform.GetComponent<Light>();

                ridesLights[index] = lightSource.gameObject.AddComponent<RideLights>();
                ridesLights[index].DoInit(game);
            }
        }
    }

    public void SetZelt(int index)
    {
        if (zelte[index] != null)
        {
            GameObject.Destroy(zelte[index]);
        }

        Game.ZeltStellplatz zeltStellplatz = game.vars.stellplaetzeZelte[index];
        Vector3 position = zeltStellplatz.transform.position;
        Quaternion rotation = zeltStellplatz.transform.rotation;
        // Quarter turn about Y; UpdateZelte applies the same turn each frame, so the tent keeps
        // this facing.
        rotation *= Quaternion.AngleAxis(90, Vector3.up);

        string name;
        Material textMaterial; 

        // Owner -1 is a free plot, 0 the player, and any positive value the competitor at owner - 1,
        // whose own name is an index into the config list.
        if (zeltStellplatz.besitzer == 0)
        {
            name = game.vars.spielerName;
            textMaterial = fontMaterialZeltSpieler;
        }
        else if (zeltStellplatz.besitzer > 0)
        {
            name = game.config.namenKonkurrenten[game.vars.konkurrenten[zeltStellplatz.besitzer - 1].name];
            textMaterial = fontMaterialZeltKonkurrent;
        }
        else
        {
            // Raises only the spawn position of the placeholder; UpdateZelte replaces it with the
            // plot's local position each frame.
            position += new Vector3(0, 0.5f, 0);
            // A free plot shows its price and the localized currency word instead of a name.
            name = StringUtil.FormatCurrency(game.vars.stellplaetzeZelte[index].preis) + " " + game.GetText("ID_EURO");

            // Compared with raw wealth, not the reduced budget used in OnUpdate. A plot priced
            // 150000 with wealth 100000 gets the second colour.
            if (game.vars.stellplaetzeZelte[index].preis <= game.vars.vermoegen)
            {
                textMaterial = fontMaterialStellplatzPreis1;
            }
            else
            {
                textMaterial = fontMaterialStellplatzPreis2;
            }
        }

        GameObject prefab = null;

        // Prefab chosen by plot type, then owner: -1 gives the placeholder, 0 the player's design
        // and anything else the competitor's design, both indexed by zeltDesign.
        switch (zeltStellplatz.zeltTyp)
        {
            case Game.ZeltTyp.Imbiss:
                switch (zeltStellplatz.besitzer)
                {
                    case -1: prefab = prefabStellplatzZeltImbiss; break;
                    case 0: prefab = prefabsZelteSpielerImbiss[zeltStellplatz.zeltDesign]; break;
                    default: prefab = prefabsZelteKonkurrentImbiss[zeltStellplatz.zeltDesign]; break;
                }
                break;
            case Game.ZeltTyp.Klein:
                switch (zeltStellplatz.besitzer)
                {
                    case -1: prefab = prefabStellplatzZeltKlein; break;
                    case 0: prefab = prefabsZelteSpielerKlein[zeltStellplatz.zeltDesign]; break;
                    default: prefab = prefabsZelteKonkurrentKlein[zeltStellplatz.zeltDesign]; break;
                }
                break;
            case Game.ZeltTyp.Mittel:
                switch (zeltStellplatz.besitzer)
                {
                    case -1: prefab = prefabStellplatzZeltMittel; break;
                    case 0: prefab = prefabsZelteSpielerMittel[zeltStellplatz.zeltDesign]; break;
                    default: prefab = prefabsZelteKonkurrentMittel[zeltStellplatz.zeltDesign]; break;
                }
                break;
            case Game.ZeltTyp.Gross:
                switch (zeltStellplatz.besitzer)
                {
                    case -1: prefab = prefabStellplatzZeltGross; break;
                    case 0: prefab = prefabsZelteSpielerGross[zeltStellplatz.zeltDesign]; break;
                    default: prefab = prefabsZelteKonkurrentGross[zeltStellplatz.zeltDesign]; break;
                }
                break;
            case Game.ZeltTyp.Riesig:
                switch (zeltStellplatz.besitzer)
                {
                    case -1: prefab = prefabStellplatzZeltGross; break;
                    case 0: prefab = prefabsZelteSpielerRiesig[zeltStellplatz.zeltDesign]; break;
                    default: prefab = prefabsZelteKonkurrentRiesig[zeltStellplatz.zeltDesign]; break;
                }
                break;
        }

        zelte[index] = (GameObject)(GameObject.Instantiate(prefab, position, rotation));
        zelte[index].name = "zelt_" + (index + 1).ToString("00");
        zelte[index].transform.parent = this.transform;

        // When the prefab has this component, it starts Gray and records its plot index, so a
        // raycast hit in OnUpdate maps back to the plot.
        ZeltStellplatzObject zeltStellplatzObject = zelte[index].GetComponent<ZeltStellplatzObject>();
        if (zeltStellplatzObject != null)
        {
            zeltStellplatzObject.SetMode(ZeltStellplatzObject.Mode.Gray);
            zeltStellplatzObject.stellplatzIndex = index;
        }

        zelteTexts[index].guiText.text = name;
        zelteTexts[index].guiText.material = textMaterial;

        // The shadow keeps the shadow material and only copies the text.
        zelteTextsShadow[index].guiText.text = name;

        if (zelte[index] != null)
        {
            // Each call adds a new disabled spot light under the new tent; the destroyed tent
            // takes its old light with it. The ZeltLights controller gets the tent type.
            GameObject go = new GameObject("Light");
            go.transform.parent = zelte[index].transform;
            go.transform.localRotation = Quaternion.identity;
            Light lightSource = go.AddComponent<Light>();
            lightSource.type = LightType.Spot;
            lightSource.enabled = false;

            zelteLights[index] = lightSource.gameObject.AddComponent<ZeltLights>();
            zelteLights[index].DoInit(game, zeltStellplatz.zeltTyp);
        }
    }

    /// <summary>
    /// Runs the pop-up animation on the game's plot transforms, then mirrors them onto the tent
    /// objects and updates the lights.
    /// </summary>
    private void UpdateZelte()
    {
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            Game.ZeltStellplatz zeltStellplatz = game.vars.stellplaetzeZelte[i];

            // Only owned plots animate. The timer advances by frame time and is capped at 1, so
            // the pop-up lasts about one second of game time.
            if (zeltStellplatz.besitzer != -1 && zeltStellplatz.zeltPopUpTime < 1.0f)
            {
                zeltStellplatz.zeltPopUpTime = Mathf.Min(1.0f, zeltStellplatz.zeltPopUpTime + Time.deltaTime);

                float value;

                // At exactly 1 the scale is fixed to 1 rather than taken from the bounce curve, so
                // it ends at an exact size.
                if (zeltStellplatz.zeltPopUpTime == 1.0f)
                {
                    value = 1.0f;
                }
                else
                {
                    value = Mathf.Clamp01(1.0f - 0.5f * MathUtil.Bounce(zeltStellplatz.zeltPopUpTime));
                }

                // Gross and Riesig tents end at scale 1.0; every other type is scaled up by 1.3,
                // ending at 1.3.
                if (zeltStellplatz.zeltTyp == Game.ZeltTyp.Gross || zeltStellplatz.zeltTyp == Game.ZeltTyp.Riesig)
                {
                }
                else
                {
                    value *= 1.3f;
                }

                // Written to the plot's transform, which the lines below copy onto the tent, so
                // the plot drives the visible size.
                zeltStellplatz.transform.localScale = new Vector3(value, value, value);
            }

            // Copied every frame, not only while animating, so the plot transform stays the one
            // source of position, rotation and scale; the tent keeps SetZelt's quarter turn.
            zelte[i].transform.localPosition = zeltStellplatz.transform.localPosition;
            zelte[i].transform.localRotation = zeltStellplatz.transform.localRotation * Quaternion.AngleAxis(90, Vector3.up);
            zelte[i].transform.localScale = zeltStellplatz.transform.localScale;
        }

        // Lights update after all tent transforms are set for this frame.
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            ZeltLights zeltLights = this.zelteLights[i];
            if (zeltLights != null)
            {
                zeltLights.DoUpdate();
            }
        }
    }

    /// <summary>
    /// Same pop-up as the tents, but only for spawned rides. Every ride ends at scale 1.3, and
    /// there is no quarter turn.
    /// </summary>
    private void UpdateRides()
    {
        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            Game.RideStellplatz rideStellplatz = game.vars.stellplaetzeRides[i];

            if (rideStellplatz.rideSpawned && rideStellplatz.ridePopUpTime < 1.0f)
            {
                rideStellplatz.ridePopUpTime = Mathf.Min(1.0f, rideStellplatz.ridePopUpTime + Time.deltaTime);

                float value;

                if (rideStellplatz.ridePopUpTime == 1.0f)
                {
                    value = 1.0f;
                }
                else
                {
                    value = Mathf.Clamp01(1.0f - 0.5f * MathUtil.Bounce(rideStellplatz.ridePopUpTime));
                }

                value *= 1.3f;

                rideStellplatz.transform.localScale = new Vector3(value, value, value);
            }

            // Copied every frame, so the ride follows its plot after the animation too.
            rides[i].transform.localPosition = rideStellplatz.transform.localPosition;
            rides[i].transform.localRotation = rideStellplatz.transform.localRotation;
            rides[i].transform.localScale = rideStellplatz.transform.localScale;
        }

        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            RideLights rideLights = ridesLights[i];
            if (rideLights != null)
            {
                rideLights.DoUpdate();
            }
        }
    }

    /// <summary>
    /// While selecting, plots of a matching type show their labels within the wider range whoever
    /// owns them, and others are hidden. Otherwise free plots are hidden, and owned ones show
    /// within the normal range. Distance ignores height.
    /// </summary>
    private void UpdateTextsZelte()
    {
        for (int i = 0; i < Game.ZELTE_PLUS_ZUSATZZELTE; ++i)
        {
            Game.ZeltStellplatz zeltStellplatz = game.vars.stellplaetzeZelte[i];

            float distance = MathUtil.CalcXZDistance(mainCamera.transform.position, zeltStellplatz.transform.position);

            if (stellplatzAuswahl)
            {
                bool sameZeltType = (zeltStellplatz.zeltTyp == game.vars.zeltTyp);
                bool gross = (zeltStellplatz.zeltTyp == Game.ZeltTyp.Gross && game.vars.zeltTyp == Game.ZeltTyp.Riesig);

                if (sameZeltType || gross)
                {
                    bool enabled = (distance < textDistanceThreshold2);
                    zelteTextsShadow[i].guiText.enabled = enabled;
                    zelteTexts[i].guiText.enabled = enabled;
                }
                else
                {
                    bool enabled = false;
                    zelteTextsShadow[i].guiText.enabled = enabled;
                    zelteTexts[i].guiText.enabled = enabled;
                }
            }
            else
            {
                if (zeltStellplatz.besitzer == -1)
                {
                    bool enabled = false;
                    zelteTextsShadow[i].guiText.enabled = enabled;
                    zelteTexts[i].guiText.enabled = enabled;
                }
                else
                {
                    bool enabled = (distance < textDistanceThreshold);
                    zelteTextsShadow[i].guiText.enabled = enabled;
                    zelteTexts[i].guiText.enabled = enabled;
                }
            }

            Vector3 position = zeltStellplatz.transform.position;
            // World to screen through the main camera, then screen to viewport through the GUI
            // camera, because the labels are positioned in viewport space. The position updates
            // even while a label is hidden.
            Vector3 viewport = guiCamera.ScreenToViewportPoint(mainCamera.WorldToScreenPoint(position));

            zelteTexts[i].transform.localPosition = viewport;
            zelteTextsShadow[i].transform.localPosition = viewport + textShadowOffset;
        }
    }

    /// <summary>
    /// A ride label shows only for a spawned ride within the normal range; labels of unspawned
    /// rides keep their last position.
    /// </summary>
    private void UpdateTextsRides()
    {
        for (int i = 0; i < Game.RIDES_COUNT; ++i)
        {
            Game.RideStellplatz rideStellplatz = game.vars.stellplaetzeRides[i];

            float distance = MathUtil.CalcXZDistance(mainCamera.transform.position, rideStellplatz.transform.position);

            GUIText guiText = ridesTexts[i].guiText;

            bool enabled = rideStellplatz.rideSpawned && distance < textDistanceThreshold;
            ridesTextsShadow[i].guiText.enabled = enabled;
            guiText.enabled = enabled;

            if (rideStellplatz.rideSpawned)
            {
                Vector3 position = rideStellplatz.transform.position;
                Vector3 viewport = guiCamera.ScreenToViewportPoint(mainCamera.WorldToScreenPoint(position));
                ridesTexts[i].transform.localPosition = viewport;
                ridesTextsShadow[i].transform.localPosition = viewport + textShadowOffset;
            }
        }
    }
}
