/*
 * Static tables of branching conversations, each an array of DialogLine entries that form a graph
 * keyed by id. Each entry points to the step after it through nextId. Several entries that share
 * one id are the alternatives at that step, and in these tables they are mostly player choices. A
 * negative nextId matches no id, so it ends a path and carries a distinct code (-1 to -6). Nothing
 * here walks the tables, so a reader has to find entries by id rather than by array index, because
 * ids repeat and are not always in order.
 */
using UnityEngine;

/// <summary>
/// Holds only the nested struct and static tables, so it is used through the type name and never
/// needs an instance.
/// </summary>
public class Conversations
{
    /// <summary>
    /// Because this is a struct, reading an entry into a local variable gives a copy, and changing
    /// that copy leaves the table unchanged. Writing through the array element itself, as in
    /// table[i].nextId = 5, changes the shared static data for every user of that table.
    /// </summary>
    public struct DialogLine
    {
        /// <summary>
        /// The step key, shared by all alternatives offered at one point of a conversation. Entries
        /// that leave it out default to 0, which is the start step in every table here.
        /// </summary>
        public int id;
        /// <summary>
        /// The id of the step that follows. Each non-negative target in these tables has a matching
        /// id in the same array. Any negative value ends the path instead; for example,
        /// dialogStellplatzImbiss step 13 ends with -3 and step 5 with -1.
        /// </summary>
        public int nextId;
        /// <summary>
        /// Holds an uppercase identifier string, not prose. The same string is reused across tables
        /// and even across branches of one table, for example ID_WIRT_00114 at ids 22 and 33 of
        /// dialogSchatten.
        /// </summary>
        public string text;
        /// <summary>
        /// True marks a line given to the player. Omitting it means false, so every line spoken by
        /// the other side simply leaves it out. Every step with several alternatives is made of
        /// player lines, except id 5 of dialogSchatten.
        /// </summary>
        public bool isPlayer;
    }

    //{ id, nextId, text, isPlayer }
    public static DialogLine[] dialogStellplatzImbiss = new DialogLine[]
    {
        new DialogLine { id = 0, nextId = 1, text = "ID_BEAMTER_00000"},
        new DialogLine { id = 1, nextId = -2, text = "ID_WIRT_00000", isPlayer = true },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00001", isPlayer = true },
        new DialogLine { id = 1, nextId = -1, text = "ID_WIRT_00002", isPlayer = true },
        new DialogLine { id = 2, nextId = 3, text = "ID_BEAMTER_00001"},
        new DialogLine { id = 3, nextId = 4, text = "ID_BEAMTER_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_WIRT_00003", isPlayer = true },
        new DialogLine { id = 4, nextId = 6, text = "ID_WIRT_00004", isPlayer = true },
        new DialogLine { id = 4, nextId = 9, text = "ID_WIRT_00005", isPlayer = true },
        new DialogLine { id = 4, nextId = 11, text = "ID_WIRT_00006", isPlayer = true },
        new DialogLine { id = 4, nextId = -1, text = "ID_WIRT_00007", isPlayer = true },
        new DialogLine { id = 5, nextId = -1, text = "ID_BEAMTER_00003"},
        new DialogLine { id = 6, nextId = 7, text = "ID_BEAMTER_00004"},
        new DialogLine { id = 7, nextId = 8, text = "ID_BEAMTER_00005"},
        new DialogLine { id = 8, nextId = -1, text = "ID_BEAMTER_00006"},
        new DialogLine { id = 9, nextId = 10, text = "ID_BEAMTER_00007"},
        new DialogLine { id = 10, nextId = -1, text = "ID_BEAMTER_00008"},
        new DialogLine { id = 11, nextId = 12, text = "ID_BEAMTER_00009"},
        new DialogLine { id = 12, nextId = 13, text = "ID_BEAMTER_00010"},
        new DialogLine { id = 13, nextId = -3, text = "ID_BEAMTER_00011"},
    };
    /// <summary>
    /// Starts like the other Stellplatz tables: 0 leads to 1, where three options lead to -2, 2 or
    /// -1. Choosing ID_WIRT_00001 runs 2, 3, 4, where four options lead on and ID_WIRT_00007 ends
    /// with -1. Here the branches through 5, 7 and 9 end with -2, and only ID_WIRT_00010 reaches -3
    /// through step 10.
    /// </summary>
    public static DialogLine[] dialogStellplatzZeltKlein = new DialogLine[] {
        new DialogLine { nextId = 1, text = "ID_BEAMTER_00000" },
        new DialogLine { id = 1, nextId = -2, text = "ID_WIRT_00000", isPlayer = true },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00001", isPlayer = true },
        new DialogLine { id = 1, nextId = -1, text = "ID_WIRT_00002", isPlayer = true },
        new DialogLine { id = 2, nextId = 3, text = "ID_BEAMTER_00001" },
        new DialogLine { id = 3, nextId = 4, text = "ID_BEAMTER_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_WIRT_00003", isPlayer = true },
        new DialogLine { id = 4, nextId = 6, text = "ID_WIRT_00008", isPlayer = true },
        new DialogLine { id = 4, nextId = 8, text = "ID_WIRT_00009", isPlayer = true },
        new DialogLine { id = 4, nextId = 10, text = "ID_WIRT_00010", isPlayer = true },
        new DialogLine { id = 4, nextId = -1, text = "ID_WIRT_00007", isPlayer = true },
        new DialogLine { id = 5, nextId = -2, text = "ID_BEAMTER_00012" },
        new DialogLine { id = 6, nextId = 7, text = "ID_BEAMTER_00013" },
        new DialogLine { id = 7, nextId = -2, text = "ID_BEAMTER_00014" },
        new DialogLine { id = 8, nextId = 9, text = "ID_BEAMTER_00007" },
        new DialogLine { id = 9, nextId = -2, text = "ID_BEAMTER_00008" },
        new DialogLine { id = 10, nextId = -3, text = "ID_BEAMTER_00015" },
    };
    /// <summary>
    /// Holds the same entries as dialogStellplatzZeltKlein except id 7, which ends with -1 instead
    /// of -2. Because the arrays are separate, a change to one table has to be repeated by hand in
    /// each table that shares its layout.
    /// </summary>
    public static DialogLine[] dialogStellplatzZeltMittel = new DialogLine[]
    {
        new DialogLine { nextId = 1, text = "ID_BEAMTER_00000" },
        new DialogLine { id = 1, nextId = -2, text = "ID_WIRT_00000", isPlayer = true },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00001", isPlayer = true },
        new DialogLine { id = 1, nextId = -1, text = "ID_WIRT_00002", isPlayer = true },
        new DialogLine { id = 2, nextId = 3, text = "ID_BEAMTER_00001" },
        new DialogLine { id = 3, nextId = 4, text = "ID_BEAMTER_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_WIRT_00003", isPlayer = true },
        new DialogLine { id = 4, nextId = 6, text = "ID_WIRT_00008", isPlayer = true },
        new DialogLine { id = 4, nextId = 8, text = "ID_WIRT_00009", isPlayer = true },
        new DialogLine { id = 4, nextId = 10, text = "ID_WIRT_00010", isPlayer = true },
        new DialogLine { id = 4, nextId = -1, text = "ID_WIRT_00007", isPlayer = true },
        new DialogLine { id = 5, nextId = -2, text = "ID_BEAMTER_00012" },
        new DialogLine { id = 6, nextId = 7, text = "ID_BEAMTER_00013" },
        new DialogLine { id = 7, nextId = -1, text = "ID_BEAMTER_00014" },
        new DialogLine { id = 8, nextId = 9, text = "ID_BEAMTER_00007" },
        new DialogLine { id = 9, nextId = -2, text = "ID_BEAMTER_00008" },
        new DialogLine { id = 10, nextId = -3, text = "ID_BEAMTER_00015" },
    };
    /// <summary>
    /// Offers four options at step 4 instead of five. ID_WIRT_00011 leads through 6 and 7 to -3.
    /// ID_WIRT_00009 runs 8, 9, 10 with different BEAMTER texts than the smaller tables and ends
    /// with -1, so no branch here returns -2 after step 1.
    /// </summary>
    public static DialogLine[] dialogStellplatzZeltGross = new DialogLine[]
    {
        new DialogLine { nextId = 1, text = "ID_BEAMTER_00000" },
        new DialogLine { id = 1, nextId = -2, text = "ID_WIRT_00000", isPlayer = true },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00001", isPlayer = true },
        new DialogLine { id = 1, nextId = -1, text = "ID_WIRT_00002", isPlayer = true },
        new DialogLine { id = 2, nextId = 3, text = "ID_BEAMTER_00001" },
        new DialogLine { id = 3, nextId = 4, text = "ID_BEAMTER_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_WIRT_00003", isPlayer = true },
        new DialogLine { id = 4, nextId = 6, text = "ID_WIRT_00011", isPlayer = true },
        new DialogLine { id = 4, nextId = 8, text = "ID_WIRT_00009", isPlayer = true },
        new DialogLine { id = 4, nextId = -1, text = "ID_WIRT_00007", isPlayer = true },
        new DialogLine { id = 5, nextId = -1, text = "ID_BEAMTER_00012" },
        new DialogLine { id = 6, nextId = 7, text = "ID_BEAMTER_00017" },
        new DialogLine { id = 7, nextId = -3, text = "ID_BEAMTER_00018" },
        new DialogLine { id = 8, nextId = 9, text = "ID_BEAMTER_00019" },
        new DialogLine { id = 9, nextId = 10, text = "ID_BEAMTER_00020" },
        new DialogLine { id = 10, nextId = -1, text = "ID_BEAMTER_00021" },
    };
    /// <summary>
    /// Matches dialogStellplatzImbiss entry for entry, yet it is a separate array, so edits to one
    /// do not carry over. Traced: 0 leads to 1; picking ID_WIRT_00001 (nextId 2) runs 2, 3, 4;
    /// picking ID_WIRT_00006 (nextId 11) runs 11, 12, 13 and ends with -3. Picking ID_WIRT_00005
    /// instead runs 9, 10 and ends with -1.
    /// </summary>
    public static DialogLine[] dialogStellplatzZeltRiesen = new DialogLine[]
    {
        new DialogLine { nextId = 1, text = "ID_BEAMTER_00000" },
        new DialogLine { id = 1, nextId = -2, text = "ID_WIRT_00000", isPlayer = true },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00001", isPlayer = true },
        new DialogLine { id = 1, nextId = -1, text = "ID_WIRT_00002", isPlayer = true },
        new DialogLine { id = 2, nextId = 3, text = "ID_BEAMTER_00001" },
        new DialogLine { id = 3, nextId = 4, text = "ID_BEAMTER_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_WIRT_00003", isPlayer = true },
        new DialogLine { id = 4, nextId = 6, text = "ID_WIRT_00004", isPlayer = true },
        new DialogLine { id = 4, nextId = 9, text = "ID_WIRT_00005", isPlayer = true },
        new DialogLine { id = 4, nextId = 11, text = "ID_WIRT_00006", isPlayer = true },
        new DialogLine { id = 4, nextId = -1, text = "ID_WIRT_00007", isPlayer = true },
        new DialogLine { id = 5, nextId = -1, text = "ID_BEAMTER_00003" },
        new DialogLine { id = 6, nextId = 7, text = "ID_BEAMTER_00004" },
        new DialogLine { id = 7, nextId = 8, text = "ID_BEAMTER_00005" },
        new DialogLine { id = 8, nextId = -1, text = "ID_BEAMTER_00006" },
        new DialogLine { id = 9, nextId = 10, text = "ID_BEAMTER_00007" },
        new DialogLine { id = 10, nextId = -1, text = "ID_BEAMTER_00008" },
        new DialogLine { id = 11, nextId = 12, text = "ID_BEAMTER_00009" },
        new DialogLine { id = 12, nextId = 13, text = "ID_BEAMTER_00010" },
        new DialogLine { id = 13, nextId = -3, text = "ID_BEAMTER_00011" },
    };
    /// <summary>
    /// The longest table, with choice steps at ids 1, 6, 8, 14, 22, 33 and 38 and endings -1
    /// through -6. Entries are not strictly ordered (24 comes before 23) and no entry has id 31, so
    /// an index never stands in for an id. Id 5 holds three non-player lines that all lead to 6,
    /// and choosing among them is left to whatever reads the table. Traced: 0, 1, then
    /// ID_WIRT_00101 leads to 4, 5, 6; ID_WIRT_00103 leads to 7, 8; ID_WIRT_00106 runs 10 through
    /// 14; ID_WIRT_00110 then ends with -3 via 16. At 33, two options end with -1 and one leads to
    /// 34 and then -6.
    /// </summary>
    public static DialogLine[] dialogSchatten = new DialogLine[]
    {
        new DialogLine { nextId = 1, text = "ID_SCHATTEN_00000" },
        new DialogLine { id = 1, nextId = 2, text = "ID_WIRT_00100", isPlayer = true },
        new DialogLine { id = 1, nextId = 4, text = "ID_WIRT_00101", isPlayer = true },
        new DialogLine { id = 1, nextId = 3, text = "ID_WIRT_00102", isPlayer = true },
        new DialogLine { id = 2, nextId = -1, text = "ID_SCHATTEN_00001" },
        new DialogLine { id = 3, nextId = -1, text = "ID_SCHATTEN_00002" },
        new DialogLine { id = 4, nextId = 5, text = "ID_SCHATTEN_00003" },
        new DialogLine { id = 5, nextId = 6, text = "ID_SCHATTEN_00004" },
        new DialogLine { id = 5, nextId = 6, text = "ID_SCHATTEN_00005" },
        new DialogLine { id = 5, nextId = 6, text = "ID_SCHATTEN_00006" },
        new DialogLine { id = 6, nextId = 7, text = "ID_WIRT_00103", isPlayer = true },
        new DialogLine { id = 6, nextId = 21, text = "ID_WIRT_00104", isPlayer = true },
        new DialogLine { id = 6, nextId = 35, text = "ID_WIRT_00105", isPlayer = true },
        new DialogLine { id = 7, nextId = 8, text = "ID_SCHATTEN_00007" },
        new DialogLine { id = 8, nextId = 10, text = "ID_WIRT_00106", isPlayer = true },
        new DialogLine { id = 8, nextId = 18, text = "ID_WIRT_00107", isPlayer = true },
        new DialogLine { id = 8, nextId = 9, text = "ID_WIRT_00108", isPlayer = true },
        new DialogLine { id = 9, nextId = -1, text = "ID_SCHATTEN_00008" },
        new DialogLine { id = 10, nextId = 11, text = "ID_SCHATTEN_00009" },
        new DialogLine { id = 11, nextId = 12, text = "ID_SCHATTEN_00010" },
        new DialogLine { id = 12, nextId = 13, text = "ID_SCHATTEN_00011" },
        new DialogLine { id = 13, nextId = 14, text = "ID_SCHATTEN_00012" },
        new DialogLine { id = 14, nextId = 15, text = "ID_WIRT_00109", isPlayer = true },
        new DialogLine { id = 14, nextId = 16, text = "ID_WIRT_00110", isPlayer = true },
        new DialogLine { id = 14, nextId = 17, text = "ID_WIRT_00111", isPlayer = true },
        new DialogLine { id = 15, nextId = -2, text = "ID_SCHATTEN_00013" },
        new DialogLine { id = 16, nextId = -3, text = "ID_SCHATTEN_00014" },
        new DialogLine { id = 17, nextId = -4, text = "ID_SCHATTEN_00015" },
        new DialogLine { id = 18, nextId = 19, text = "ID_SCHATTEN_00016" },
        new DialogLine { id = 19, nextId = 20, text = "ID_WIRT_00112", isPlayer = true },
        new DialogLine { id = 20, nextId = -5, text = "ID_SCHATTEN_00017" },
        new DialogLine { id = 21, nextId = 22, text = "ID_SCHATTEN_00018" },
        new DialogLine { id = 22, nextId = 23, text = "ID_WIRT_00113", isPlayer = true },
        new DialogLine { id = 22, nextId = 24, text = "ID_WIRT_00114", isPlayer = true },
        new DialogLine { id = 24, nextId = -1, text = "ID_SCHATTEN_00019" },
        new DialogLine { id = 23, nextId = 25, text = "ID_SCHATTEN_00020" },
        new DialogLine { id = 25, nextId = 26, text = "ID_SCHATTEN_00021" },
        new DialogLine { id = 26, nextId = 27, text = "ID_SCHATTEN_00022" },
        new DialogLine { id = 27, nextId = 28, text = "ID_SCHATTEN_00023" },
        new DialogLine { id = 28, nextId = 29, text = "ID_WIRT_00115", isPlayer = true },
        new DialogLine { id = 29, nextId = 30, text = "ID_SCHATTEN_00024" },
        new DialogLine { id = 30, nextId = 32, text = "ID_WIRT_00116", isPlayer = true },
        new DialogLine { id = 32, nextId = 33, text = "ID_SCHATTEN_00025" },
        new DialogLine { id = 33, nextId = -1, text = "ID_WIRT_00117", isPlayer = true },
        new DialogLine { id = 33, nextId = 34, text = "ID_WIRT_00118", isPlayer = true },
        new DialogLine { id = 33, nextId = -1, text = "ID_WIRT_00114", isPlayer = true },
        new DialogLine { id = 34, nextId = -6, text = "ID_SCHATTEN_00026" },
        new DialogLine { id = 35, nextId = 36, text = "ID_SCHATTEN_00027" },
        new DialogLine { id = 36, nextId = 37, text = "ID_SCHATTEN_00028" },
        new DialogLine { id = 37, nextId = 38, text = "ID_SCHATTEN_00029" },
        new DialogLine { id = 38, nextId = 39, text = "ID_WIRT_00119", isPlayer = true },
        new DialogLine { id = 38, nextId = 41, text = "ID_WIRT_00120", isPlayer = true },
        new DialogLine { id = 38, nextId = -1, text = "ID_WIRT_00121", isPlayer = true },
        new DialogLine { id = 39, nextId = 40, text = "ID_SCHATTEN_00030" },
        new DialogLine { id = 40, nextId = -1, text = "ID_SCHATTEN_00031" },
        new DialogLine { id = 41, nextId = -1, text = "ID_SCHATTEN_00032" },
    };
}
