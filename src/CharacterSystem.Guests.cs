/*
 * Runs one frame of the state machine for every active guest: each guest's mode picks a branch
 * that moves the guest, changes thirst, hunger, nausea and mood, and may switch the mode for the
 * next frame. Outdoors, a guest walks waypoint paths and, at the end of a path, the tile there
 * decides between entering the player's tent, a rival tent, a ride or just watching. Inside the
 * player's tent, a guest looks for a seat, walks to it, orders, eats or drinks, and may go to the
 * WC, vomit, wreck things or leave. Guest state is held in parallel arrays indexed by guest
 * number, and the seat, puddle, WC and vandal counters are shared by all guests. An animation
 * index of -1 marks a finished animation, and most waiting modes move on only when they see it.
 */
using UnityEngine;

public partial class CharacterSystem : MonoBehaviour
{
  /// <summary>
  /// Called once per frame; every timer here scales with Time.deltaTime, so durations are in
  /// seconds. A guest whose indoor path can't be built is deactivated and the method returns at
  /// once, so guests after it in the array are not updated that frame.
  /// </summary>
  void character_motion_control_besucher() {
    for (int a = 0; a < number_besucher; a++) {
      // Guests with a false status are skipped. The array slot stays allocated, so number_besucher
      // counts slots, not living guests.
      if (besucher_status[a]) {
        // The animation timer counts down, and once it goes below zero the animation index is set
        // to -1. Later branches read -1 as "the current animation has finished" and use it as a
        // step signal.
        besucher_animtimer[a] -= Time.deltaTime;
        if (besucher_animtimer[a] < 0.0f) {
          besucher_anim[a] = -1;
        }
        // Only the seat search branch uses this flag.
        bool sitz_gefunden;
        // Walking outdoors makes guests thirstier and hungrier and slowly lowers nausea, which is
        // floored at zero.
        if (besucher_mode[a] == (int)BESUCHER_MODE.LAUFEN_OUTDOOR) {
          besucher_durst[a] += Time.deltaTime*LAUFEN_STEIGERT_DURST;
          besucher_hunger[a] += Time.deltaTime*LAUFEN_STEIGERT_HUNGER;
          besucher_uebelkeit[a] -= Time.deltaTime*LAUFEN_SENKT_UEBELKEIT;
          if (besucher_uebelkeit[a] < 0.0f) besucher_uebelkeit[a] = 0.0f;
          // A waypoint counts as reached when the guest is within 1 unit on both axes. The x and z
          // axes are checked separately, so the tolerance is a square, not a circle.
          float xdist = Mathf.Abs(besucher_xpos[a]-besucher_xdestpos[a]);
          float zdist = Mathf.Abs(besucher_zpos[a]-besucher_zdestpos[a]);
          if (xdist <= 1.0f && zdist <= 1.0f) {
            // A return of -1 means the outdoor path is used up. The tile type is then read from
            // the first entry of this guest's 512-entry slice of the shared path tree array.
            if (besucher_outdoor_create_way_to_next_waypoint(a) == -1) {
              // The branches below sort tile types into ranges. Types below 48 are rides, with
              // three types per ride. Types 48 up to 143 are tents, with three types per tent. The
              // player's tent is at 48+spielerzelt*3 to +2, so spielerzelt 2 gives 54, 55 and 56.
              int tileType = CharacterCreatePathOutdoor.character_pathtrees[a*512];
              // This reroute is tried only when the indoor view is not active. It applies to a
              // guest whose target was the player's tent but whose path ended on some other tile,
              // and it can still send that guest into the player's tent.
              if (!outdoor_view_active &&
                  tileType != 48+spielerzelt*3 && tileType != 48+spielerzelt*3+1 && tileType != 48+spielerzelt*3+2 &&
                  ((besucher_zielort[a] == 48+spielerzelt*3) | (besucher_zielort[a] == 48+spielerzelt*3+1) | (besucher_zielort[a] == 48+spielerzelt*3+2)))
              {
                // The chance works as a threshold: a roll of 0 to 99 must be greater than it. The
                // default of 95 reroutes 4 in 100 guests, Klein (90) 9 in 100, Mittel (80) 19,
                // Gross (60) 39 and Riesig (40) 59.
                int chance = 95;
                if (game.vars.zeltTyp == Game.ZeltTyp.Klein) chance = 90;
                else if (game.vars.zeltTyp == Game.ZeltTyp.Mittel) chance = 80;
                else if (game.vars.zeltTyp == Game.ZeltTyp.Gross) chance = 60;
                else if (game.vars.zeltTyp == Game.ZeltTyp.Riesig) chance = 40;
                if (Random.Range(0, 100) > chance) {
                  tileType = 48+spielerzelt*3; // chance to reroute human to the tent
                }
              }
              // Entering the player's tent. The outdoor object and icon are removed, and map type
              // 1 is set for indoor guests. The outdoor position is saved so the guest reappears
              // there on leaving.
              if (tileType == 48+spielerzelt*3 | tileType == 48+spielerzelt*3+1 | tileType == 48+spielerzelt*3+2) {
                besucher_anim[a] = -1;
                if (besucher_object[a] != null) {
                  Destroy (besucher_object[a]);
                  besucher_object[a] = null;
                }
                if (besucher_icon_id[a] != -1)
                  icon_destroy (besucher_icon_id[a]);
                besucher_icon_id[a] = -1;
                besucher_map_type[a] = 1;
                besucher_exit_xpos[a] = besucher_xpos[a];
                besucher_exit_zpos[a] = besucher_zpos[a];
                // The guest starts at one of two entry waypoints chosen at random, with even odds:
                // waypoint 3 (table entries 6 and 7) or waypoint 4 (entries 8 and 9). Each table
                // holds x,z pairs, and the table is chosen by spielerzelttyp, with any value above
                // 2 using the Gross table.
                if (Random.Range(0, 100) >= 50) {
                  switch (spielerzelttyp) {
                  case 0:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltImbissWaypointTable[3*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltImbissWaypointTable[3*2+1];
                    break;
                  case 1:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltKleinWaypointTable[3*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltKleinWaypointTable[3*2+1];
                    break;
                  case 2:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltMittelWaypointTable[3*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltMittelWaypointTable[3*2+1];
                    break;
                  default:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltGrossWaypointTable[3*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltGrossWaypointTable[3*2+1];
                    break;
                  }
                } else {
                  switch (spielerzelttyp) {
                  case 0:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltImbissWaypointTable[4*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltImbissWaypointTable[4*2+1];
                    break;
                  case 1:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltKleinWaypointTable[4*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltKleinWaypointTable[4*2+1];
                    break;
                  case 2:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltMittelWaypointTable[4*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltMittelWaypointTable[4*2+1];
                    break;
                  default:
                    besucher_xpos[a] = CharacterCreatePathIndoor.ZeltGrossWaypointTable[4*2];
                    besucher_zpos[a] = CharacterCreatePathIndoor.ZeltGrossWaypointTable[4*2+1];
                    break;
                  }
                }
                // Order state is reset so nothing from an earlier visit carries over. Both the
                // tent occupancy count and the daily visitor count go up by one.
                besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZPLATZ_SUCHEN;
                besucher_im_spielerzelt ++;
                besucher_counter1[a] = 0.0f;
                besucher_bestellt[a] = 0;
                besucher_bekommt[a] = 0;
                // An indoor object is only built when the indoor view is showing. In the outdoor
                // view, the guest exists only as array state.
                if (!outdoor_view_active)
                  create_besucher_indoor (a);
                besucher_am_tag ++;
              } else if (48 <= tileType && tileType < 48+96) {
                besucher_mode[a] = (int)BESUCHER_MODE.IM_KONKURENZZELT;
                besucher_anim[a] = -1;
                if (besucher_object[a] != null) {
                  Destroy (besucher_object[a]);
                  besucher_object[a] = null;
                }
                besucher_map_type[a] = 3;
                besucher_stimmung[a] += STIMMUNG_HEBEN_KONKURENZZELT_BETRETEN;
              } else if (tileType < 48) {
                besucher_mode[a] = (int)BESUCHER_MODE.RIDE_FAHREN;
                besucher_counter1[a] = 0.0f;
                besucher_on_ride[a] = tileType/3;
                besucher_anim[a] = -1;
                if (besucher_object[a] != null) {
                  Destroy (besucher_object[a]);
                  besucher_object[a] = null;
                }
                besucher_map_type[a] = 2;
                besucher_stimmung[a] += STIMMUNG_HEBEN_RIDE_FAHREN;
              } else {
                besucher_mode[a] = (int)BESUCHER_MODE.RIDE_ANSCHAUEN;
                besucher_start_animation(a, 1);
                besucher_stimmung[a] += STIMMUNG_HEBEN_RIDE_ANSCHAUEN;
              }
            }
          } else {
            // Moves the guest toward the next waypoint at a per-second velocity held in the xadd
            // and zadd arrays. The walk animation restarts whenever the previous one has finished.
            besucher_xpos[a] += besucher_xadd[a]*Time.deltaTime;
            besucher_zpos[a] += besucher_zadd[a]*Time.deltaTime;
            if (besucher_anim[a] == -1)
              besucher_start_animation (a, 0);
          }
          // counter1 counts seconds since the guest last started walking. Once it reaches 10, the
          // nausea check runs on every frame until the guest vomits, because only the vomit branch
          // and other mode changes reset the counter.
          besucher_counter1[a] += Time.deltaTime*1;
          if (besucher_counter1[a] >= 10.0f) {
            if (besucher_uebelkeit[a] >= 80.0f) {
              int rnd = Random.Range(0, 100);
              // At 150 or more nausea the guest always vomits. From 80 up to 150, a roll of 80 to
              // 99 triggers it, which is a 20% chance per frame.
              if ((besucher_uebelkeit[a] >= 150.0f) | (rnd >= 80)) {
                besucher_start_animation (a, 6);
                besucher_mode[a] = (int)BESUCHER_MODE.OUTDOOR_KOTZEN;
              }
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.IM_KONKURENZZELT) {
          // In a rival tent, thirst drops by 9 per second while nausea rises by 2 per second. A
          // guest with thirst 45 leaves after 5 seconds.
          besucher_durst[a] -= Time.deltaTime*9.0f;
          besucher_uebelkeit[a] += Time.deltaTime*2.0f;
          if (besucher_durst[a] < 0.0f) {
            besucher_durst[a] = 0.0f;
            besucher_map_type[a] = 0;
            if (outdoor_view_active)
              create_besucher_outdoor(a);
            // When leaving, the guest is rebuilt outdoors only if that view is active, gets a new
            // main target and walks again with 30 more hunger.
            create_primaerziel(a);
            besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
            besucher_counter1[a] = 0.0f;
            besucher_hunger[a] += 30.0f;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.RIDE_FAHREN) {
          // A ride lasts 5 seconds. The ride index picks the ride type through rides[], and that
          // type indexes the nausea and thirst factor tables. Index 0 uses the separate Big_Ride
          // tables.
          besucher_counter1[a] += Time.deltaTime*1;
          if (besucher_counter1[a] >= 5.0f) {
            besucher_counter1[a] = 0.0f;
            if (besucher_on_ride[a] == 0) {
              besucher_uebelkeit[a] += Big_Ride_Uebelkeitsfaktor[rides[0]];
              besucher_durst[a] += Big_Ride_Durstfaktor[rides[0]];
            } else {
              besucher_uebelkeit[a] += Ride_Uebelkeitsfaktor[rides[besucher_on_ride[a]]];
              besucher_durst[a] += Ride_Durstfaktor[rides[besucher_on_ride[a]]];
            }
            besucher_hunger[a] += 10.0f;
            besucher_map_type[a] = 0;
            if (outdoor_view_active)
              create_besucher_outdoor(a);
            create_primaerziel(a);
            besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
            besucher_counter1[a] = 0.0f;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.OUTDOOR_KOTZEN) {
          // The vomit mode ends when its animation finishes. The guest then walks again, loses
          // mood, and has nausea lowered by 40, floored at zero. counter1 is reset, which restarts
          // the 10-second wait before the next outdoor nausea check.
          if (besucher_anim[a] == -1) {
            besucher_start_animation(a, 0);
            besucher_stimmung[a] -= STIMMUNG_SENKEN_MUSS_KOTZEN;
            besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
            besucher_uebelkeit[a] -= 40.0f;
            if (besucher_uebelkeit[a] < 0.0f) besucher_uebelkeit[a] = 0.0f;
            besucher_counter1[a] = 0.0f;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.RIDE_ANSCHAUEN) {
          // After watching, a roll of 70 to 99 (30%) sends the guest walking to a new target.
          // Otherwise an idle animation is played and the guest waits in OUTDOOR_IDLE.
          if (besucher_anim[a] == -1) {
            int rnd = Random.Range(0, 100);
            if (rnd >= 70) {
              besucher_start_animation(a, 0);
              besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
              besucher_uebelkeit[a] += 5.0f;
              besucher_counter1[a] = 0.0f;
              create_primaerziel(a);
            } else {
              // Guests with sex 1 always get animation 2. All others get animation 3 or 4 at even
              // odds.
              if (besucher_sex[a] == 1) {
                besucher_start_animation(a, 2);
              } else {
                rnd = Random.Range(0, 100);
                if (rnd >= 50) besucher_start_animation(a, 3);
                else besucher_start_animation(a, 4);
              }
              besucher_mode[a] = (int)BESUCHER_MODE.OUTDOOR_IDLE;
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.OUTDOOR_IDLE) {
          // Idle only waits for the animation to finish, then picks a new target and starts
          // walking.
          if (besucher_anim[a] == -1) {
            create_primaerziel(a);
            besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
            besucher_counter1[a] = 0.0f;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_SITZPLATZ_SUCHEN) {
          // guest has to wait, no seat free
          int i;
          // Free seats are counted first, so the random search below runs only when at least one
          // seat is free and is sure to end.
          int cnt = 0;
          for(i = 0; i < MAX_SITZPLAETZE; i++)
            if(!indoor_sitzplatz_status[i]) cnt++;

          if(cnt == 0) { // no more seats
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN; // gets nothing to consume
          }
          else {
            sitz_gefunden = false;

            while(!sitz_gefunden) {
              // Seats are drawn at random until a free one turns up, so a guest coming back from
              // the WC is not more likely to get their old seat. The seat index is turned into a
              // waypoint number by adding waypoint_first_seat.
              int seat_num = Random.Range(0, MAX_SITZPLAETZE);
              if(!indoor_sitzplatz_status[seat_num])
              {
                besucher_zielort[a] = seat_num + CharacterCreatePathIndoor.waypoint_first_seat;
                besucher_path_index[a] = CharacterCreatePathIndoor.GetNewPath (a, false, 0, besucher_xpos[a], besucher_zpos[a], besucher_zielort[a]);
                // If no indoor path exists, the guest is deactivated and its object destroyed. The
                // method returns, so other guests are not updated this frame.
                if (besucher_path_index[a] == -1) {
                  besucher_status[a] = false;
                  Destroy (besucher_object[a]);
                  besucher_object[a] = null;
                  return;
                }
                // Setting the destination to the current position makes the arrival check pass on
                // the next frame. That is what triggers
                // besucher_indoor_create_way_to_next_waypoint to load the first waypoint of the
                // new path.
                besucher_xdestpos[a] = besucher_xpos[a];
                besucher_zdestpos[a] = besucher_zpos[a];
                besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_ZUM_SITZPLATZ_GEHEN;
                sitz_gefunden = true;
              }
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_ZUM_SITZPLATZ_GEHEN) {
          // Walking to the seat uses the same 1-unit arrival box as outdoors. The seat is claimed
          // only when the path is used up, so two guests may head for the same seat.
          float xdist = Mathf.Abs(besucher_xpos[a]-besucher_xdestpos[a]);
          float zdist = Mathf.Abs(besucher_zpos[a]-besucher_zdestpos[a]);
          // On each waypoint arrival, the seat is checked again. A guest that finds it taken goes
          // back to searching, which keeps one guest per seat.
          if (xdist <= 1.0f && zdist <= 1.0f) {
            //if a indoor seat is used, this is the point where the indoor spot is really used by the character
            if (indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat])
            {
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZPLATZ_SUCHEN; // somebody else just got that seat and didn't update it's graphix yet
            } else if (besucher_indoor_create_way_to_next_waypoint(a) == -1)
            {
              // The seat is claimed before the dirt check. If the table is too dirty, it is
              // released again in the same frame.
              indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = true;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_INIT; // sits on a seat
              // Four consecutive seats share one table, so seat 9 belongs to table 2. Tables with
              // dirt at 0.4 or more turn arriving guests away. Dirt is clamped to a maximum of 0.5
              // elsewhere.
              if (dreckfleck_zustand_tisch[(besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)/4] >= 0.4f)
              {
                indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
                besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN; // table too dirty: leaves the tent
                besucher_stimmung[a] -= STIMMUNG_SENKEN_ZELT_ZU_DRECKIG;
              } else {
                // The standing spot in front of the seat is saved in the destination fields. Every
                // branch that makes a seated guest leave copies these back into the position, so
                // the exit path starts from a walkable point.
                besucher_xdestpos[a] = besucher_xpos[a];
                besucher_zdestpos[a] = besucher_zpos[a];
                // The seat layout arrays hold three floats per seat: x, z and rotation. Seat 5
                // reads entries 15, 16 and 17. The stored rotation is reduced by 90 degrees for
                // the model's yaw.
                switch (spielerzelttyp)
                {
                  case 0:
                    besucher_xpos[a] = sitzordnung_imbiss[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)];
                    besucher_zpos[a] = sitzordnung_imbiss[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+1];
                    besucher_yrot[a] = sitzordnung_imbiss[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+2] - 90.0f;
                    break;
                  case 1:
                    besucher_xpos[a] = sitzordnung_zelt_klein[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)];
                    besucher_zpos[a] = sitzordnung_zelt_klein[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+1];
                    besucher_yrot[a] = sitzordnung_zelt_klein[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+2] - 90.0f;
                    break;
                  case 2:
                    besucher_xpos[a] = sitzordnung_zelt_mittel[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)];
                    besucher_zpos[a] = sitzordnung_zelt_mittel[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+1];
                    besucher_yrot[a] = sitzordnung_zelt_mittel[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+2] - 90.0f;
                    break;
                  default:
                    besucher_xpos[a] = sitzordnung_zelt_gross[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)];
                    besucher_zpos[a] = sitzordnung_zelt_gross[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+1];
                    besucher_yrot[a] = sitzordnung_zelt_gross[((besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat)*3)+2] - 90.0f;
                    break;
                }
              }
            }
          } else {
            // Movement toward the next indoor waypoint, the same as walking outdoors.
            besucher_xpos[a] += besucher_xadd[a]*Time.deltaTime;
            besucher_zpos[a] += besucher_zadd[a]*Time.deltaTime;
            if (besucher_anim[a] == -1)
              besucher_start_animation (a, 0);
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN) {
          // Leaving the tent clears any pending order. The exit waypoint is 3 or 4, the same two
          // waypoints used to place entering guests.
          besucher_bestellt[a] = 0;
          besucher_bekommt[a] = 0;
          besucher_zielort[a] = 3 + Random.Range(0, 2);
          besucher_path_index[a] = CharacterCreatePathIndoor.GetNewPath (a, false, 0, besucher_xpos[a], besucher_zpos[a], besucher_zielort[a]);
          if (besucher_path_index[a] == -1) {
            besucher_status[a] = false;
            Destroy (besucher_object[a]);
            besucher_object[a] = null;
            return;
          }
          // Sets the destination to the current position so the next frame loads the first exit
          // waypoint. Each exit also adds 10 nausea.
          besucher_xdestpos[a] = besucher_xpos[a];
          besucher_zdestpos[a] = besucher_zpos[a];
          besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_ZELT_VERLASSEN;
          besucher_uebelkeit[a] += 10.0f;
          besucher_start_animation(a, 0);
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_ZELT_VERLASSEN) {
          // While leaving, any order flag is cleared and the guest's icon is destroyed on each
          // frame until no icon is left.
          besucher_bestellt[a] = 0;
          if (besucher_icon_id[a] != -1)
          {
            icon_destroy (besucher_icon_id[a]);
            besucher_icon_id[a] = -1;
          }
          float xdist = Mathf.Abs(besucher_xpos[a]-besucher_xdestpos[a]);
          float zdist = Mathf.Abs(besucher_zpos[a]-besucher_zdestpos[a]);
          // Leaving uses a tighter 0.1-unit arrival box, compared with 1 unit when walking to a
          // seat or the WC door.
          if (xdist <= 0.1 && zdist <= 0.1)
          {
            if (besucher_indoor_create_way_to_next_waypoint(a) == -1)
            {
              // At the end of the exit path, the guest is put back at the outdoor position saved
              // on entry. Map type returns to 0 and the indoor object is destroyed.
              besucher_xpos[a] = besucher_exit_xpos[a];
              besucher_zpos[a] = besucher_exit_zpos[a];
              besucher_map_type[a] = 0;
              if (besucher_object[a] != null)
              {
                Destroy (besucher_object[a]);
                besucher_object[a] = null;
              }
              if (outdoor_view_active) // reassignment of outdoor humans
                create_besucher_outdoor (a);
              create_primaerziel(a);
              besucher_mode[a] = (int)BESUCHER_MODE.LAUFEN_OUTDOOR;
              besucher_counter1[a] = 0.0f;
            } else {
              // Should vomit?
              float vomit_min = UEBELKEITS_KOTZ_UNTERGRENZE;
              // The nausea thresholds for vomiting inside grow with tent size: ×2 for Klein, ×3
              // for Mittel and ×4 for Gross and Riesig. Any other tent type, such as Imbiss, keeps
              // the base values.
              float vomit_max = UEBELKEITS_KOTZ_OBERGRENZE;
              if (game.vars.zeltTyp == Game.ZeltTyp.Klein) { vomit_min *= 2.0f; vomit_max *= 2.0f; }
              else if (game.vars.zeltTyp == Game.ZeltTyp.Mittel) { vomit_min *= 3.0f; vomit_max *= 3.0f; }
              else if (game.vars.zeltTyp == Game.ZeltTyp.Gross || game.vars.zeltTyp == Game.ZeltTyp.Riesig) { vomit_min *= 4.0f; vomit_max *= 4.0f; }
              if (besucher_uebelkeit[a] >= vomit_min)
              {
                // Vomiting and vandalism are only possible from the fifth waypoint of the exit
                // path onward, with path index 4 or more. This check runs only on frames when a
                // waypoint is reached.
                if (besucher_path_index[a] >= 4) {
                  int rnd = Random.Range(0, 100);
                  if ((besucher_uebelkeit[a] >= vomit_max) | (rnd >= UEBELKEITS_KOTZ_WAHRSCHEINLICHKEIT))
                  {
                    // The first free puddle slot is taken. If every slot is in use, puked stays
                    // false and the guest keeps walking without vomiting or losing nausea.
                    bool puked = false;
                    int kotzfuetze;
                    for (kotzfuetze = 0; kotzfuetze < MAX_KOTZFUETZEN && !puked; kotzfuetze++)
                    {
                      if (!kotzfuetzen_status[kotzfuetze])
                      {
                        kotzfuetzen_status[kotzfuetze] = true;
                        besucher_kotzfuetze[a] = kotzfuetze;
                        // The puddle is placed at the guest's current waypoint from this guest's
                        // slice of the path tree. It starts at size zero with no cleaner assigned.
                        kotzfuetzen_waypoint[kotzfuetze] = CharacterCreatePathIndoor.character_pathtrees[512*a+besucher_path_index[a]];
                        kotzfuetzen_size[kotzfuetze] = 0.0f;
                        kotzfuetzen_zustaendige_putzfrau[kotzfuetze] = -1;
                        puked = true;
                        anzahl_kotzfuetzen ++;
                        besucher_uebelkeit[a] -= 150.0f;
                        game.PlaySfx(game.sfxCharacterKotzen);
                      }
                    }
                    // The guest stops and plays the vomit animation. INDOOR_KOTZEN resumes the
                    // exit once the animation ends.
                    if (puked) {
                      besucher_start_animation(a, 6);
                      besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_KOTZEN;
                    }
                  }
                }
              }
              else if (besucher_stimmung[a] < TOLERANZGRENZE_STIMMUNG_AGRESSION &&
                  Random.Range(0, 100) > 50 &&
                  besucher_path_index[a] >= 4)
              {
                // Vandalism is only checked when the guest does not vomit. It needs mood below the
                // aggression limit and a roll of 51 to 99, which is 49 in 100. The vandal count
                // goes up here and down again when INDOOR_RANDALIEREN ends, and a storm icon
                // replaces any existing icon.
                besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_RANDALIEREN;
                anzahl_vandalen ++;
                besucher_start_animation(a, 5);
                besucher_counter1[a] = 0;
                if (besucher_icon_id[a] != -1)
                {
                  icon_destroy (besucher_icon_id[a]);
                }
                besucher_icon_id[a] = icon_create((int)ICON_TYPE.GEWITTER, besucher_xpos[a], 3.0f, besucher_zpos[a]);
              }
            }
          } else {
            besucher_xpos[a] += besucher_xadd[a]*Time.deltaTime;
            besucher_zpos[a] += besucher_zadd[a]*Time.deltaTime;
            if (besucher_anim[a] == -1)
              besucher_start_animation (a, 0);
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_SITZEN_INIT) {
          // Sitting down: the sit animation plays and order state is reset. counter1 becomes a
          // random delay before ordering.
          besucher_start_animation (a, 7);
          besucher_sitzt[a] = true;
          besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_IDLE;
          besucher_bekommt[a] = 0;
          besucher_bestellt[a] = 0;
          // Better waitress outfits divide the delay. Gut halves it and Mittel divides it by 1.5,
          // so a 10–20 s range becomes 5–10 s with Gut.
          float bedienung_zeit_faktor = 1.0f;
          if (game.vars.bedienungDirndl == Game.DirndlTyp.Gut) {
            bedienung_zeit_faktor = 2.0f; }
          else if (game.vars.bedienungDirndl == Game.DirndlTyp.Mittel) {
            bedienung_zeit_faktor = 1.5f; }
          besucher_counter1[a] = Random.Range(MIN_ZEIT_BESTELLUNG_AUFGEBEN/bedienung_zeit_faktor, MAX_ZEIT_BESTELLUNG_AUFGEBEN/bedienung_zeit_faktor);
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_SITZEN_IDLE) {
          // guest has to wait to be serviced, he's in sitting mode now
          int tisch = (besucher_zielort[a] - CharacterCreatePathIndoor.waypoint_first_seat)/4;
          // A seated guest dirties the table at a rate that falls with tent size: 0.6 for Imbiss,
          // 0.5 for Klein, 0.4 for Mittel and 0.3 for all other types, each times
          // SPEED_TISCH_VERDRECKEN per second.
          if (game.vars.zeltTyp == Game.ZeltTyp.Imbiss) {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.6f; }
          else if (game.vars.zeltTyp == Game.ZeltTyp.Klein) {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.5f; }
          else if (game.vars.zeltTyp == Game.ZeltTyp.Mittel) {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.4f; }
          else {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.3f; }
          // Dirt is kept between 0 and 0.5. At 0.4 new guests refuse the table, and at 0.5 waiting
          // guests leave it.
          dreckfleck_zustand_tisch[tisch] = Mathf.Clamp(dreckfleck_zustand_tisch[tisch], 0.0f, 0.5f);
          if (besucher_animtimer[a] < 0.0f)
          {
            // When the animation ends, a roll of under 30 in 20000 (0.15%) replays the sit
            // animation 7. Any other roll plays animation 12.
            if (Random.Range(0, 20000) < 30)
              besucher_start_animation (a, 7);
            else
              besucher_start_animation (a, 12);
          }
          // When the order delay runs out, a new wait time is drawn and the order is placed.
          besucher_counter1[a] -= Time.deltaTime*1;
          if (besucher_counter1[a] < 0.0f)
          {
            besucher_counter1[a] = Random.Range(MIN_ZEIT_AUF_BESTELLUNG_WARTEN, MAX_ZEIT_AUF_BESTELLUNG_WARTEN);
            // The wait time is scaled by tent size: ×1.5 for Mittel, ×2 for Gross and ×2.5 for
            // Riesig. Klein and any other type keep the drawn value.
            if (game.vars.zeltTyp == Game.ZeltTyp.Klein) { besucher_counter1[a] *= 1.0f; }
            else if (game.vars.zeltTyp == Game.ZeltTyp.Mittel) { besucher_counter1[a] *= 1.5f; }
            else if (game.vars.zeltTyp == Game.ZeltTyp.Gross) { besucher_counter1[a] *= 2.0f; }
            else if (game.vars.zeltTyp == Game.ZeltTyp.Riesig) { besucher_counter1[a] *= 2.5f; }
            // he waited long enough, now he can order a beverage or a snack
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_WARTEN;
            //controll of order
            float zelttemperatur = Mathf.Clamp01((float)(game.vars.zeltTemperatur-game.config.zeltTemperaturMin) / (float)(game.config.zeltTemperaturMax-game.config.zeltTemperaturMin));
            // zelttemperatur places the tent temperature between the configured min and max,
            // clamped to 0..1. It weights thirst against hunger, so a hot tent favours drinks; on a
            // tie a snack is ordered.
            float durst_gewicht = besucher_durst[a] * zelttemperatur;//temperature
            // With a temperature of 25 between a minimum of 10 and a maximum of 30, the factor is
            // 0.75. Thirst 40 then weighs 30 and hunger 60 weighs 15, so beer is ordered.
            float hunger_gewicht = besucher_hunger[a] * (1-zelttemperatur);
            // The order code is 1 for a drink and 2 for food, and a matching icon is shown above
            // the guest.
            if (durst_gewicht > hunger_gewicht)
            {
              besucher_bestellt[a] = 1;//beverage
              besucher_icon_id[a] = icon_create((int)ICON_TYPE.BIER, besucher_xpos[a], 3.0f, besucher_zpos[a]);
            } else {
              besucher_bestellt[a] = 2;//snack
              besucher_icon_id[a] = icon_create((int)ICON_TYPE.HUHN, besucher_xpos[a], 3.0f, besucher_zpos[a]);
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_SITZEN_WARTEN) {
          // wait for service
          Game.ZeltTyp zeltTyp = game.vars.zeltTyp;
          // While waiting for service, the table dirties at the same rates as in the idle mode.
          int tisch = (besucher_zielort[a] - CharacterCreatePathIndoor.waypoint_first_seat)/4;
          if (zeltTyp == Game.ZeltTyp.Imbiss)
          {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.6f;
          } else if (zeltTyp == Game.ZeltTyp.Klein)
          {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.5f;
          } else if (zeltTyp == Game.ZeltTyp.Mittel)
          {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.4f;
          }
          else
          {
            dreckfleck_zustand_tisch[tisch] += Time.deltaTime*SPEED_TISCH_VERDRECKEN*0.3f;
          }
          dreckfleck_zustand_tisch[tisch] = Mathf.Clamp(dreckfleck_zustand_tisch[tisch], 0.0f, 0.5f);
          // A table at the dirt maximum sends the waiting guest out. The guest is moved back to
          // the saved standing spot and the seat is freed.
          if (dreckfleck_zustand_tisch[tisch] >= 0.5f)
          {
            besucher_xpos[a] = besucher_xdestpos[a];
            besucher_zpos[a] = besucher_zdestpos[a];
            besucher_counter1[a] = 0.0f;
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
            indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
            besucher_sitzt[a] = false;
          } else {
            // The counter counts down from the drawn wait time. While it is above
            // ZEIT_BIS_UNGEDULDIG_WERDEN, the calm animations play. At or below it, animation 8
            // plays and mood falls by STIMMUNG_SENKEN_AUF_BESTELLUNG_WARTEN per second.
            if (besucher_counter1[a] > ZEIT_BIS_UNGEDULDIG_WERDEN) {
              if (besucher_animtimer[a] < 0.0f)
              {
                if (Random.Range(0, 20000) < 30)
                  besucher_start_animation (a, 7);
                else
                  besucher_start_animation (a, 12);
              }
            } else {
              if (besucher_animtimer[a] < 0.0f)
                besucher_start_animation (a, 8);
              besucher_stimmung[a] -= Time.deltaTime * STIMMUNG_SENKEN_AUF_BESTELLUNG_WARTEN;
            }

            // When the wait time is used up, the guest gives up and leaves. Mode, seat and
            // position are handled the same way as for a dirty table.
            besucher_counter1[a] -= Time.deltaTime*1;
            if (besucher_counter1[a] <= 0.0f)
            {
              // waited too long: gives up and leaves
              besucher_xpos[a] = besucher_xdestpos[a];
              besucher_zpos[a] = besucher_zdestpos[a];
              besucher_counter1[a] = 0.0f;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
              indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
              besucher_sitzt[a] = false;
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_KOTZEN) {
          // waiting to puke complete
          if (besucher_anim[a] == -1) {
            // When the vomit animation finishes, the guest resumes leaving. A dirt icon is placed
            // at the puddle's waypoint, taken from the tent's waypoint table as an x,z pair.
            // Because the mode changes at once, the icon is created only one time.
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_ZELT_VERLASSEN;
            switch (spielerzelttyp) {
            case 0:
              kotzfuetzen_icon[besucher_kotzfuetze[a]] = icon_create((int)ICON_TYPE.DRECKIG, CharacterCreatePathIndoor.ZeltImbissWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2], 3.0f, CharacterCreatePathIndoor.ZeltImbissWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2+1]);
              break;
            case 1:
              kotzfuetzen_icon[besucher_kotzfuetze[a]] = icon_create((int)ICON_TYPE.DRECKIG, CharacterCreatePathIndoor.ZeltKleinWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2], 3.0f, CharacterCreatePathIndoor.ZeltKleinWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2+1]);
              break;
            case 2:
              kotzfuetzen_icon[besucher_kotzfuetze[a]] = icon_create((int)ICON_TYPE.DRECKIG, CharacterCreatePathIndoor.ZeltMittelWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2], 3.0f, CharacterCreatePathIndoor.ZeltMittelWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2+1]);
              break;
            default:
              kotzfuetzen_icon[besucher_kotzfuetze[a]] = icon_create((int)ICON_TYPE.DRECKIG, CharacterCreatePathIndoor.ZeltGrossWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2], 3.0f, CharacterCreatePathIndoor.ZeltGrossWaypointTable[kotzfuetzen_waypoint[besucher_kotzfuetze[a]]*2+1]);
              break;
            }
          }
          // The puddle grows by 1.5 per second while the animation timer is between 0.8 and 2.4.
          // That window lasts 1.6 seconds, so the puddle reaches about 2.4 in size.
          if (besucher_animtimer[a] <= 2.4f && besucher_animtimer[a] >= 0.8f)
            kotzfuetzen_size[besucher_kotzfuetze[a]] += Time.deltaTime*1.5f;
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.INDOOR_RANDALIEREN) {
          // crappy characters destroing tents
          if (besucher_anim[a] == -1) {
            // Each finished vandal animation is restarted and counted in counter1, so the counter
            // counts cycles, not seconds. After 8 cycles the guest leaves, the storm icon is
            // removed and the vandal count goes down.
            besucher_start_animation (a, 5);
            besucher_counter1[a]++;
            if (besucher_counter1[a] >= 8.0f)
            {
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_ZELT_VERLASSEN;
              besucher_stop_animation(a);
              if (besucher_icon_id[a] != -1)
              {
                icon_destroy (besucher_icon_id[a]);
              }
              besucher_icon_id[a] = -1;
              anzahl_vandalen --;
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BEKOMMT_BESTELLUNG) {
          // buy stuff: Generic stuff
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.TRINKT_BIER) {
          // buy beer: has to wait for own order
          if (besucher_icon_id[a] != -1)
          {
            // The icon id acts as a one-time guard: the effects of the beer apply only on the
            // first frame of this mode, then the id is cleared. Icon mode 2 is set on the icon
            // before the guest lets go of it.
            icon_mode[besucher_icon_id[a]] = 2;
            besucher_icon_id[a] = -1;
            besucher_bestellt[a] = 0;
            // Mood rises only when beer quality is above 0.35. With sorte 1 and quality 0.6, the
            // gain is 2×1×0.25 = 0.5 times BIER_HEBT_STIMMUNG.
            besucher_stimmung[a] += Mathf.Max(0.0f, 2.0f*bier_sorte*(bier_qualitaet-0.35f)*BIER_HEBT_STIMMUNG);
            // With fill level 0.8 and price 0.5, the left side is 0.8. Overall tent mood 0.4 makes
            // the right side 0.7, so no BETRUG_SENKT_STIMMUNG penalty applies.
            if (bier_fuellstand*(1.5f-bier_preis) < 0.5f+0.5f*gesamtstimmung_im_zelt)
            {
              besucher_stimmung[a] -= BETRUG_SENKT_STIMMUNG;
            }
            // Thirst falls more when quality is lower: quality 1 gives one BIER_SENKT_DURST and
            // quality 0 gives two. Both nausea terms shrink as sorte and quality rise, down to
            // half at 1.
            besucher_durst[a] -= BIER_SENKT_DURST*(2.0f-bier_qualitaet);
            if (besucher_durst[a] < 0.0f) besucher_durst[a] = 0.0f;
            besucher_hunger[a] += BIER_HEBT_HUNGER;
            besucher_uebelkeit[a] += UEBELKEIT_HEBEN_BIER_SORTE*(1-0.5f*bier_sorte);
            besucher_uebelkeit[a] += UEBELKEIT_HEBEN_BIER_MIX*(1-0.5f*bier_qualitaet);
          }
          if (besucher_anim[a] == -1) {
            // The WC chance is one third times the chance that Random.value is above
            // 0.25+0.25×sorte. Sorte 0 gives 1/3×0.75 = 25%, and sorte 1 gives about 17%.
            if((Random.Range(0, 3) == 0) && (Random.value > (0.25f+0.25f*bier_sorte))) {
              besucher_mode[a] = (int)BESUCHER_MODE.BESUCHER_GEHT_ZUR_WC_TUERE; // WC
              // Going to the WC frees the seat and sends the guest from the standing spot to the
              // WC waypoint. A failed path deactivates the guest and ends the method.
              indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
              besucher_sitzt[a] = false;
              besucher_zielort[a] = CharacterCreatePathIndoor.waypoint_wc; // WC waypoint
              besucher_xpos[a] = besucher_xdestpos[a];
              besucher_zpos[a] = besucher_zdestpos[a];
              besucher_counter1[a] = 0.0f;
              besucher_path_index[a] = CharacterCreatePathIndoor.GetNewPath (a, false, 0, besucher_xpos[a], besucher_zpos[a], besucher_zielort[a]);
              if (besucher_path_index[a] == -1) {
                besucher_status[a] = false;
                Destroy (besucher_object[a]);
                besucher_object[a] = null;
                return;
              }
              besucher_xdestpos[a] = besucher_xpos[a];
              besucher_zdestpos[a] = besucher_zpos[a];
              besucher_start_animation (a, 0);
            } else if (besucher_stimmung[a] >= 0.4f) {
              besucher_start_animation (a, 7);
              besucher_sitzt[a] = true;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_IDLE;
              besucher_bekommt[a] = 0;
              besucher_bestellt[a] = 0;
              float bedienung_zeit_faktor = 1.0f;
              if (game.vars.bedienungDirndl == Game.DirndlTyp.Gut) {
                bedienung_zeit_faktor = 2.0f; }
              else if (game.vars.bedienungDirndl == Game.DirndlTyp.Mittel) {
                bedienung_zeit_faktor = 1.5f; }
              besucher_counter1[a] = Random.Range((MIN_ZEIT_BESTELLUNG_AUFGEBEN*DELAY_BIS_NAECHSTE_BESTELLUNG)/bedienung_zeit_faktor, (MAX_ZEIT_BESTELLUNG_AUFGEBEN*DELAY_BIS_NAECHSTE_BESTELLUNG)/bedienung_zeit_faktor);
            } else {
              // mood too low: leaves
              besucher_xpos[a] = besucher_xdestpos[a];
              besucher_zpos[a] = besucher_zdestpos[a];
              besucher_counter1[a] = 0.0f;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
              indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
              besucher_sitzt[a] = false;
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.ISST_HUHN) {
          // buy hendl: has to wait for own order
          if (besucher_icon_id[a] != -1)
          {
            // As with beer, the effects of the chicken apply only on the first frame, guarded by
            // the icon id.
            icon_mode[besucher_icon_id[a]] = 2;
            besucher_icon_id[a] = -1;
            besucher_bestellt[a] = 0;
            // With sorte 1, price 0.5 and tent mood 0.45: 0.6+0.2 = 0.8, then 0.8−0.3+0.3 = 0.8.
            // That is multiplied by STIMMUNG_HEBEN_HUHN_ESSEN.
            float huhn_stimmung = (hendl_sorte * 0.6f + (1 - hendl_preis) * 0.4f);
            huhn_stimmung = huhn_stimmung - 0.3f + (gesamtstimmung_im_zelt - 0.15f);
            huhn_stimmung = huhn_stimmung * STIMMUNG_HEBEN_HUHN_ESSEN;
            besucher_stimmung[a] += huhn_stimmung;
            // There is a further bonus only when the chicken's sorte is above 0.5.
            besucher_stimmung[a] += Mathf.Max(0.0f, 2.0f*(hendl_sorte-0.5f)*HUHN_HEBT_STIMMUNG);
            // This penalty check also uses the beer fill level and price, with factor (1−price)
            // instead of (1.5−price).
            if (bier_fuellstand*(1-bier_preis) < 0.5f+0.5f*gesamtstimmung_im_zelt)
            {
              besucher_stimmung[a] -= BETRUG_SENKT_STIMMUNG;
            }
            // Hunger falls by HUHN_SENKT_HUNGER times 0.5 to 0.75, depending on sorte, and is
            // floored at zero.
            besucher_hunger[a] -= HUHN_SENKT_HUNGER*(0.5f+hendl_sorte/4f);
            if (besucher_hunger[a] < 0.0f) besucher_hunger[a] = 0.0f;
            besucher_durst[a] += HUHN_HEBT_DURST;
          }
          if (besucher_anim[a] == -1) {
            // Unlike the beer branch, this one needs mood above 0.4 to stay, so exactly 0.4 makes
            // the guest leave.
            if (besucher_stimmung[a] > 0.4f) {
              besucher_start_animation (a, 7);
              besucher_sitzt[a] = true;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_IDLE;
              besucher_bekommt[a] = 0;
              besucher_bestellt[a] = 0;
              float bedienung_zeit_faktor = 1.0f;
              if (game.vars.bedienungDirndl == Game.DirndlTyp.Gut) {
                bedienung_zeit_faktor = 2.0f; }
              else if (game.vars.bedienungDirndl == Game.DirndlTyp.Mittel) {
                bedienung_zeit_faktor = 1.5f; }
              besucher_counter1[a] = Random.Range((MIN_ZEIT_BESTELLUNG_AUFGEBEN*DELAY_BIS_NAECHSTE_BESTELLUNG)/bedienung_zeit_faktor, (MAX_ZEIT_BESTELLUNG_AUFGEBEN*DELAY_BIS_NAECHSTE_BESTELLUNG)/bedienung_zeit_faktor);
            } else {
              // mood too low: leaves
              besucher_xpos[a] = besucher_xdestpos[a];
              besucher_zpos[a] = besucher_zdestpos[a];
              besucher_counter1[a] = 0.0f;
              besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
              indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
              besucher_sitzt[a] = false;
            }
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BESUCHER_ZIEHT_AB) {
          // guest angry: Wrong order
          if (besucher_icon_id[a] != -1)
          {
            icon_mode[besucher_icon_id[a]] = 2;
            besucher_icon_id[a] = -1;
          }
          // A wrong order costs mood once. A guest still at 0.5 or more goes back to SITZEN_INIT,
          // keeps the seat and draws a new order delay.
          besucher_stimmung[a] -= STIMMUNG_SENKEN_FALSCHE_BESTELLUNG;
          if (besucher_stimmung[a] >= 0.5f)
          {
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZEN_INIT; // stimmung war gut genug gegen die falsche bestellung
          } else {
            // mood too low: leaves
            besucher_xpos[a] = besucher_xdestpos[a];
            besucher_zpos[a] = besucher_zdestpos[a];
            besucher_counter1[a] = 0.0f;
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
            indoor_sitzplatz_status[besucher_zielort[a]-CharacterCreatePathIndoor.waypoint_first_seat] = false;
            besucher_sitzt[a] = false;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BESUCHER_GEHT_ZUR_WC_TUERE) {
          // Walking to the WC door uses the 1-unit arrival box.
          float xdist = Mathf.Abs(besucher_xpos[a]-besucher_xdestpos[a]);
          float zdist = Mathf.Abs(besucher_zpos[a]-besucher_zdestpos[a]);
          if (xdist <= 1.0f && zdist <= 1.0f)
          {
            // At the door, the WC is refused if it is closed by event_wc or full. A refused guest
            // loses mood and then either leaves or, if calm enough, looks for a seat again.
            if (besucher_indoor_create_way_to_next_waypoint(a) == -1)
            {
              // WC erreicht?!
              if ((event_wc == true) | (wc_in_use >= wc_max)) {
                besucher_stimmung[a] -= STIMMUNG_SENKEN_KANN_NICHT_AUFS_WC;
                if (besucher_stimmung[a] < TOLERANZGRENZE_STIMMUNG_AGRESSION)
                  besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_AUSGANG_SUCHEN;
                else
                  besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZPLATZ_SUCHEN;
              } else {
                // A guest let in takes one WC slot and turns to face the WC.
                besucher_mode[a] = (int)BESUCHER_MODE.BESUCHER_GEHT_RAUS_ZUM_WC;
                besucher_yrot[a] = 180.0f;
                wc_in_use ++;
              }
            }
          } else {
            besucher_xpos[a] += besucher_xadd[a]*Time.deltaTime;
            besucher_zpos[a] += besucher_zadd[a]*Time.deltaTime;
            if (besucher_anim[a] == -1)
              besucher_start_animation (a, 0);
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BESUCHER_GEHT_RAUS_ZUM_WC) {
          // The guest walks straight along −x at 4 units per second until x reaches −33, with no
          // waypoints. Arrival there adds mood, lowers nausea by 30 and adds 20 thirst and 20
          // hunger.
          if (besucher_anim[a] == -1)
            besucher_start_animation (a, 0);
          besucher_xpos[a] -= 4.0f*Time.deltaTime;
          if (besucher_xpos[a] <= -33.0f)
          {
            besucher_stop_animation(a);
            besucher_counter1[a] = 0;
            besucher_mode[a] = (int)BESUCHER_MODE.BESUCHER_IST_AUF_WC;
            besucher_stimmung[a] += STIMMUNG_HEBEN_WC_BESUCH;
            besucher_uebelkeit[a] -= 30.0f;
            if (besucher_uebelkeit[a] < 0.0f) besucher_uebelkeit[a] = 0.0f;
            besucher_durst[a] += 20.0f;
            besucher_hunger[a] += 20.0f;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BESUCHER_IST_AUF_WC) {
          // A WC visit lasts 15 seconds. The slot is then freed and the visit count goes up.
          besucher_counter1[a] += Time.deltaTime;
          if (besucher_counter1[a] >= 15.0f)
          {
            besucher_start_animation (a, 0); // will be stopped when arrived at the waypoint
            besucher_yrot[a] = 0.0f;
            besucher_mode[a] = (int)BESUCHER_MODE.BESUCHER_KOMMT_VOM_WC;
            wc_in_use --;
            menge_wc_besuche ++;
          }
        } else if (besucher_mode[a] == (int)BESUCHER_MODE.BESUCHER_KOMMT_VOM_WC) {
          if (besucher_anim[a] == -1)
            besucher_start_animation (a, 0);
          // The guest walks back along +x at 4 units per second until x reaches −19, then looks
          // for a seat from scratch.
          besucher_xpos[a] += 4.0f*Time.deltaTime;
          if (besucher_xpos[a] >= -19.0f)
          {
            besucher_stop_animation(a);
            besucher_mode[a] = (int)BESUCHER_MODE.INDOOR_SITZPLATZ_SUCHEN; // will wait for a new seat, that should be his old one
          }
        }
        // The object's transform is synced from the array state for every guest that has an
        // object. The model stands on its x rotation of 270 and turns by yrot.
        if (besucher_object[a] != null) {
          besucher_object[a].transform.localPosition = new Vector3(besucher_xpos[a], 0, besucher_zpos[a]);
          besucher_object[a].transform.localEulerAngles = new Vector3(270.0f, besucher_yrot[a], 0.0f);
          // Mood is clamped to 0..1 only for guests with an object. Guests without one, such as
          // those riding or in a rival tent, keep the unclamped value until their next frame with
          // an object.
          besucher_stimmung[a] = Mathf.Clamp01(besucher_stimmung[a]);
        }
      }
    }
  }
}
