/*
 * Holds static game state shared by every script: ammo, weapons, run speeds, the countdown, death
 * and time-out flags, objectives and totals. Static values persist across scene loads, and Start
 * resets most of them whenever a scene with this component starts. SaveData and LoadData keep the
 * best mines time in a JSON file at Saves/save.json, relative to the working directory.
 */
using UnityEngine;
using System;
using System.IO;

public class Globals : MonoBehaviour
{
    public static int ammo_count;
    public static bool ShotFired;
    public bool record_time;

    public static int level_sequence;

    public static float time_recorded;

    /// <summary>
    /// Ten objective slots, indexed 0 to 9.
    /// </summary>
    public static int[] global_objective = new int[10];
    public static int gTotalBullets;
    public static int gTotalTargets;


    /// <summary>
    /// Not written by any of the code here.
    /// </summary>
    public static bool[] trigger = new bool[100];



    // If time has run out

    public static float countdown;
    public static bool Timed_out;
    public static bool player_is_dead;

    // Player properties

    public static int player_weapon;
    public static int gun_aim;

    public static int mgun_bullets;
    public static int shotgun_bullets;

    public static int switch_the_gun_to;

    public SAVE LocalCopyOfData;
    public static float MINES_BEST_TIME;
    public static float player_run_speed_V;
    public static float player_run_speed_H;
    public static float player_run_speed_S;

    public static bool player_is_running;

    void Start()
    {

        ammo_count = 33;
        ShotFired = false;
        Timed_out = false;
        player_is_dead = false;
        gun_aim = 2;
        player_run_speed_V = 80;
        player_run_speed_H = 150;
        player_run_speed_S = 80;

        player_is_running = false;

        // Only an instance with record_time set resets the timer and totals. Otherwise they carry
        // over from earlier scenes.
        if (record_time)
        {
            time_recorded = 0;
            gTotalBullets = 0;
            gTotalTargets = 0;

        }

    }

    void Update()
    {
        // Accumulates real frame time while this object is active.
        if(record_time == true)
        time_recorded += Time.deltaTime;

    }


    public void SaveData()
    {
        if (!Directory.Exists("Saves"))
        {
            Directory.CreateDirectory("Saves");
        }


        LocalCopyOfData.temp_MINES_BEST_TIME = MINES_BEST_TIME;

        // Writes the whole SAVE object, replacing any earlier file.
        File.WriteAllText("Saves/save.json", JsonUtility.ToJson(LocalCopyOfData));



    }
    public void LoadData()
    {
        if (!Directory.Exists("Saves"))
        {
            Directory.CreateDirectory("Saves");
        }


        if (File.Exists("Saves/save.json"))
        {
            SAVE loaded = null;
            try
            {
                // JsonUtility throws ArgumentException on malformed JSON. It is caught, and the
                // current data and best time stay untouched.
                loaded = JsonUtility.FromJson<SAVE>(File.ReadAllText("Saves/save.json"));
            }
            catch (ArgumentException)
            {
                loaded = null;
            }

            if (loaded != null)
            {
                LocalCopyOfData = loaded;

                // Copies the loaded value into the static field the rest of the game reads.
                MINES_BEST_TIME = LocalCopyOfData.temp_MINES_BEST_TIME;
            }
        }
     

    }
}
