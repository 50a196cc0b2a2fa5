/*
 * Runs a two-screen picker: the Groesse screen chooses a Game.ZeltTyp from one rotating carousel
 * and the Design screen chooses a Game.ZeltDesign from a second one. OnInit must run before
 * OnActivate, because the carousel resets write into arrays that OnInit allocates. After that,
 * OnUpdate and OnDrawGUI run each frame until IsClosed returns true. The arrow buttons set a
 * target and an angle pair, and OnUpdate eases the carousel toward it in a Cycle state before
 * committing the choice and rebuilding the cached info-box strings. Cancelling writes typOld and
 * designOld back into game.vars. Buying writes the current choices and sets
 * Aufbauphase.zeltBestaetigt.
 */
using UnityEngine;

public class AufbauphaseMenuZelt : MonoBehaviour
{
    /// <summary>
    /// Selects which carousel, arrow handlers and info-box layout are active.
    /// </summary>
    private enum Screen
    {
        Groesse,
        Design
    }

    /// <summary>
    /// Tutorial lasts until the message box or Escape dismisses it. The Cycle states last while a
    /// carousel animates. Closed is left only by the next OnActivate.
    /// </summary>
    private enum State
    {
        Tutorial,
        SelectTyp,
        CycleTyp,
        SelectDesign,
        CycleDesign,
        Closed
    }

    /// <summary>
    /// Supplies the GUI skin, fonts, texts, price and multiplier tables, and the persistent vars
    /// that this menu reads and writes.
    /// </summary>
    public Game                     game;
    public Transform                carrouselTyp;
    /// <summary>
    /// Item count sets the angular step, and item i sits at i * step. The carousel angle for a
    /// choice is its integer value times that same step, so item order is tied to enum order.
    /// </summary>
    public Transform[]              carrouselTypItems;
    public float                    carrouselTypRadius;
    /// <summary>
    /// Acts as the inverse duration of one step, since progress = elapsed seconds * speed. For
    /// example, a speed of 2 finishes a step in 0.5 s.
    /// </summary>
    public float                    carrouselTypSpeed;
    /// <summary>
    /// Degrees per second that each visible item spins around its own vertical axis.
    /// </summary>
    public float                    carrouselTypItemSpeed;
    public Transform                carrouselDesign;
    public Transform[]              carrouselDesignItems;
    public float                    carrouselDesignRadius;
    public float                    carrouselDesignSpeed;
    public float                    carrouselDesignItemSpeed;
    /// <summary>
    /// Screen rectangles for the info box and buttons, passed straight to GUI.Box, GUI.Button and
    /// GUI.DrawTexture.
    /// </summary>
    public Rect                     rectInfoBox;
    public Rect                     rectButtonLeft;
    public Rect                     rectButtonRight;
    public Rect                     rectButtonBack;
    public Rect                     rectButtonBuy;
    public Rect                     rectButtonDesign;
    public Rect                     rectButtonGroesse;
    /// <summary>
    /// Drawn in the buy button's place when CheckBudget fails, so no clickable buy button exists
    /// then.
    /// </summary>
    public Texture                  textureBuyDisabled;
    private State                   state;
    private Screen                  screen;
    /// <summary>
    /// Curr is the committed choice that prices and texts use. Next is only the animation target
    /// until the cycle ends. Old is the value read at activation and restored on cancel.
    /// </summary>
    private Game.ZeltTyp            typCurr;
    private Game.ZeltTyp            typNext;
    private Game.ZeltTyp            typOld;
    private Game.ZeltDesign         designCurr;
    private Game.ZeltDesign         designNext;
    private Game.ZeltDesign         designOld;
    /// <summary>
    /// Degrees between neighbouring items (360 / item count), set by ResetCarrouselTyp and reused
    /// by the Select methods.
    /// </summary>
    private float                   typRotationStep;
    private float                   typRotationTime;
    /// <summary>
    /// Start and end angles of the current cycle. Both equal the current choice's angle after a
    /// reset, so the carousel rests still.
    /// </summary>
    private float                   typRotationAngle1;
    private float                   typRotationAngle2;
    /// <summary>
    /// Per-item spin angles, advanced in OnUpdate and wrapped with % 360 so they stay bounded.
    /// </summary>
    private float[]                 typRotationAngleItems;
    private float                   designRotationStep;
    private float                   designRotationTime;
    private float                   designRotationAngle1;
    private float                   designRotationAngle2;
    private float[]                 designRotationAngleItems;
    /// <summary>
    /// Cached display strings rebuilt only by the UpdateInfoBox methods. strName and
    /// strBeschreibung are shared by both screens, so each screen switch must call the matching
    /// update.
    /// </summary>
    private string                  strName;
    private string                  strKapazitaet;
    private string                  strZeltpreis;
    private string                  strAufpreis;
    private string                  strGesamtpreis;
    private string                  strBeschreibung;
    private GUIStyle                styleButtonLeft;
    private GUIStyle                styleButtonRight;
    private GUIStyle                styleButtonBack;
    private GUIStyle                styleButtonBuy;
    private GUIStyle                styleLabelHeader;
    private GUIStyle                styleLabelBold;
    /// <summary>
    /// Set on Escape or Back and cleared by OnActivate. Buying leaves it false.
    /// </summary>
    private bool                    userCanceled;
    
    public bool IsClosed() { return state == State.Closed; }
    public bool WasCanceled() { return userCanceled; }

    /// <summary>
    /// Sizes the spin-angle arrays to the item arrays, which must therefore be assigned beforehand.
    /// The header and bold styles are built as new GUIStyle copies, so changing alignment and font
    /// does not alter the skin's shared "label" style.
    /// </summary>
    public void OnInit()
    {
        typRotationAngleItems = new float[carrouselTypItems.Length];
        designRotationAngleItems = new float[carrouselDesignItems.Length];

        styleButtonLeft = game.guiSkin.FindStyle("button_left_large");
        styleButtonRight = game.guiSkin.FindStyle("button_right_large");
        styleButtonBack = game.guiSkin.FindStyle("button_back");
        styleButtonBuy = game.guiSkin.FindStyle("button_buy");

        styleLabelHeader = new GUIStyle(game.guiSkin.FindStyle("label"));
        styleLabelHeader.alignment = TextAnchor.MiddleCenter;
        styleLabelHeader.font = game.fontLargeNormal;

        styleLabelBold = new GUIStyle(game.guiSkin.FindStyle("label"));
        styleLabelBold.font = game.fontMediumBold;
    }

    /// <summary>
    /// Seeds Curr, Next and Old from game.vars, snaps both carousels to those choices without
    /// animation, and opens on the Groesse screen. The tutorial state is used only until
    /// game.vars.tutorialAufbauphaseZeltDone is set.
    /// </summary>
    public void OnActivate()
    {
        userCanceled = false;
        screen = Screen.Groesse;

        typCurr = game.vars.zeltTyp;
        typNext = game.vars.zeltTyp;
        typOld = game.vars.zeltTyp;

        designCurr = game.vars.zeltDesign;
        designNext = game.vars.zeltDesign;
        designOld = game.vars.zeltDesign;

        // Must follow the assignments above, because the reset angles are computed from typCurr
        // and designCurr.
        ResetCarrouselTyp();
        ResetCarrouselDesign();

        UpdateInfoBoxGroesse();

        // Only the carousel of the active screen is kept active; the button handlers swap the two
        // when the screen changes.
        carrouselDesign.gameObject.SetActiveRecursively(false);
        carrouselTyp.gameObject.SetActiveRecursively(true);

        if (game.vars.tutorialAufbauphaseZeltDone)
        {
            state = State.SelectTyp;
        }
        else
        {
            state = State.Tutorial;
        }
    }

    public void OnUpdate()
    {
        // The first switch advances the state machine; the second spins the items of whichever
        // carousel is on screen.
        switch (state)
        {
            case State.Tutorial:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Skipping with Escape stores the flag in game.vars, so later activations
                    // start directly in SelectTyp.
                    game.vars.tutorialAufbauphaseZeltDone = true;
                    state = State.SelectTyp;
                }
                break;
            case State.SelectTyp:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Cancel restores both saved values, so any choice made during this activation
                    // is discarded in game.vars.
                    game.vars.zeltTyp = typOld;
                    game.vars.zeltDesign = designOld;
                    Game.SetGUIEnabled(true);
                    state = State.Closed;
                    userCanceled = true;
                }
                break;
            case State.CycleTyp:
                // Clamp01 caps progress at exactly 1. For example, with speed 2 at 0.3 s the
                // progress is 0.6. The first frame uses time 0, so motion starts exactly at
                // angle1.
                float percent1 = Mathf.Clamp01(typRotationTime * carrouselTypSpeed);
                // LerpAngle takes the shorter way round. With five items (step 72), wrapping from
                // value 4 (288°) to 0 turns +72° instead of −288°.
                float angle1 = Mathf.LerpAngle(typRotationAngle1, typRotationAngle2, percent1);
                carrouselTyp.rotation = Quaternion.AngleAxis(angle1, Vector3.up);
                // The exact comparison is reliable because Clamp01 returns exactly 1 once time *
                // speed reaches 1. Only then does typCurr change and the info box refresh.
                if (percent1 == 1.0f)
                {
                    state = State.SelectTyp;
                    typCurr = typNext;
                    UpdateInfoBoxGroesse();
                }
                else
                {
                    typRotationTime += Time.deltaTime;
                }

                // Escape also cancels mid-animation. The half-finished rotation is left as is,
                // because OnActivate resets it next time.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    game.vars.zeltTyp = typOld;
                    game.vars.zeltDesign = designOld;
                    Game.SetGUIEnabled(true);
                    state = State.Closed;
                    userCanceled = true;
                }
                break;
            case State.SelectDesign:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    game.vars.zeltTyp = typOld;
                    game.vars.zeltDesign = designOld;
                    Game.SetGUIEnabled(true);
                    state = State.Closed;
                    userCanceled = true;
                }
                break;
            case State.CycleDesign:
                // Mirrors the type cycle using the design step, speed and time.
                float percent2 = Mathf.Clamp01(designRotationTime * carrouselDesignSpeed);
                float angle2 = Mathf.LerpAngle(designRotationAngle1, designRotationAngle2, percent2);
                carrouselDesign.rotation = Quaternion.AngleAxis(angle2, Vector3.up);
                if (percent2 == 1.0f)
                {
                    state = State.SelectDesign;
                    designCurr = designNext;
                    UpdateInfoBoxDesign();
                }
                else
                {
                    designRotationTime += Time.deltaTime;
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    game.vars.zeltTyp = typOld;
                    game.vars.zeltDesign = designOld;
                    Game.SetGUIEnabled(true);
                    state = State.Closed;
                    userCanceled = true;
                }
                break;
        }

        switch (screen)
        {
            case Screen.Groesse:
                for (int i = 0; i < carrouselTypItems.Length; i++)
                {
                    // Runs in every state, including Tutorial and Closed, as long as OnUpdate is
                    // called. Only the array of the visible screen advances.
                    typRotationAngleItems[i] += (carrouselTypItemSpeed * Time.deltaTime);
                    typRotationAngleItems[i] %= 360.0f;
                }

                for (int i = 0; i < carrouselTypItems.Length; i++)
                {
                    carrouselTypItems[i].rotation = Quaternion.AngleAxis(typRotationAngleItems[i], Vector3.up);
                }
                break;
            case Screen.Design:
                for (int i = 0; i < carrouselDesignItems.Length; i++)
                {
                    designRotationAngleItems[i] += (carrouselDesignItemSpeed * Time.deltaTime);
                    designRotationAngleItems[i] %= 360.0f;
                }

                for (int i = 0; i < carrouselDesignItems.Length; i++)
                {
                    carrouselDesignItems[i].rotation = Quaternion.AngleAxis(designRotationAngleItems[i], Vector3.up);
                }
                break;
        }
    }

    public void OnDrawGUI()
    {
        // Buttons are drawn after Game.SetGUIEnabled(false) while the tutorial or a cycle is
        // active, and after SetGUIEnabled(true) otherwise.
        if (state == State.Tutorial)
        {
            Game.SetGUIEnabled(false);
        }
        else
        {
            if (state == State.CycleTyp || state == State.CycleDesign)
            {
                Game.SetGUIEnabled(false);
            }
            else
            {
                Game.SetGUIEnabled(true);
            }
        }

        switch (screen)
        {
            case Screen.Groesse:
                // SelectPrevGroesse sets typNext and the angles and zeroes the timer before the
                // state switches, so OnUpdate starts the cycle from a clean start.
                if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft))
                {
                    game.PlaySfx(game.sfxButton);
                    SelectPrevGroesse();
                    state = State.CycleTyp;
                }

                if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight))
                {
                    game.PlaySfx(game.sfxButton);
                    SelectNextGroesse();
                    state = State.CycleTyp;
                }

                // Switching to Design zeroes the design items' spin, swaps the carousels, and
                // overwrites the shared name and description with the design texts.
                if (GUI.Button(rectButtonDesign, string.Empty, styleButtonRight))
                {
                    game.PlaySfx(game.sfxPage);
                    for (int i = 0; i < carrouselDesignItems.Length; i++)
                    {
                        designRotationAngleItems[i] = 0.0f;
                    }

                    carrouselTyp.gameObject.SetActiveRecursively(false);
                    carrouselDesign.gameObject.SetActiveRecursively(true);
                    screen = Screen.Design;
                    state = State.SelectDesign;
                    UpdateInfoBoxDesign();
                }

                // Same cancel path as Escape, with a button sound added.
                if (GUI.Button(rectButtonBack, string.Empty, styleButtonBack))
                {
                    game.PlaySfx(game.sfxButton);
                    game.vars.zeltTyp = typOld;
                    game.vars.zeltDesign = designOld;
                    Game.SetGUIEnabled(true);
                    state = State.Closed;
                    userCanceled = true;
                }

                GUI.Box(rectInfoBox, string.Empty);
                // Inside BeginGroup the label rectangles are relative to rectInfoBox's top-left
                // corner, so the layout moves with the box.
                GUI.BeginGroup(rectInfoBox);
                GUI.Label(new Rect(20.0f, 10.0f, rectInfoBox.width - 40.0f, 60.0f), strName, styleLabelHeader);
                // The price row shows 0 when typCurr equals game.vars.zeltTypLast, as computed in
                // UpdateInfoBoxGroesse.
                GUI.Label(new Rect(20.0f, 70.0f, 150.0f, 40.0f), game.GetText("ID_PREIS"));
                GUI.Label(new Rect(170.0f, 70.0f, rectInfoBox.width - 190.0f, 40.0f), strZeltpreis, styleLabelBold);
                GUI.Label(new Rect(20.0f, 110.0f, 150.0f, 40.0f), game.GetText("ID_KAPAZITAET"));
                GUI.Label(new Rect(170.0f, 110.0f, rectInfoBox.width - 190.0f, 40.0f), strKapazitaet, styleLabelBold);
                GUI.Label(new Rect(20.0f, 160.0f, rectInfoBox.width - 40.0f, 90.0f), strBeschreibung);
                GUI.EndGroup();
                break;
            case Screen.Design:
                if (GUI.Button(rectButtonLeft, string.Empty, styleButtonLeft))
                {
                    game.PlaySfx(game.sfxButton);
                    SelectPrevDesign();
                    state = State.CycleDesign;
                }

                if (GUI.Button(rectButtonRight, string.Empty, styleButtonRight))
                {
                    game.PlaySfx(game.sfxButton);
                    SelectNextDesign();
                    state = State.CycleDesign;
                }

                // Switching back to Groesse mirrors the design switch and refreshes the Groesse
                // texts and price strings.
                if (GUI.Button(rectButtonGroesse, string.Empty, styleButtonLeft))
                {
                    game.PlaySfx(game.sfxPage);
                    for (int i = 0; i < carrouselTypItems.Length; i++)
                    {
                        typRotationAngleItems[i] = 0.0f;
                    }

                    carrouselDesign.gameObject.SetActiveRecursively(false);
                    carrouselTyp.gameObject.SetActiveRecursively(true);
                    screen = Screen.Groesse;
                    state = State.SelectTyp;
                    UpdateInfoBoxGroesse();
                }

                // Re-evaluated on every GUI pass, so affordability follows the current choice and
                // game.vars.vermoegen.
                if (CheckBudget())
                {
                    if (GUI.Button(rectButtonBuy, string.Empty, styleButtonBuy))
                    {
                        game.PlaySfx(game.sfxBuy);
                        // Buying commits typCurr and designCurr rather than the Next values, which
                        // differ only during a cycle.
                        game.vars.zeltTyp = typCurr;
                        game.vars.zeltDesign = designCurr;
                        Aufbauphase.zeltBestaetigt = true;
                        Game.SetGUIEnabled(true);
                        state = State.Closed;
                    }
                }
                else
                {
                    GUI.DrawTexture(rectButtonBuy, textureBuyDisabled);
                }

                GUI.Box(rectInfoBox, string.Empty);
                GUI.BeginGroup(rectInfoBox);
                GUI.Label(new Rect(20.0f, 10.0f, rectInfoBox.width - 40.0f, 60.0f), strName, styleLabelHeader);
                GUI.Label(new Rect(20.0f, 70.0f, 190.0f, 40.0f), game.GetText("ID_AUFPREIS"));
                GUI.Label(new Rect(210.0f, 70.0f, rectInfoBox.width - 230.0f, 40.0f), strAufpreis, styleLabelBold);
                GUI.Label(new Rect(20.0f, 110.0f, 190.0f, 40.0f), game.GetText("ID_GESAMTPREIS"));
                GUI.Label(new Rect(210.0f, 110.0f, rectInfoBox.width - 230.0f, 40.0f), strGesamtpreis, styleLabelBold);
                GUI.Label(new Rect(20.0f, 160.0f, rectInfoBox.width - 40.0f, 90.0f), strBeschreibung);
                GUI.EndGroup();
                break;
        }

        // Drawn after the menu so the tutorial box sits on top. SetGUIEnabled(true) comes first so
        // the box is drawn with the enabled setting.
        if (state == State.Tutorial)
        {
            Game.SetGUIEnabled(true);
            if (game.DrawMessageBoxTutorial("ID_MSG_TUTORIAL_AUFBAUPHASE_ZELT"))
            {
                game.vars.tutorialAufbauphaseZeltDone = true;
                state = State.SelectTyp;
            }
        }
    }

    /// <summary>
    /// Steps backwards through the five types and wraps from Imbiss to Riesig. typCurr stays
    /// unchanged until the cycle ends. The angles use typRotationStep, which ResetCarrouselTyp must
    /// already have set.
    /// </summary>
    private void SelectPrevGroesse()
    {
        switch (typCurr)
        {
            case Game.ZeltTyp.Imbiss:
                typNext = Game.ZeltTyp.Riesig;
                break;
            case Game.ZeltTyp.Klein:
                typNext = Game.ZeltTyp.Imbiss;
                break;
            case Game.ZeltTyp.Mittel:
                typNext = Game.ZeltTyp.Klein;
                break;
            case Game.ZeltTyp.Gross:
                typNext = Game.ZeltTyp.Mittel;
                break;
            case Game.ZeltTyp.Riesig:
                typNext = Game.ZeltTyp.Gross;
                break;
        }

        typRotationTime = 0.0f;
        typRotationAngle1 = (int)typCurr * typRotationStep;
        typRotationAngle2 = (int)typNext * typRotationStep;
    }

    /// <summary>
    /// Forward counterpart of SelectPrevGroesse; it wraps from Riesig back to Imbiss.
    /// </summary>
    private void SelectNextGroesse()
    {
        switch (typCurr)
        {
            case Game.ZeltTyp.Imbiss:
                typNext = Game.ZeltTyp.Klein;
                break;
            case Game.ZeltTyp.Klein:
                typNext = Game.ZeltTyp.Mittel;
                break;
            case Game.ZeltTyp.Mittel:
                typNext = Game.ZeltTyp.Gross;
                break;
            case Game.ZeltTyp.Gross:
                typNext = Game.ZeltTyp.Riesig;
                break;
            case Game.ZeltTyp.Riesig:
                typNext = Game.ZeltTyp.Imbiss;
                break;
        }

        typRotationTime = 0.0f;
        typRotationAngle1 = (int)typCurr * typRotationStep;
        typRotationAngle2 = (int)typNext * typRotationStep;
    }

    /// <summary>
    /// Steps backwards through the three designs, wrapping from Standard to Schickimicki. It sets
    /// the design animation fields the same way the type version does.
    /// </summary>
    private void SelectPrevDesign()
    {
        switch (designCurr)
        {
            case Game.ZeltDesign.Standard:
                designNext = Game.ZeltDesign.Schickimicki;
                break;
            case Game.ZeltDesign.Buergerlich:
                designNext = Game.ZeltDesign.Standard;
                break;
            case Game.ZeltDesign.Schickimicki:
                designNext = Game.ZeltDesign.Buergerlich;
                break;
        }

        designRotationTime = 0.0f;
        designRotationAngle1 = (int)designCurr * designRotationStep;
        designRotationAngle2 = (int)designNext * designRotationStep;
    }

    /// <summary>
    /// Forward counterpart; it wraps from Schickimicki back to Standard.
    /// </summary>
    private void SelectNextDesign()
    {
        switch (designCurr)
        {
            case Game.ZeltDesign.Standard:
                designNext = Game.ZeltDesign.Buergerlich;
                break;
            case Game.ZeltDesign.Buergerlich:
                designNext = Game.ZeltDesign.Schickimicki;
                break;
            case Game.ZeltDesign.Schickimicki:
                designNext = Game.ZeltDesign.Standard;
                break;
        }

        designRotationTime = 0.0f;
        designRotationAngle1 = (int)designCurr * designRotationStep;
        designRotationAngle2 = (int)designNext * designRotationStep;
    }

    /// <summary>
    /// Picks the texts for typCurr and formats price and capacity. The price is 0 when the type
    /// equals game.vars.zeltTypLast; otherwise it is zeltPreise indexed by the type's integer
    /// value.
    /// </summary>
    private void UpdateInfoBoxGroesse()
    {
        switch (typCurr)
        {
            case Game.ZeltTyp.Imbiss:
                strName = game.GetText("ID_ZELT_01");
                strBeschreibung = game.GetText("ID_ZELT_01_DESC");
                break;
            case Game.ZeltTyp.Klein:
                strName = game.GetText("ID_ZELT_02");
                strBeschreibung = game.GetText("ID_ZELT_02_DESC");
                break;
            case Game.ZeltTyp.Mittel:
                strName = game.GetText("ID_ZELT_03");
                strBeschreibung = game.GetText("ID_ZELT_03_DESC");
                break;
            case Game.ZeltTyp.Gross:
                strName = game.GetText("ID_ZELT_04");
                strBeschreibung = game.GetText("ID_ZELT_04_DESC");
                break;
            case Game.ZeltTyp.Riesig:
                strName = game.GetText("ID_ZELT_05");
                strBeschreibung = game.GetText("ID_ZELT_05_DESC");
                break;
        }

        int kapazitaet = CalcZeltKapazitaet(typCurr);
        int zeltPreis;
        if (typCurr == game.vars.zeltTypLast)
        {
            zeltPreis = 0;
        }
        else
        {
            zeltPreis = game.config.zeltPreise[(int)typCurr];
        }

        strZeltpreis = StringUtil.FormatCurrency(zeltPreis) + " " + game.GetText("ID_EURO");
        // Capacity comes from CalcZeltKapazitaet. For example, value 2 with a multiplier of 3
        // gives 48 * 3 = 144.
        strKapazitaet = StringUtil.FormatAmount(kapazitaet) + " " + game.GetText("ID_GAESTE");
    }

    /// <summary>
    /// Loads the design texts and prices the combination.
    /// </summary>
    private void UpdateInfoBoxDesign()
    {
        switch (designCurr)
        {   
            case Game.ZeltDesign.Standard:
                strName = game.GetText("ID_DESIGN_01");
                strBeschreibung = game.GetText("ID_DESIGN_01_DESC");
                break;
            case Game.ZeltDesign.Buergerlich:
                strName = game.GetText("ID_DESIGN_02");
                strBeschreibung = game.GetText("ID_DESIGN_02_DESC");
                break;
            case Game.ZeltDesign.Schickimicki:
                strName = game.GetText("ID_DESIGN_03");
                strBeschreibung = game.GetText("ID_DESIGN_03_DESC");
                break;
        }

        int zeltPreis;
        if (typCurr == game.vars.zeltTypLast)
        {
            zeltPreis = 0;
        }
        else
        {
            zeltPreis = game.config.zeltPreise[(int)typCurr];
        }
        
        int designAufpreis;
        // The surcharge is waived only when both type and design equal the last ones. With the
        // same type but a new design, the total is 0 plus the table surcharge for that type and
        // design pair.
        if (typCurr == game.vars.zeltTypLast && designCurr == game.vars.zeltDesignLast)
        {
            designAufpreis = 0;
        }
        else
        {
            designAufpreis = game.config.zeltDesignAufpreise[(int)typCurr, (int)designCurr];
        }

        int gesamtpreis = zeltPreis + designAufpreis;
        strAufpreis = StringUtil.FormatCurrency(designAufpreis) + " " + game.GetText("ID_EURO");
        strGesamtpreis = StringUtil.FormatCurrency(gesamtpreis) + " " + game.GetText("ID_EURO");
    }

    /// <summary>
    /// Places the items evenly on a circle of carrouselTypRadius in the local xz-plane. For
    /// example, with 4 items and radius 2, item 1 at 90° lands at x = -2, z = 0. It then snaps the
    /// carousel to the current type and clears all item spin.
    /// </summary>
    private void ResetCarrouselTyp()
    {
        typRotationTime = 0.0f;
        typRotationStep = 360.0f / carrouselTypItems.Length;
        typRotationAngle1 = (int)typCurr * typRotationStep;
        typRotationAngle2 = (int)typCurr * typRotationStep;
        
        carrouselTyp.rotation = Quaternion.AngleAxis(typRotationAngle1, Vector3.up);
        for (int i = 0; i < carrouselTypItems.Length; i++)
        {
            float angle = i * typRotationStep * Mathf.Deg2Rad;
            // Only the vector is reused; x, y and z are all overwritten before the value is
            // assigned as localPosition.
            Vector3 pos = carrouselTypItems[i].position;
            pos.x = -(Mathf.Sin(angle) * carrouselTypRadius);
            pos.z = Mathf.Cos(angle) * carrouselTypRadius;
            pos.y = 0.0f;
            carrouselTypItems[i].localPosition = pos;
        }

        for (int i = 0; i < carrouselTypItems.Length; i++)
        {
            typRotationAngleItems[i] = 0.0f;
        }

        for (int i = 0; i < carrouselTypItems.Length; i++)
        {
            carrouselTypItems[i].localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Design counterpart of ResetCarrouselTyp, using the design items, radius and current design.
    /// </summary>
    private void ResetCarrouselDesign()
    {
        designRotationTime = 0.0f;
        designRotationStep = 360.0f / carrouselDesignItems.Length;
        designRotationAngle1 = (int)designCurr * designRotationStep;
        designRotationAngle2 = (int)designCurr * designRotationStep;

        carrouselDesign.rotation = Quaternion.AngleAxis(designRotationAngle1, Vector3.up);
        for (int i = 0; i < carrouselDesignItems.Length; i++)
        {
            float angle = i * designRotationStep * Mathf.Deg2Rad;
            Vector3 pos = carrouselDesignItems[i].position;
            pos.x = -(Mathf.Sin(angle) * carrouselDesignRadius);
            pos.z = Mathf.Cos(angle) * carrouselDesignRadius;
            pos.y = 0.0f;
            carrouselDesignItems[i].localPosition = pos;
        }

        for (int i = 0; i < carrouselDesignItems.Length; i++)
        {
            designRotationAngleItems[i] = 0.0f;
        }

        for (int i = 0; i < carrouselDesignItems.Length; i++)
        {
            carrouselDesignItems[i].localRotation = Quaternion.identity;
        }
    }

    private int CalcZeltKapazitaet(Game.ZeltTyp zeltTyp)
    {
        // Base capacity grows by 16 per type value and is capped at four steps: values 0 to 4 give
        // 16, 32, 48, 64 and 64. The base is then scaled by besucherMultiplikator for that type.
        int basis = (Mathf.Min((int)zeltTyp + 1, 4)) * 16;
        return basis * game.config.besucherMultiplikator[(int)zeltTyp];
    }

    /// <summary>
    /// Uses the same waiver rules as UpdateInfoBoxDesign and adds
    /// game.MinKostenOhneZeltMitStellplatz(typCurr). The purchase passes when the total is at most
    /// game.vars.vermoegen, so an exact match is affordable.
    /// </summary>
    public bool CheckBudget()
    {
        int zeltPreis;
        if (typCurr == game.vars.zeltTypLast)
        {
            zeltPreis = 0;
        }
        else
        {
            zeltPreis = game.config.zeltPreise[(int)typCurr];
        }
        
        int designAufpreis;
        if (typCurr == game.vars.zeltTypLast && designCurr == game.vars.zeltDesignLast)
        {
            designAufpreis = 0;
        }
        else
        {
            designAufpreis = game.config.zeltDesignAufpreise[(int)typCurr, (int)designCurr];
        }

        int minKosten = game.MinKostenOhneZeltMitStellplatz(typCurr);
        int gesamtKosten = zeltPreis + designAufpreis + minKosten;
        return gesamtKosten <= game.vars.vermoegen;
    }
}
