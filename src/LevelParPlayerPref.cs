/*
 * Copies saved par values from older PlayerPrefs key names to a lettered naming scheme, and writes
 * a fixed table of par values under keys ending in "actualPAR". ConvertHolesPar reads each old key
 * and, only if it exists, writes its integer to the matching HoleA1PAR…HoleI9PAR key.
 * SetPlayerPrefs writes every "actualPAR" key unconditionally, every time it is called. The two
 * methods share nothing but the PlayerPrefs store, and their key sets never overlap ("PAR" versus
 * "actualPAR" suffixes), so neither overwrites the other's output and they can be called in either
 * order.
 */
using UnityEngine;

/// <summary>
/// Both methods are static, so a caller can run them through the class name without this component
/// being attached to any GameObject; deriving from MonoBehaviour only supplies the inherited print
/// used at the end of SetPlayerPrefs.
/// </summary>
public class LevelParPlayerPref : MonoBehaviour
{

    /// <summary>
    /// Maps nine old key families onto lettered groups A to I, nine holes each, for 81 guarded
    /// copies: "practice" to A, "FREE" to B, then the single letters a through g to C through I.
    /// For example, Hole3bPAR = 5 makes HoleD3PAR 5; if Hole3bPAR is absent, HoleD3PAR keeps
    /// whatever it held, or stays absent. Old keys are never deleted, so a later call copies them
    /// again and replaces any newer value under the lettered key. Nothing here calls
    /// PlayerPrefs.Save, so persistence depends on Unity's own flush or a Save elsewhere.
    /// </summary>
    public static void ConvertHolesPar()
    {
        // Group A takes its values from the "practice" keys. The HasKey guard on each line keeps a
        // missing old key from writing GetInt's default of 0 over the new key.
        if (PlayerPrefs.HasKey("Hole1practicePAR")) { PlayerPrefs.SetInt("HoleA1PAR", PlayerPrefs.GetInt("Hole1practicePAR")); }
        if (PlayerPrefs.HasKey("Hole2practicePAR")) { PlayerPrefs.SetInt("HoleA2PAR", PlayerPrefs.GetInt("Hole2practicePAR")); }
        if (PlayerPrefs.HasKey("Hole3practicePAR")) { PlayerPrefs.SetInt("HoleA3PAR", PlayerPrefs.GetInt("Hole3practicePAR")); }
        if (PlayerPrefs.HasKey("Hole4practicePAR")) { PlayerPrefs.SetInt("HoleA4PAR", PlayerPrefs.GetInt("Hole4practicePAR")); }
        if (PlayerPrefs.HasKey("Hole5practicePAR")) { PlayerPrefs.SetInt("HoleA5PAR", PlayerPrefs.GetInt("Hole5practicePAR")); }
        if (PlayerPrefs.HasKey("Hole6practicePAR")) { PlayerPrefs.SetInt("HoleA6PAR", PlayerPrefs.GetInt("Hole6practicePAR")); }
        if (PlayerPrefs.HasKey("Hole7practicePAR")) { PlayerPrefs.SetInt("HoleA7PAR", PlayerPrefs.GetInt("Hole7practicePAR")); }
        if (PlayerPrefs.HasKey("Hole8practicePAR")) { PlayerPrefs.SetInt("HoleA8PAR", PlayerPrefs.GetInt("Hole8practicePAR")); }
        if (PlayerPrefs.HasKey("Hole9practicePAR")) { PlayerPrefs.SetInt("HoleA9PAR", PlayerPrefs.GetInt("Hole9practicePAR")); }
        // Group B reads the "FREE" keys; the middle of the key is upper case, and PlayerPrefs keys
        // must match exactly, so a key spelled in another case would not be found by this check.
        if (PlayerPrefs.HasKey("Hole1FREEPAR")) { PlayerPrefs.SetInt("HoleB1PAR", PlayerPrefs.GetInt("Hole1FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole2FREEPAR")) { PlayerPrefs.SetInt("HoleB2PAR", PlayerPrefs.GetInt("Hole2FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole3FREEPAR")) { PlayerPrefs.SetInt("HoleB3PAR", PlayerPrefs.GetInt("Hole3FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole4FREEPAR")) { PlayerPrefs.SetInt("HoleB4PAR", PlayerPrefs.GetInt("Hole4FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole5FREEPAR")) { PlayerPrefs.SetInt("HoleB5PAR", PlayerPrefs.GetInt("Hole5FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole6FREEPAR")) { PlayerPrefs.SetInt("HoleB6PAR", PlayerPrefs.GetInt("Hole6FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole7FREEPAR")) { PlayerPrefs.SetInt("HoleB7PAR", PlayerPrefs.GetInt("Hole7FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole8FREEPAR")) { PlayerPrefs.SetInt("HoleB8PAR", PlayerPrefs.GetInt("Hole8FREEPAR")); }
        if (PlayerPrefs.HasKey("Hole9FREEPAR")) { PlayerPrefs.SetInt("HoleB9PAR", PlayerPrefs.GetInt("Hole9FREEPAR")); }
        // From here on each group's old key puts a single lower-case letter after the hole number:
        // "a" feeds C, and each later letter feeds the next upper-case letter.
        if (PlayerPrefs.HasKey("Hole1aPAR")) { PlayerPrefs.SetInt("HoleC1PAR", PlayerPrefs.GetInt("Hole1aPAR")); }
        if (PlayerPrefs.HasKey("Hole2aPAR")) { PlayerPrefs.SetInt("HoleC2PAR", PlayerPrefs.GetInt("Hole2aPAR")); }
        if (PlayerPrefs.HasKey("Hole3aPAR")) { PlayerPrefs.SetInt("HoleC3PAR", PlayerPrefs.GetInt("Hole3aPAR")); }
        if (PlayerPrefs.HasKey("Hole4aPAR")) { PlayerPrefs.SetInt("HoleC4PAR", PlayerPrefs.GetInt("Hole4aPAR")); }
        if (PlayerPrefs.HasKey("Hole5aPAR")) { PlayerPrefs.SetInt("HoleC5PAR", PlayerPrefs.GetInt("Hole5aPAR")); }
        if (PlayerPrefs.HasKey("Hole6aPAR")) { PlayerPrefs.SetInt("HoleC6PAR", PlayerPrefs.GetInt("Hole6aPAR")); }
        if (PlayerPrefs.HasKey("Hole7aPAR")) { PlayerPrefs.SetInt("HoleC7PAR", PlayerPrefs.GetInt("Hole7aPAR")); }
        if (PlayerPrefs.HasKey("Hole8aPAR")) { PlayerPrefs.SetInt("HoleC8PAR", PlayerPrefs.GetInt("Hole8aPAR")); }
        if (PlayerPrefs.HasKey("Hole9aPAR")) { PlayerPrefs.SetInt("HoleC9PAR", PlayerPrefs.GetInt("Hole9aPAR")); }
        // Old "b" keys feed group D; as in every line here, the hole number stays the same on both
        // sides, so Hole7bPAR goes only to HoleD7PAR.
        if (PlayerPrefs.HasKey("Hole1bPAR")) { PlayerPrefs.SetInt("HoleD1PAR", PlayerPrefs.GetInt("Hole1bPAR")); }
        if (PlayerPrefs.HasKey("Hole2bPAR")) { PlayerPrefs.SetInt("HoleD2PAR", PlayerPrefs.GetInt("Hole2bPAR")); }
        if (PlayerPrefs.HasKey("Hole3bPAR")) { PlayerPrefs.SetInt("HoleD3PAR", PlayerPrefs.GetInt("Hole3bPAR")); }
        if (PlayerPrefs.HasKey("Hole4bPAR")) { PlayerPrefs.SetInt("HoleD4PAR", PlayerPrefs.GetInt("Hole4bPAR")); }
        if (PlayerPrefs.HasKey("Hole5bPAR")) { PlayerPrefs.SetInt("HoleD5PAR", PlayerPrefs.GetInt("Hole5bPAR")); }
        if (PlayerPrefs.HasKey("Hole6bPAR")) { PlayerPrefs.SetInt("HoleD6PAR", PlayerPrefs.GetInt("Hole6bPAR")); }
        if (PlayerPrefs.HasKey("Hole7bPAR")) { PlayerPrefs.SetInt("HoleD7PAR", PlayerPrefs.GetInt("Hole7bPAR")); }
        if (PlayerPrefs.HasKey("Hole8bPAR")) { PlayerPrefs.SetInt("HoleD8PAR", PlayerPrefs.GetInt("Hole8bPAR")); }
        if (PlayerPrefs.HasKey("Hole9bPAR")) { PlayerPrefs.SetInt("HoleD9PAR", PlayerPrefs.GetInt("Hole9bPAR")); }
        // Old "c" keys feed group E. Each line stands alone, so a save holding only some of the
        // nine holes copies just those and leaves the others untouched.
        if (PlayerPrefs.HasKey("Hole1cPAR")) { PlayerPrefs.SetInt("HoleE1PAR", PlayerPrefs.GetInt("Hole1cPAR")); }
        if (PlayerPrefs.HasKey("Hole2cPAR")) { PlayerPrefs.SetInt("HoleE2PAR", PlayerPrefs.GetInt("Hole2cPAR")); }
        if (PlayerPrefs.HasKey("Hole3cPAR")) { PlayerPrefs.SetInt("HoleE3PAR", PlayerPrefs.GetInt("Hole3cPAR")); }
        if (PlayerPrefs.HasKey("Hole4cPAR")) { PlayerPrefs.SetInt("HoleE4PAR", PlayerPrefs.GetInt("Hole4cPAR")); }
        if (PlayerPrefs.HasKey("Hole5cPAR")) { PlayerPrefs.SetInt("HoleE5PAR", PlayerPrefs.GetInt("Hole5cPAR")); }
        if (PlayerPrefs.HasKey("Hole6cPAR")) { PlayerPrefs.SetInt("HoleE6PAR", PlayerPrefs.GetInt("Hole6cPAR")); }
        if (PlayerPrefs.HasKey("Hole7cPAR")) { PlayerPrefs.SetInt("HoleE7PAR", PlayerPrefs.GetInt("Hole7cPAR")); }
        if (PlayerPrefs.HasKey("Hole8cPAR")) { PlayerPrefs.SetInt("HoleE8PAR", PlayerPrefs.GetInt("Hole8cPAR")); }
        if (PlayerPrefs.HasKey("Hole9cPAR")) { PlayerPrefs.SetInt("HoleE9PAR", PlayerPrefs.GetInt("Hole9cPAR")); }
        // Old "d" keys feed group F. Reading and writing happen in one expression per line, so the
        // value copied is whatever the old key holds at that moment.
        if (PlayerPrefs.HasKey("Hole1dPAR")) { PlayerPrefs.SetInt("HoleF1PAR", PlayerPrefs.GetInt("Hole1dPAR")); }
        if (PlayerPrefs.HasKey("Hole2dPAR")) { PlayerPrefs.SetInt("HoleF2PAR", PlayerPrefs.GetInt("Hole2dPAR")); }
        if (PlayerPrefs.HasKey("Hole3dPAR")) { PlayerPrefs.SetInt("HoleF3PAR", PlayerPrefs.GetInt("Hole3dPAR")); }
        if (PlayerPrefs.HasKey("Hole4dPAR")) { PlayerPrefs.SetInt("HoleF4PAR", PlayerPrefs.GetInt("Hole4dPAR")); }
        if (PlayerPrefs.HasKey("Hole5dPAR")) { PlayerPrefs.SetInt("HoleF5PAR", PlayerPrefs.GetInt("Hole5dPAR")); }
        if (PlayerPrefs.HasKey("Hole6dPAR")) { PlayerPrefs.SetInt("HoleF6PAR", PlayerPrefs.GetInt("Hole6dPAR")); }
        if (PlayerPrefs.HasKey("Hole7dPAR")) { PlayerPrefs.SetInt("HoleF7PAR", PlayerPrefs.GetInt("Hole7dPAR")); }
        if (PlayerPrefs.HasKey("Hole8dPAR")) { PlayerPrefs.SetInt("HoleF8PAR", PlayerPrefs.GetInt("Hole8dPAR")); }
        if (PlayerPrefs.HasKey("Hole9dPAR")) { PlayerPrefs.SetInt("HoleF9PAR", PlayerPrefs.GetInt("Hole9dPAR")); }
        // Old "e" keys feed group G, following the same offset of two letters between the old
        // lower-case suffix and the new upper-case group letter.
        if (PlayerPrefs.HasKey("Hole1ePAR")) { PlayerPrefs.SetInt("HoleG1PAR", PlayerPrefs.GetInt("Hole1ePAR")); }
        if (PlayerPrefs.HasKey("Hole2ePAR")) { PlayerPrefs.SetInt("HoleG2PAR", PlayerPrefs.GetInt("Hole2ePAR")); }
        if (PlayerPrefs.HasKey("Hole3ePAR")) { PlayerPrefs.SetInt("HoleG3PAR", PlayerPrefs.GetInt("Hole3ePAR")); }
        if (PlayerPrefs.HasKey("Hole4ePAR")) { PlayerPrefs.SetInt("HoleG4PAR", PlayerPrefs.GetInt("Hole4ePAR")); }
        if (PlayerPrefs.HasKey("Hole5ePAR")) { PlayerPrefs.SetInt("HoleG5PAR", PlayerPrefs.GetInt("Hole5ePAR")); }
        if (PlayerPrefs.HasKey("Hole6ePAR")) { PlayerPrefs.SetInt("HoleG6PAR", PlayerPrefs.GetInt("Hole6ePAR")); }
        if (PlayerPrefs.HasKey("Hole7ePAR")) { PlayerPrefs.SetInt("HoleG7PAR", PlayerPrefs.GetInt("Hole7ePAR")); }
        if (PlayerPrefs.HasKey("Hole8ePAR")) { PlayerPrefs.SetInt("HoleG8PAR", PlayerPrefs.GetInt("Hole8ePAR")); }
        if (PlayerPrefs.HasKey("Hole9ePAR")) { PlayerPrefs.SetInt("HoleG9PAR", PlayerPrefs.GetInt("Hole9ePAR")); }
        // Old "f" keys feed group H. Changing the mapping means editing both key strings on a
        // line; the copy logic itself carries no other knowledge of the scheme.
        if (PlayerPrefs.HasKey("Hole1fPAR")) { PlayerPrefs.SetInt("HoleH1PAR", PlayerPrefs.GetInt("Hole1fPAR")); }
        if (PlayerPrefs.HasKey("Hole2fPAR")) { PlayerPrefs.SetInt("HoleH2PAR", PlayerPrefs.GetInt("Hole2fPAR")); }
        if (PlayerPrefs.HasKey("Hole3fPAR")) { PlayerPrefs.SetInt("HoleH3PAR", PlayerPrefs.GetInt("Hole3fPAR")); }
        if (PlayerPrefs.HasKey("Hole4fPAR")) { PlayerPrefs.SetInt("HoleH4PAR", PlayerPrefs.GetInt("Hole4fPAR")); }
        if (PlayerPrefs.HasKey("Hole5fPAR")) { PlayerPrefs.SetInt("HoleH5PAR", PlayerPrefs.GetInt("Hole5fPAR")); }
        if (PlayerPrefs.HasKey("Hole6fPAR")) { PlayerPrefs.SetInt("HoleH6PAR", PlayerPrefs.GetInt("Hole6fPAR")); }
        if (PlayerPrefs.HasKey("Hole7fPAR")) { PlayerPrefs.SetInt("HoleH7PAR", PlayerPrefs.GetInt("Hole7fPAR")); }
        if (PlayerPrefs.HasKey("Hole8fPAR")) { PlayerPrefs.SetInt("HoleH8PAR", PlayerPrefs.GetInt("Hole8fPAR")); }
        if (PlayerPrefs.HasKey("Hole9fPAR")) { PlayerPrefs.SetInt("HoleH9PAR", PlayerPrefs.GetInt("Hole9fPAR")); }
        if (PlayerPrefs.HasKey("Hole1gPAR")) { PlayerPrefs.SetInt("HoleI1PAR", PlayerPrefs.GetInt("Hole1gPAR")); }
        if (PlayerPrefs.HasKey("Hole2gPAR")) { PlayerPrefs.SetInt("HoleI2PAR", PlayerPrefs.GetInt("Hole2gPAR")); }
        if (PlayerPrefs.HasKey("Hole3gPAR")) { PlayerPrefs.SetInt("HoleI3PAR", PlayerPrefs.GetInt("Hole3gPAR")); }
        if (PlayerPrefs.HasKey("Hole4gPAR")) { PlayerPrefs.SetInt("HoleI4PAR", PlayerPrefs.GetInt("Hole4gPAR")); }
        if (PlayerPrefs.HasKey("Hole5gPAR")) { PlayerPrefs.SetInt("HoleI5PAR", PlayerPrefs.GetInt("Hole5gPAR")); }
        if (PlayerPrefs.HasKey("Hole6gPAR")) { PlayerPrefs.SetInt("HoleI6PAR", PlayerPrefs.GetInt("Hole6gPAR")); }
        if (PlayerPrefs.HasKey("Hole7gPAR")) { PlayerPrefs.SetInt("HoleI7PAR", PlayerPrefs.GetInt("Hole7gPAR")); }
        if (PlayerPrefs.HasKey("Hole8gPAR")) { PlayerPrefs.SetInt("HoleI8PAR", PlayerPrefs.GetInt("Hole8gPAR")); }
        if (PlayerPrefs.HasKey("Hole9gPAR")) { PlayerPrefs.SetInt("HoleI9PAR", PlayerPrefs.GetInt("Hole9gPAR")); }

    }


    /// <summary>
    /// Writes 324 fixed integers: 81 keys in the "Hole" family and 81 each for "Easy", "Med" and
    /// "Hard" across groups A to I, holes 1 to 9. Each SetInt is unconditional, so every call
    /// resets all these keys to the table values, whatever they held before. Every value lies
    /// between 2 and 6. No Save call is made here either, so these writes persist only when
    /// PlayerPrefs is flushed.
    /// </summary>
    public static void SetPlayerPrefs()
    {
        // The "Hole" family, groups A to I, keyed like the targets of ConvertHolesPar but ending
        // in "actualPAR", so these writes never collide with the copied values. Group A's nine
        // values add up to 30, a quick check when editing a row.
        PlayerPrefs.SetInt("HoleA1actualPAR", 3);
        PlayerPrefs.SetInt("HoleA2actualPAR", 3);
        PlayerPrefs.SetInt("HoleA3actualPAR", 3);
        PlayerPrefs.SetInt("HoleA4actualPAR", 3);
        PlayerPrefs.SetInt("HoleA5actualPAR", 3);
        PlayerPrefs.SetInt("HoleA6actualPAR", 4);
        PlayerPrefs.SetInt("HoleA7actualPAR", 3);
        PlayerPrefs.SetInt("HoleA8actualPAR", 4);
        PlayerPrefs.SetInt("HoleA9actualPAR", 4);
        // Group B adds up to 36 (3+4+3+4+5+3+5+4+5); it is the first group here to use 5.
        PlayerPrefs.SetInt("HoleB1actualPAR", 3);
        PlayerPrefs.SetInt("HoleB2actualPAR", 4);
        PlayerPrefs.SetInt("HoleB3actualPAR", 3);
        PlayerPrefs.SetInt("HoleB4actualPAR", 4);
        PlayerPrefs.SetInt("HoleB5actualPAR", 5);
        PlayerPrefs.SetInt("HoleB6actualPAR", 3);
        PlayerPrefs.SetInt("HoleB7actualPAR", 5);
        PlayerPrefs.SetInt("HoleB8actualPAR", 4);
        PlayerPrefs.SetInt("HoleB9actualPAR", 5);
        // Group C adds up to 37.
        PlayerPrefs.SetInt("HoleC1actualPAR", 4);
        PlayerPrefs.SetInt("HoleC2actualPAR", 3);
        PlayerPrefs.SetInt("HoleC3actualPAR", 4);
        PlayerPrefs.SetInt("HoleC4actualPAR", 5);
        PlayerPrefs.SetInt("HoleC5actualPAR", 4);
        PlayerPrefs.SetInt("HoleC6actualPAR", 4);
        PlayerPrefs.SetInt("HoleC7actualPAR", 5);
        PlayerPrefs.SetInt("HoleC8actualPAR", 4);
        PlayerPrefs.SetInt("HoleC9actualPAR", 4);
        // Group D adds up to 40; its two 6 values sit on holes 5 and 9.
        PlayerPrefs.SetInt("HoleD1actualPAR", 4);
        PlayerPrefs.SetInt("HoleD2actualPAR", 4);
        PlayerPrefs.SetInt("HoleD3actualPAR", 4);
        PlayerPrefs.SetInt("HoleD4actualPAR", 4);
        PlayerPrefs.SetInt("HoleD5actualPAR", 6);
        PlayerPrefs.SetInt("HoleD6actualPAR", 4);
        PlayerPrefs.SetInt("HoleD7actualPAR", 4);
        PlayerPrefs.SetInt("HoleD8actualPAR", 4);
        PlayerPrefs.SetInt("HoleD9actualPAR", 6);
        // Group E adds up to 44, with seven of its nine holes set to 5 or 6.
        PlayerPrefs.SetInt("HoleE1actualPAR", 3);
        PlayerPrefs.SetInt("HoleE2actualPAR", 4);
        PlayerPrefs.SetInt("HoleE3actualPAR", 5);
        PlayerPrefs.SetInt("HoleE4actualPAR", 5);
        PlayerPrefs.SetInt("HoleE5actualPAR", 5);
        PlayerPrefs.SetInt("HoleE6actualPAR", 5);
        PlayerPrefs.SetInt("HoleE7actualPAR", 5);
        PlayerPrefs.SetInt("HoleE8actualPAR", 6);
        PlayerPrefs.SetInt("HoleE9actualPAR", 6);
        // Group F adds up to 40, the same total as group D, though the per-hole values differ.
        PlayerPrefs.SetInt("HoleF1actualPAR", 4);
        PlayerPrefs.SetInt("HoleF2actualPAR", 4);
        PlayerPrefs.SetInt("HoleF3actualPAR", 3);
        PlayerPrefs.SetInt("HoleF4actualPAR", 5);
        PlayerPrefs.SetInt("HoleF5actualPAR", 4);
        PlayerPrefs.SetInt("HoleF6actualPAR", 5);
        PlayerPrefs.SetInt("HoleF7actualPAR", 4);
        PlayerPrefs.SetInt("HoleF8actualPAR", 5);
        PlayerPrefs.SetInt("HoleF9actualPAR", 6);
        // Group G adds up to 45, the largest total among the "Hole" groups.
        PlayerPrefs.SetInt("HoleG1actualPAR", 4);
        PlayerPrefs.SetInt("HoleG2actualPAR", 5);
        PlayerPrefs.SetInt("HoleG3actualPAR", 5);
        PlayerPrefs.SetInt("HoleG4actualPAR", 4);
        PlayerPrefs.SetInt("HoleG5actualPAR", 5);
        PlayerPrefs.SetInt("HoleG6actualPAR", 6);
        PlayerPrefs.SetInt("HoleG7actualPAR", 6);
        PlayerPrefs.SetInt("HoleG8actualPAR", 4);
        PlayerPrefs.SetInt("HoleG9actualPAR", 6);
        // Group H adds up to 38; hole 9 drops to 3 after the 5s on holes 7 and 8.
        PlayerPrefs.SetInt("HoleH1actualPAR", 4);
        PlayerPrefs.SetInt("HoleH2actualPAR", 4);
        PlayerPrefs.SetInt("HoleH3actualPAR", 4);
        PlayerPrefs.SetInt("HoleH4actualPAR", 5);
        PlayerPrefs.SetInt("HoleH5actualPAR", 4);
        PlayerPrefs.SetInt("HoleH6actualPAR", 4);
        PlayerPrefs.SetInt("HoleH7actualPAR", 5);
        PlayerPrefs.SetInt("HoleH8actualPAR", 5);
        PlayerPrefs.SetInt("HoleH9actualPAR", 3);
        PlayerPrefs.SetInt("HoleI1actualPAR", 5);
        PlayerPrefs.SetInt("HoleI2actualPAR", 4);
        PlayerPrefs.SetInt("HoleI3actualPAR", 4);
        PlayerPrefs.SetInt("HoleI4actualPAR", 5);
        PlayerPrefs.SetInt("HoleI5actualPAR", 4);
        PlayerPrefs.SetInt("HoleI6actualPAR", 4);
        PlayerPrefs.SetInt("HoleI7actualPAR", 5);
        PlayerPrefs.SetInt("HoleI8actualPAR", 6);
        PlayerPrefs.SetInt("HoleI9actualPAR", 5);


        // Groups A to C of the "Easy", "Med" and "Hard" families are written in that order and
        // every one of their 81 keys gets 2, so each group of nine adds up to 18. A reader
        // comparing difficulties by these keys finds no difference in groups A to C.
        PlayerPrefs.SetInt("EasyA1actualPAR", 2);
        PlayerPrefs.SetInt("EasyA2actualPAR", 2);
        PlayerPrefs.SetInt("EasyA3actualPAR", 2);
        PlayerPrefs.SetInt("EasyA4actualPAR", 2);
        PlayerPrefs.SetInt("EasyA5actualPAR", 2);
        PlayerPrefs.SetInt("EasyA6actualPAR", 2);
        PlayerPrefs.SetInt("EasyA7actualPAR", 2);
        PlayerPrefs.SetInt("EasyA8actualPAR", 2);
        PlayerPrefs.SetInt("EasyA9actualPAR", 2);
        PlayerPrefs.SetInt("EasyB1actualPAR", 2);
        PlayerPrefs.SetInt("EasyB2actualPAR", 2);
        PlayerPrefs.SetInt("EasyB3actualPAR", 2);
        PlayerPrefs.SetInt("EasyB4actualPAR", 2);
        PlayerPrefs.SetInt("EasyB5actualPAR", 2);
        PlayerPrefs.SetInt("EasyB6actualPAR", 2);
        PlayerPrefs.SetInt("EasyB7actualPAR", 2);
        PlayerPrefs.SetInt("EasyB8actualPAR", 2);
        PlayerPrefs.SetInt("EasyB9actualPAR", 2);
        PlayerPrefs.SetInt("EasyC1actualPAR", 2);
        PlayerPrefs.SetInt("EasyC2actualPAR", 2);
        PlayerPrefs.SetInt("EasyC3actualPAR", 2);
        PlayerPrefs.SetInt("EasyC4actualPAR", 2);
        PlayerPrefs.SetInt("EasyC5actualPAR", 2);
        PlayerPrefs.SetInt("EasyC6actualPAR", 2);
        PlayerPrefs.SetInt("EasyC7actualPAR", 2);
        PlayerPrefs.SetInt("EasyC8actualPAR", 2);
        PlayerPrefs.SetInt("EasyC9actualPAR", 2);
        // The "Med" A to C groups repeat the same value of 2 on every hole, matching the "Easy"
        // block above.
        PlayerPrefs.SetInt("MedA1actualPAR", 2);
        PlayerPrefs.SetInt("MedA2actualPAR", 2);
        PlayerPrefs.SetInt("MedA3actualPAR", 2);
        PlayerPrefs.SetInt("MedA4actualPAR", 2);
        PlayerPrefs.SetInt("MedA5actualPAR", 2);
        PlayerPrefs.SetInt("MedA6actualPAR", 2);
        PlayerPrefs.SetInt("MedA7actualPAR", 2);
        PlayerPrefs.SetInt("MedA8actualPAR", 2);
        PlayerPrefs.SetInt("MedA9actualPAR", 2);
        PlayerPrefs.SetInt("MedB1actualPAR", 2);
        PlayerPrefs.SetInt("MedB2actualPAR", 2);
        PlayerPrefs.SetInt("MedB3actualPAR", 2);
        PlayerPrefs.SetInt("MedB4actualPAR", 2);
        PlayerPrefs.SetInt("MedB5actualPAR", 2);
        PlayerPrefs.SetInt("MedB6actualPAR", 2);
        PlayerPrefs.SetInt("MedB7actualPAR", 2);
        PlayerPrefs.SetInt("MedB8actualPAR", 2);
        PlayerPrefs.SetInt("MedB9actualPAR", 2);
        PlayerPrefs.SetInt("MedC1actualPAR", 2);
        PlayerPrefs.SetInt("MedC2actualPAR", 2);
        PlayerPrefs.SetInt("MedC3actualPAR", 2);
        PlayerPrefs.SetInt("MedC4actualPAR", 2);
        PlayerPrefs.SetInt("MedC5actualPAR", 2);
        PlayerPrefs.SetInt("MedC6actualPAR", 2);
        PlayerPrefs.SetInt("MedC7actualPAR", 2);
        PlayerPrefs.SetInt("MedC8actualPAR", 2);
        PlayerPrefs.SetInt("MedC9actualPAR", 2);
        // The "Hard" A to C groups also get 2 everywhere, finishing the uniform block of 81 keys
        // before the mixed values start.
        PlayerPrefs.SetInt("HardA1actualPAR", 2);
        PlayerPrefs.SetInt("HardA2actualPAR", 2);
        PlayerPrefs.SetInt("HardA3actualPAR", 2);
        PlayerPrefs.SetInt("HardA4actualPAR", 2);
        PlayerPrefs.SetInt("HardA5actualPAR", 2);
        PlayerPrefs.SetInt("HardA6actualPAR", 2);
        PlayerPrefs.SetInt("HardA7actualPAR", 2);
        PlayerPrefs.SetInt("HardA8actualPAR", 2);
        PlayerPrefs.SetInt("HardA9actualPAR", 2);
        PlayerPrefs.SetInt("HardB1actualPAR", 2);
        PlayerPrefs.SetInt("HardB2actualPAR", 2);
        PlayerPrefs.SetInt("HardB3actualPAR", 2);
        PlayerPrefs.SetInt("HardB4actualPAR", 2);
        PlayerPrefs.SetInt("HardB5actualPAR", 2);
        PlayerPrefs.SetInt("HardB6actualPAR", 2);
        PlayerPrefs.SetInt("HardB7actualPAR", 2);
        PlayerPrefs.SetInt("HardB8actualPAR", 2);
        PlayerPrefs.SetInt("HardB9actualPAR", 2);
        PlayerPrefs.SetInt("HardC1actualPAR", 2);
        PlayerPrefs.SetInt("HardC2actualPAR", 2);
        PlayerPrefs.SetInt("HardC3actualPAR", 2);
        PlayerPrefs.SetInt("HardC4actualPAR", 2);
        PlayerPrefs.SetInt("HardC5actualPAR", 2);
        PlayerPrefs.SetInt("HardC6actualPAR", 2);
        PlayerPrefs.SetInt("HardC7actualPAR", 2);
        PlayerPrefs.SetInt("HardC8actualPAR", 2);
        PlayerPrefs.SetInt("HardC9actualPAR", 2);

        // Groups D to F use mixed values from 2 to 6, written family by family: "Easy" first, then
        // "Med", then "Hard". "Easy" group D adds up to 31 (3+5+3+3+4+3+3+4+3).
        PlayerPrefs.SetInt("EasyD1actualPAR", 3);
        PlayerPrefs.SetInt("EasyD2actualPAR", 5);
        PlayerPrefs.SetInt("EasyD3actualPAR", 3);
        PlayerPrefs.SetInt("EasyD4actualPAR", 3);
        PlayerPrefs.SetInt("EasyD5actualPAR", 4);
        PlayerPrefs.SetInt("EasyD6actualPAR", 3);
        PlayerPrefs.SetInt("EasyD7actualPAR", 3);
        PlayerPrefs.SetInt("EasyD8actualPAR", 4);
        PlayerPrefs.SetInt("EasyD9actualPAR", 3);
        PlayerPrefs.SetInt("EasyE1actualPAR", 3);
        PlayerPrefs.SetInt("EasyE2actualPAR", 4);
        PlayerPrefs.SetInt("EasyE3actualPAR", 3);
        PlayerPrefs.SetInt("EasyE4actualPAR", 4);
        PlayerPrefs.SetInt("EasyE5actualPAR", 3);
        PlayerPrefs.SetInt("EasyE6actualPAR", 3);
        PlayerPrefs.SetInt("EasyE7actualPAR", 3);
        PlayerPrefs.SetInt("EasyE8actualPAR", 3);
        PlayerPrefs.SetInt("EasyE9actualPAR", 4);
        PlayerPrefs.SetInt("EasyF1actualPAR", 3);
        PlayerPrefs.SetInt("EasyF2actualPAR", 4);
        PlayerPrefs.SetInt("EasyF3actualPAR", 3);
        PlayerPrefs.SetInt("EasyF4actualPAR", 4);
        PlayerPrefs.SetInt("EasyF5actualPAR", 3);
        PlayerPrefs.SetInt("EasyF6actualPAR", 5);
        PlayerPrefs.SetInt("EasyF7actualPAR", 3);
        PlayerPrefs.SetInt("EasyF8actualPAR", 5);
        PlayerPrefs.SetInt("EasyF9actualPAR", 4);
        // The "Med" D to F groups use only 3, 4 and 5; group F sets every hole to 3, so it adds up
        // to 27.
        PlayerPrefs.SetInt("MedD1actualPAR", 3);
        PlayerPrefs.SetInt("MedD2actualPAR", 4);
        PlayerPrefs.SetInt("MedD3actualPAR", 3);
        PlayerPrefs.SetInt("MedD4actualPAR", 4);
        PlayerPrefs.SetInt("MedD5actualPAR", 3);
        PlayerPrefs.SetInt("MedD6actualPAR", 3);
        PlayerPrefs.SetInt("MedD7actualPAR", 3);
        PlayerPrefs.SetInt("MedD8actualPAR", 4);
        PlayerPrefs.SetInt("MedD9actualPAR", 3);
        PlayerPrefs.SetInt("MedE1actualPAR", 3);
        PlayerPrefs.SetInt("MedE2actualPAR", 4);
        PlayerPrefs.SetInt("MedE3actualPAR", 3);
        PlayerPrefs.SetInt("MedE4actualPAR", 4);
        PlayerPrefs.SetInt("MedE5actualPAR", 5);
        PlayerPrefs.SetInt("MedE6actualPAR", 3);
        PlayerPrefs.SetInt("MedE7actualPAR", 4);
        PlayerPrefs.SetInt("MedE8actualPAR", 5);
        PlayerPrefs.SetInt("MedE9actualPAR", 3);
        PlayerPrefs.SetInt("MedF1actualPAR", 3);
        PlayerPrefs.SetInt("MedF2actualPAR", 4);
        PlayerPrefs.SetInt("MedF3actualPAR", 3);
        PlayerPrefs.SetInt("MedF4actualPAR", 4);
        PlayerPrefs.SetInt("MedF5actualPAR", 3);
        PlayerPrefs.SetInt("MedF6actualPAR", 3);
        PlayerPrefs.SetInt("MedF7actualPAR", 3);
        PlayerPrefs.SetInt("MedF8actualPAR", 3);
        PlayerPrefs.SetInt("MedF9actualPAR", 3);
        // The "Hard" D to F groups range more widely, from 2 up to 6; group D holds a 6 on hole 4
        // and group F holds one on hole 6.
        PlayerPrefs.SetInt("HardD1actualPAR", 4);
        PlayerPrefs.SetInt("HardD2actualPAR", 3);
        PlayerPrefs.SetInt("HardD3actualPAR", 5);
        PlayerPrefs.SetInt("HardD4actualPAR", 6);
        PlayerPrefs.SetInt("HardD5actualPAR", 3);
        PlayerPrefs.SetInt("HardD6actualPAR", 3);
        PlayerPrefs.SetInt("HardD7actualPAR", 4);
        PlayerPrefs.SetInt("HardD8actualPAR", 4);
        PlayerPrefs.SetInt("HardD9actualPAR", 4);
        PlayerPrefs.SetInt("HardE1actualPAR", 4);
        PlayerPrefs.SetInt("HardE2actualPAR", 3);
        PlayerPrefs.SetInt("HardE3actualPAR", 5);
        PlayerPrefs.SetInt("HardE4actualPAR", 3);
        PlayerPrefs.SetInt("HardE5actualPAR", 4);
        PlayerPrefs.SetInt("HardE6actualPAR", 3);
        PlayerPrefs.SetInt("HardE7actualPAR", 3);
        PlayerPrefs.SetInt("HardE8actualPAR", 3);
        PlayerPrefs.SetInt("HardE9actualPAR", 3);
        PlayerPrefs.SetInt("HardF1actualPAR", 3);
        PlayerPrefs.SetInt("HardF2actualPAR", 4);
        PlayerPrefs.SetInt("HardF3actualPAR", 3);
        // Holes 4, 5 and 9 of "Hard" group F get 2, so a 2 also appears outside the uniform A to C
        // block; the value alone does not mark which block a key belongs to.
        PlayerPrefs.SetInt("HardF4actualPAR", 2);
        PlayerPrefs.SetInt("HardF5actualPAR", 2);
        PlayerPrefs.SetInt("HardF6actualPAR", 6);
        PlayerPrefs.SetInt("HardF7actualPAR", 3);
        PlayerPrefs.SetInt("HardF8actualPAR", 4);
        PlayerPrefs.SetInt("HardF9actualPAR", 2);

        PlayerPrefs.SetInt("EasyG1actualPAR", 3);
        PlayerPrefs.SetInt("EasyG2actualPAR", 3);
        PlayerPrefs.SetInt("EasyG3actualPAR", 5);
        PlayerPrefs.SetInt("EasyG4actualPAR", 3);
        PlayerPrefs.SetInt("EasyG5actualPAR", 5);
        PlayerPrefs.SetInt("EasyG6actualPAR", 4);
        PlayerPrefs.SetInt("EasyG7actualPAR", 3);
        PlayerPrefs.SetInt("EasyG8actualPAR", 4);
        PlayerPrefs.SetInt("EasyG9actualPAR", 5);
        PlayerPrefs.SetInt("EasyH1actualPAR", 3);
        PlayerPrefs.SetInt("EasyH2actualPAR", 5);
        PlayerPrefs.SetInt("EasyH3actualPAR", 4);
        PlayerPrefs.SetInt("EasyH4actualPAR", 3);
        PlayerPrefs.SetInt("EasyH5actualPAR", 6);
        PlayerPrefs.SetInt("EasyH6actualPAR", 4);
        PlayerPrefs.SetInt("EasyH7actualPAR", 4);
        PlayerPrefs.SetInt("EasyH8actualPAR", 3);
        PlayerPrefs.SetInt("EasyH9actualPAR", 3);
        PlayerPrefs.SetInt("EasyI1actualPAR", 3);
        PlayerPrefs.SetInt("EasyI2actualPAR", 3);
        PlayerPrefs.SetInt("EasyI3actualPAR", 4);
        PlayerPrefs.SetInt("EasyI4actualPAR", 3);
        PlayerPrefs.SetInt("EasyI5actualPAR", 3);
        PlayerPrefs.SetInt("EasyI6actualPAR", 4);
        PlayerPrefs.SetInt("EasyI7actualPAR", 6);
        PlayerPrefs.SetInt("EasyI8actualPAR", 5);
        PlayerPrefs.SetInt("EasyI9actualPAR", 4);
        PlayerPrefs.SetInt("MedG1actualPAR", 5);
        PlayerPrefs.SetInt("MedG2actualPAR", 3);
        PlayerPrefs.SetInt("MedG3actualPAR", 2);
        PlayerPrefs.SetInt("MedG4actualPAR", 3);
        PlayerPrefs.SetInt("MedG5actualPAR", 4);
        PlayerPrefs.SetInt("MedG6actualPAR", 3);
        PlayerPrefs.SetInt("MedG7actualPAR", 5);
        PlayerPrefs.SetInt("MedG8actualPAR", 3);
        PlayerPrefs.SetInt("MedG9actualPAR", 4);
        PlayerPrefs.SetInt("MedH1actualPAR", 4);
        PlayerPrefs.SetInt("MedH2actualPAR", 3);
        PlayerPrefs.SetInt("MedH3actualPAR", 5);
        PlayerPrefs.SetInt("MedH4actualPAR", 4);
        PlayerPrefs.SetInt("MedH5actualPAR", 5);
        PlayerPrefs.SetInt("MedH6actualPAR", 4);
        PlayerPrefs.SetInt("MedH7actualPAR", 5);
        PlayerPrefs.SetInt("MedH8actualPAR", 6);
        PlayerPrefs.SetInt("MedH9actualPAR", 6);
        PlayerPrefs.SetInt("MedI1actualPAR", 4);
        PlayerPrefs.SetInt("MedI2actualPAR", 3);
        PlayerPrefs.SetInt("MedI3actualPAR", 2);
        PlayerPrefs.SetInt("MedI4actualPAR", 4);
        PlayerPrefs.SetInt("MedI5actualPAR", 5);
        PlayerPrefs.SetInt("MedI6actualPAR", 6);
        PlayerPrefs.SetInt("MedI7actualPAR", 3);
        PlayerPrefs.SetInt("MedI8actualPAR", 2);
        PlayerPrefs.SetInt("MedI9actualPAR", 5);

        PlayerPrefs.SetInt("HardG1actualPAR", 2);
        PlayerPrefs.SetInt("HardG2actualPAR", 3);
        PlayerPrefs.SetInt("HardG3actualPAR", 4);
        PlayerPrefs.SetInt("HardG4actualPAR", 2);
        PlayerPrefs.SetInt("HardG5actualPAR", 5);
        PlayerPrefs.SetInt("HardG6actualPAR", 3);
        PlayerPrefs.SetInt("HardG7actualPAR", 5);
        PlayerPrefs.SetInt("HardG8actualPAR", 4);
        PlayerPrefs.SetInt("HardG9actualPAR", 5);
        PlayerPrefs.SetInt("HardH1actualPAR", 5);
        PlayerPrefs.SetInt("HardH2actualPAR", 4);
        PlayerPrefs.SetInt("HardH3actualPAR", 2);
        PlayerPrefs.SetInt("HardH4actualPAR", 3);
        PlayerPrefs.SetInt("HardH5actualPAR", 4);
        PlayerPrefs.SetInt("HardH6actualPAR", 6);
        PlayerPrefs.SetInt("HardH7actualPAR", 5);
        PlayerPrefs.SetInt("HardH8actualPAR", 3);
        PlayerPrefs.SetInt("HardH9actualPAR", 2);
        PlayerPrefs.SetInt("HardI1actualPAR", 4);
        PlayerPrefs.SetInt("HardI2actualPAR", 4);
        PlayerPrefs.SetInt("HardI3actualPAR", 5);
        PlayerPrefs.SetInt("HardI4actualPAR", 4);
        PlayerPrefs.SetInt("HardI5actualPAR", 5);
        PlayerPrefs.SetInt("HardI6actualPAR", 2);
        PlayerPrefs.SetInt("HardI7actualPAR", 3);
        PlayerPrefs.SetInt("HardI8actualPAR", 4);
        PlayerPrefs.SetInt("HardI9actualPAR", 5);

        // Runs only after every SetInt above has returned, so seeing this message in the console
        // means the whole table was written during this call.
        print("pars set");
    }

    /// <summary>
    /// A per-instance field starting at zero; the two static methods above have no instance, so
    /// neither of them can read or change it.
    /// </summary>
    int Launched = 0;

}
