/*
 * Moves and animates indoor characters whose state lives in parallel arrays indexed by chr, with
 * separate sets for besucher and personal characters. CharacterCreatePathIndoor holds each path in
 * a flat array with 512 slots per character, and it is walked from a start index down to slot 0.
 * personal_create_path builds a path and aims at its first leg; personal_move_to_destination,
 * called every frame, steps along a leg and moves on to the next one.
 * character_motion_control_personal runs once per frame over all staff slots: it ticks animation
 * timers, hands each slot to its type's controller, puts back any character that has left the
 * area, and copies the state to the GameObject.
 */
using UnityEngine;

public partial class CharacterSystem : MonoBehaviour {

    /// <summary>
    /// Aims a besucher character at its current waypoint and returns 1, or returns -1 once the path
    /// is used up. It sets the destination, the facing and a per-second velocity that the movement
    /// code adds each frame.
    /// </summary>
    private int besucher_indoor_create_way_to_next_waypoint(int chr)
    {
        // Slot 512 * chr is where this character's path starts, and besucher_path_index counts
        // down toward it.
        int waypoint = CharacterCreatePathIndoor.character_pathtrees[512 * chr + besucher_path_index[chr]];
        float ziel_xcoor = get_indoor_waypoint_xcoor(waypoint);
        float ziel_zcoor = get_indoor_waypoint_zcoor(waypoint);
        float xdiff = Mathf.Abs(ziel_xcoor - besucher_xpos[chr]);
        float zdiff = Mathf.Abs(ziel_zcoor - besucher_zpos[chr]);
        // Being within 1 unit on both axes counts as already at the waypoint, so the leg aims at
        // the following waypoint instead of one the character is standing on.
        if (xdiff <= 1f && zdiff <= 1f)
        {
            besucher_path_index[chr]--;
            // Stepping past slot 0 means the final waypoint has been reached.
            if (besucher_path_index[chr] == -1)
            {
                return -1;
            }

            waypoint = CharacterCreatePathIndoor.character_pathtrees[512 * chr + besucher_path_index[chr]];
            ziel_xcoor = get_indoor_waypoint_xcoor(waypoint);
            ziel_zcoor = get_indoor_waypoint_zcoor(waypoint);
        }
        float dirx = ziel_xcoor - besucher_xpos[chr];
        float dirz = ziel_zcoor - besucher_zpos[chr];
        // Turns the offset into a unit direction and scales it to 5 units per second. Example: a
        // target 3 along x and 4 along z gives distance 5, direction (0.6, 0.8), so xadd = 3 and
        // zadd = 4.
        float distance = Mathf.Sqrt(dirx * dirx + dirz * dirz);
        dirx = dirx / distance;
        dirz = dirz / distance;
        besucher_xdestpos[chr] = ziel_xcoor;
        besucher_zdestpos[chr] = ziel_zcoor;
        besucher_yrot[chr] = get_character_rotation(dirx, dirz);
        besucher_xadd[chr] = dirx * 5f;
        besucher_zadd[chr] = dirz * 5f;
        return 1;
    }

    /// <summary>
    /// Does the same as the besucher version but uses the personal arrays and personal_pathtrees,
    /// again returning -1 when no waypoint is left.
    /// </summary>
    private int personal_create_way_to_next_waypoint(int chr)
    {
        int waypoint = CharacterCreatePathIndoor.personal_pathtrees[512 * chr + personal_path_index[chr]];
        float ziel_xcoor = get_indoor_waypoint_xcoor(waypoint);
        float ziel_zcoor = get_indoor_waypoint_zcoor(waypoint);
        float xdiff = Mathf.Abs(ziel_xcoor - personal_xpos[chr]);
        float zdiff = Mathf.Abs(ziel_zcoor - personal_zpos[chr]);
        if (xdiff <= 1f && zdiff <= 1f)
        {
            personal_path_index[chr]--;
            if (personal_path_index[chr] == -1)
            {
                return -1;
            }

            waypoint = CharacterCreatePathIndoor.personal_pathtrees[512 * chr + personal_path_index[chr]];
            ziel_xcoor = get_indoor_waypoint_xcoor(waypoint);
            ziel_zcoor = get_indoor_waypoint_zcoor(waypoint);
        }
        float dirx = ziel_xcoor - personal_xpos[chr];
        float dirz = ziel_zcoor - personal_zpos[chr];
        float distance = Mathf.Sqrt(dirx * dirx + dirz * dirz);
        dirx = dirx / distance;
        dirz = dirz / distance;
        personal_xdestpos[chr] = ziel_xcoor;
        personal_zdestpos[chr] = ziel_zcoor;
        personal_yrot[chr] = get_character_rotation(dirx, dirz);
        personal_xadd[chr] = dirx * 5f;
        personal_zadd[chr] = dirz * 5f;
        return 1;
    }

    private void personal_create_path(int chr)
    {
        // The path type comes from the hiring quality for this staff role: Gut gives 2, Mittel
        // gives 1, and any other quality stays 0.
        int type = 0;

        if (personal_type[chr] == (int)PERSONAL_TYPE.BEDIENUNG)
        {
            if (game.vars.bedienungTyp == Game.PersonalTyp.Gut)
            {
                type = 2;
            }
            else if (game.vars.bedienungTyp == Game.PersonalTyp.Mittel)
            {
                type = 1;
            }
        }
        else if (personal_type[chr] == (int)PERSONAL_TYPE.THEKE)
        {
            if (game.vars.kuecheTyp == Game.PersonalTyp.Gut)
            {
                type = 2;
            }
            else if (game.vars.kuecheTyp == Game.PersonalTyp.Mittel)
            {
                type = 1;
            }
        }
        else if (personal_type[chr] == (int)PERSONAL_TYPE.TECHNIK)
        {
            if (game.vars.technikerTyp == Game.PersonalTyp.Gut)
            {
                type = 2;
            }
            else if (game.vars.technikerTyp == Game.PersonalTyp.Mittel)
            {
                type = 1;
            }
        }
        else if (personal_type[chr] == (int)PERSONAL_TYPE.PUTZFRAU)
        {
            if (game.vars.reinigungTyp == Game.PersonalTyp.Gut)
            {
                type = 2;
            }
            else if (game.vars.reinigungTyp == Game.PersonalTyp.Mittel)
            {
                type = 1;
            }
        }
        else if (personal_type[chr] == (int)PERSONAL_TYPE.SECURITY)
        {
            if (game.vars.securityTyp == Game.PersonalTyp.Gut)
            {
                type = 2;
            }
            else if (game.vars.securityTyp == Game.PersonalTyp.Mittel)
            {
                type = 1;
            }
        }
        else
        {
            // Any staff type not handled above, such as KUENSTLER, always uses path type 3
            // whatever its quality.
            type = 3;
        }
        // GetNewPath returns the index of the first waypoint to walk toward, or -1 when no path
        // could be built.
        personal_path_index[chr] = CharacterCreatePathIndoor.GetNewPath(chr, true, type, personal_xpos[chr], personal_zpos[chr], personal_zielort[chr]);
        if (personal_path_index[chr] == -1)
        {
            // When no path can be built, the slot is switched off so the motion loop skips it, and
            // its GameObject is destroyed.
            personal_status[chr] = false;
            Destroy(personal_object[chr]);
            Debug.LogError("Way could not be created - error in personal_create_path");
            return;
        }

        // A fresh path holds at least one waypoint. When the staff member already stands on its
        // only one, that stays the current waypoint and the spot becomes the destination, so the
        // next step counts as arrived instead of reading before the path.
        if (personal_create_way_to_next_waypoint(chr) == -1)
        {
            personal_path_index[chr] = 0;
            personal_xdestpos[chr] = personal_xpos[chr];
            personal_zdestpos[chr] = personal_zpos[chr];
        }
        return;
    }

    /// <summary>
    /// Moves a staff character one frame along its path and returns true only after the last
    /// waypoint is reached. It relies on personal_create_path having set the destination and
    /// velocity first.
    /// </summary>
    private bool personal_move_to_destination(int chr)
    {
        bool waypoint_erreicht = false;
        float xdist = Mathf.Abs(personal_xpos[chr] - personal_xdestpos[chr]);
        float zdist = Mathf.Abs(personal_zpos[chr] - personal_zdestpos[chr]);
        // Being within 0.25 units on both axes counts as arrival. This is tighter than the 1-unit
        // check used when picking the next waypoint.
        if (xdist <= 0.25f && zdist <= 0.25f)
        {
            waypoint_erreicht = true;
        }
        else
        {
            Vector2 objpos = new Vector2(personal_xpos[chr], personal_zpos[chr]);
            Vector2 destpos = new Vector2(personal_xdestpos[chr], personal_zdestpos[chr]);
            Vector2 dirpos = new Vector2(personal_xadd[chr], personal_zadd[chr]).normalized;
            // Catches overshoot when a large frame step jumps past the target. Example: moving +x
            // at 5 per second toward x = 2 from x = 0 with a 0.5 s frame puts x at 2.5, so pos −
            // dest points along the motion, the dot product is 1, and the character snaps back to
            // the target.
            if (Vector2.Dot(dirpos, (objpos - destpos).normalized) >= 0f)
            {
                personal_xpos[chr] = destpos.x;
                personal_zpos[chr] = destpos.y;
                waypoint_erreicht = true;
            }
        }

        // The next leg is set up only on arrival, and -1 means the path has ended.
        if (waypoint_erreicht && personal_create_way_to_next_waypoint(chr) == -1)
        {
            // Slot 0 of the path is the final waypoint, so it is saved as the character's current
            // location before reporting arrival.
            personal_zielort[chr] = CharacterCreatePathIndoor.personal_pathtrees[chr * 512];
            return true;
        }

        // After a new leg has just been set, this step already uses the new velocity, so the
        // character does not pause on the waypoint.
        personal_xpos[chr] = personal_xpos[chr] + personal_xadd[chr] * Time.deltaTime;
        personal_zpos[chr] = personal_zpos[chr] + personal_zadd[chr] * Time.deltaTime;
        return false;
    }

    /// <summary>
    /// Returns true once the staff member is within 1.3 units on both axes of the given besucher
    /// character. Otherwise it keeps following the current path, which this method does not aim at
    /// that character.
    /// </summary>
    private bool personal_move_to_destination_character(int chr, int ziel_person)
    {
        float xdist = Mathf.Abs(personal_xpos[chr] - besucher_xpos[ziel_person]);
        float zdist = Mathf.Abs(personal_zpos[chr] - besucher_zpos[ziel_person]);
        if (xdist <= 1.3f && zdist <= 1.3f)
        {
            return true;
        }
        return personal_move_to_destination(chr);
    }

    /// <summary>
    /// Records which animation is running and how long it lasts. The clip only plays when the
    /// character has a GameObject; without one the index and timer are still set.
    /// </summary>
    private void besucher_start_animation(int chr, int anim)
    {
        besucher_anim[chr] = anim;
        besucher_animtimer[chr] = besucher_anim_times[besucher_anim[chr]];
        if (besucher_object[chr] != null)
        {
            // Setting the clip time to 0 makes a clip that is already playing start over, because
            // Unity's Play does not rewind a running clip.
            besucher_animation[chr].animation[besucher_anim_name[besucher_anim[chr]]].time = 0f;
            besucher_animation[chr].Play(besucher_anim_name[besucher_anim[chr]]);
        }
    }

    /// <summary>
    /// Starts an animation for a staff character, choosing the name and duration tables by staff
    /// type. anim must be a valid index into that type's tables.
    /// </summary>
    private void personal_start_animation(int chr, int anim)
    {
        personal_anim[chr] = anim;
        switch (personal_type[chr])
        {
            case (int)PERSONAL_TYPE.BEDIENUNG:
                personal_animtimer[chr] = personal_bedienung_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_bedienung_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_bedienung_anim_name[personal_anim[chr]]);
                }
                return;
            case (int)PERSONAL_TYPE.THEKE:
                personal_animtimer[chr] = personal_theke_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_theke_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_theke_anim_name[personal_anim[chr]]);
                }
                return;
            case (int)PERSONAL_TYPE.KUENSTLER:
                personal_animtimer[chr] = personal_kuenstler_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_kuenstler_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_kuenstler_anim_name[personal_anim[chr]]);
                }
                return;
            case (int)PERSONAL_TYPE.PUTZFRAU:
                personal_animtimer[chr] = personal_putzfrau_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_putzfrau_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_putzfrau_anim_name[personal_anim[chr]]);
                }
                return;
            case (int)PERSONAL_TYPE.SECURITY:
                personal_animtimer[chr] = personal_security_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_security_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_security_anim_name[personal_anim[chr]]);
                }
                return;
            // TECHNIK has no case of its own and lands here with any other unlisted type, so all
            // of them use the techniker tables.
            default:
                personal_animtimer[chr] = personal_techniker_anim_times[personal_anim[chr]];
                if (personal_object[chr] != null)
                {
                    personal_animation[chr].animation[personal_techniker_anim_name[personal_anim[chr]]].time = 0f;
                    personal_animation[chr].Play(personal_techniker_anim_name[personal_anim[chr]]);
                }
                return;
        }
    }

    /// <summary>
    /// An anim value of -1 marks a staff character as having no animation running. Stop is only
    /// called when a GameObject exists.
    /// </summary>
    private void personal_stop_animation(int chr)
    {
        if (personal_object[chr] != null)
        {
            personal_animation[chr].Stop();
        }
        personal_anim[chr] = -1;
    }

    /// <summary>
    /// Works like personal_stop_animation, for a besucher character.
    /// </summary>
    private void besucher_stop_animation(int chr)
    {
        if (besucher_object[chr] != null)
        {
            besucher_animation[chr].Stop();
        }
        besucher_anim[chr] = -1;
    }

    /// <summary>
    /// Runs each frame for all MAX_GESAMTPERSONAL staff slots, and slots whose personal_status is
    /// false are skipped entirely.
    /// </summary>
    private void character_motion_control_personal()
    {
        for (int chr = 0; chr < MAX_GESAMTPERSONAL; chr++)
        {
            if (personal_status[chr])
            {
                personal_animtimer[chr] -= Time.deltaTime;
                // When the timer runs out, only the index is cleared and the clip is not stopped,
                // which lets the type controllers see that the animation has finished.
                if (personal_animtimer[chr] < 0f)
                {
                    personal_anim[chr] = -1;
                }
                // Any type not listed, KUENSTLER included, goes to the kuenstler controller.
                switch (personal_type[chr])
                {
                    case (int)PERSONAL_TYPE.THEKE:
                        motion_controller_personal_theke_main(chr);
                        break;
                    case (int)PERSONAL_TYPE.BEDIENUNG:
                        motion_controller_personal_bedienung_main(chr);
                        break;
                    case (int)PERSONAL_TYPE.SECURITY:
                        motion_controller_personal_security_main(chr);
                        break;
                    case (int)PERSONAL_TYPE.TECHNIK:
                        motion_controller_personal_techniker_main(chr);
                        break;
                    case (int)PERSONAL_TYPE.PUTZFRAU:
                        motion_controller_personal_putzfrau_main(chr);
                        break;
                    default:
                        motion_controller_personal_kuenstler_main(chr);
                        break;
                }
                // The area accepted is the half-open square from -50 up to 50 on x and z. A
                // character outside it is moved to a fixed point and its animation is stopped.
                if (personal_object[chr] != null && (personal_xpos[chr] >= 50f || personal_xpos[chr] < -50f || personal_zpos[chr] >= 50f || personal_zpos[chr] < -50f))
                {
                    personal_xpos[chr] = -31.6455f;
                    personal_zpos[chr] = -23.17383f;
                    personal_yrot[chr] = 0f;
                    personal_stop_animation(chr);
                    // After that move the mode is reset so the type's controller starts again from
                    // the listed mode. THEKE and the default types keep their mode.
                    switch (personal_type[chr])
                    {
                        case (int)PERSONAL_TYPE.BEDIENUNG:
                            personal_mode[chr] = (int)BEDIENUNG_MODE.KOMMT_VOM_KLO;
                            break;
                        case (int)PERSONAL_TYPE.SECURITY:
                            personal_mode[chr] = (int)SECURITY_MODE.KOMMT_VOM_KLO;
                            break;
                        case (int)PERSONAL_TYPE.TECHNIK:
                            personal_mode[chr] = (int)TECHNIKER_MODE.REPARIEREN_WC_REINLAUFEN;
                            break;
                        case (int)PERSONAL_TYPE.PUTZFRAU:
                            personal_mode[chr] = (int)PUTZFRAU_MODE.KOMMT_VOM_KLO;
                            break;
                    }
                }
                // The transform is written after the controller and the bounds check, so both show
                // up in the same frame. The x rotation is always set to 270, and the scale is
                // uniform.
                if (personal_object[chr] != null)
                {
                    personal_object[chr].transform.localPosition = new Vector3(personal_xpos[chr], personal_ypos[chr], personal_zpos[chr]);
                    personal_object[chr].transform.localEulerAngles = new Vector3(270f, personal_yrot[chr], 0f);
                    personal_object[chr].transform.localScale = new Vector3(personal_size[chr], personal_size[chr], personal_size[chr]);
                }
            }
        }
    }

}
