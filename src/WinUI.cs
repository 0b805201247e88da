/*
 * Returns from the race result screen to the garage scene, first recording progress for the level
 * just played. returnHall clears the victory flag and sets guankaLibao. Unless shibai is 1, it
 * then matches player_guankaID against a fixed list of level ids and calls the matching Set_GuanKa
 * method. The shibai path and every matched branch load "Garage", while an id outside the list
 * loads nothing here. The player's music plays last on every path.
 */
using UnityEngine;

public class WinUI : MonoBehaviour
{
    public void returnHall()
    {
        Player player = Player.GetInstance();
        // Clears the flag that RaceUI's win-gift coroutine sets, so it does not stay true after
        // leaving the result screen.
        player.isVictory_flag = false;
        player.guankaLibao = true;
        // When shibai is 1, the per-level bookkeeping is skipped and the garage loads directly.
        if (player.shibai == 1)
        {
            Application.LoadLevel("Garage");
        }
        else
        {
            // s holds "Garage", so in each branch below both outcomes of the guanka check load the
            // same scene; only the Set_GuanKa call differs between branches.
            string s = "Garage";
            // Ids of the form "100G_N" map to Set_GuanKa_K with K = (G - 1) * 5 + N, where G and N
            // run from 1 to 5. So "1001_1" gives 1 and "1005_5" gives 25.
            if (player.player_guankaID == "1001_1")
            {
                // Each Set_GuanKa call runs before its guanka field is read, so the check sees the
                // updated value.
                player.Set_GuanKa_1();
                if (player.guanka_1 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1001_2")
            {
                // Second level of group 1001: K = 0 * 5 + 2 = 2.
                player.Set_GuanKa_2();
                if (player.guanka_2 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1001_3")
            {
                player.Set_GuanKa_3();
                if (player.guanka_3 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1001_4")
            {
                player.Set_GuanKa_4();
                if (player.guanka_4 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1001_5")
            {
                player.Set_GuanKa_5();
                if (player.guanka_5 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002_1")
            {
                // The first level of group 1002 continues the numbering: (2 - 1) * 5 + 1 = 6.
                player.Set_GuanKa_6();
                if (player.guanka_6 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002_2")
            {
                player.Set_GuanKa_7();
                if (player.guanka_7 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002_3")
            {
                player.Set_GuanKa_8();
                if (player.guanka_8 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002_4")
            {
                player.Set_GuanKa_9();
                if (player.guanka_9 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002_5")
            {
                player.Set_GuanKa_10();
                if (player.guanka_10 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003_1")
            {
                // Group 1003 starts at 11, and "1003_2" below gives 12.
                player.Set_GuanKa_11();
                if (player.guanka_11 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003_2")
            {
                player.Set_GuanKa_12();
                if (player.guanka_12 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003_3")
            {
                player.Set_GuanKa_13();
                if (player.guanka_13 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003_4")
            {
                player.Set_GuanKa_14();
                if (player.guanka_14 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003_5")
            {
                player.Set_GuanKa_15();
                if (player.guanka_15 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004_1")
            {
                // Group 1004 covers 16 to 20, so "1004_3" gives 3 * 5 + 3 = 18.
                player.Set_GuanKa_16();
                if (player.guanka_16 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004_2")
            {
                player.Set_GuanKa_17();
                if (player.guanka_17 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004_3")
            {
                player.Set_GuanKa_18();
                if (player.guanka_18 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004_4")
            {
                player.Set_GuanKa_19();
                if (player.guanka_19 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004_5")
            {
                player.Set_GuanKa_20();
                if (player.guanka_20 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005_1")
            {
                // Group 1005 covers 21 to 25, the last of the five-level groups.
                player.Set_GuanKa_21();
                if (player.guanka_21 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005_2")
            {
                player.Set_GuanKa_22();
                if (player.guanka_22 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005_3")
            {
                player.Set_GuanKa_23();
                if (player.guanka_23 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005_4")
            {
                player.Set_GuanKa_24();
                if (player.guanka_24 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005_5")
            {
                // This is the highest entry of the suffixed form; a string such as "1006_1" or
                // "1001_6" fails every test.
                player.Set_GuanKa_25();
                if (player.guanka_25 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1001")
            {
                // Ids without a suffix use a separate range: "1001" to "1005" map to 101 to 105,
                // that is, 100 plus the last digit.
                player.Set_GuanKa_101();
                if (player.guanka_101 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1002")
            {
                player.Set_GuanKa_102();
                if (player.guanka_102 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1003")
            {
                player.Set_GuanKa_103();
                if (player.guanka_103 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1004")
            {
                player.Set_GuanKa_104();
                if (player.guanka_104 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
            else if (player.player_guankaID == "1005")
            {
                // Last listed id. A player_guankaID that is null or matches none of these strings
                // requests no scene load in this method.
                player.Set_GuanKa_105();
                if (player.guanka_105 == 1)
                {
                    Application.LoadLevel(s);
                }
                else Application.LoadLevel("Garage");
            }
        }
        // Runs on every path, including an unmatched id, after any scene load has been requested.
        player._Music.Play();
    }
}
