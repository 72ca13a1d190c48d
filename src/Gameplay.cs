/*
 * Runs a wave-based rock-shooting game and its upgrade shop, keeping level, best score, coins and
 * gun upgrades in PlayerPrefs. Start fills in any missing saved keys and rebuilds the three guns'
 * attack and hSliderValue from them. Update then drives Calling once StartG has set GamePlayB,
 * unless GameoverBool is set, and refreshes the level, best-score and coin digit displays. Calling
 * moves through three stages: CallingB rolls a budget for the next wave, CallingA spends that
 * budget spawning rocks one at a time, and a level-up pause waits until BeingRock reaches zero or
 * less. A level-up raises "Level" and "TopScore" and flags an ad, which Update tries to show on
 * every third flag; the shop buttons trade coins kept under "S" for attack or speed levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;
public class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Gate for the wave logic: Update calls Calling only while this is true, and StartG is what
    /// sets it.
    /// </summary>
    public bool GamePlayB;
    public int[,] Game5x5 = new int[7, 7];
    public int AAA;
    public int AX,AY;
    public GameObject Player;
    public GameObject Playerfa;
    public int A, I, J, K;
    public int XX, YY,NO;
    public GameObject Box;
    public int BBB;
    public string Name,NamePlayer;
    public int have;
    public int ISOkGoToNextTurn;
    public int UP;
    public int Down;
    public int Right;
    public int Left;
    public GameObject BoxxX;
    public int Boom;

    public GameObject[] X23456G;
    public GameObject[] Y23456G;

    public GameObject g2;
    public int box2trun;

    public GameObject Box2;
    public int ok;

    public int ScoreI;
  
    public int UPB;
    public int DOWNB;
    public int RIGHTB;
    public int LEFTB;

    //UI
    public GameObject GL1;
    public GameObject GL2;
    public GameObject GL3;
    public GameObject GL4;
    


    public float timeSpeed;
    public int StopHomeI;

    //Score
    public GameObject G1, G20, G300, G4000, G50000, G12345;
    public GameObject TG1, TG20, TG300, TG4000, TG50000, TG12345;

    //Rock
    public GameObject[] rock;
    /// <summary>
    /// Seconds left before CallingA may spawn the next rock. It is set to 8, 20 or 30 by rock type,
    /// and reset to zero whenever no object named rock1, rock2 or rock3 can be found.
    /// </summary>
    public float CallCD;
    /// <summary>
    /// Copied into all three guns' ATK in Start, then overwritten there at once by the saved
    /// "FireATK" through NewAtkLvUp.
    /// </summary>
    public int Atk;
    //Bullet ATK
    public int Atkspeed;
    /// <summary>
    /// Target speed level read from "FireSpeed". While it is above Atkspeed, Update applies one
    /// more step per frame.
    /// </summary>
    public int AtkSpeedLV;
    /// <summary>
    /// Hit points of the rock being spawned, before truncation. FFI is the same value cut to int
    /// and handed to the rock's C_02_HP.
    /// </summary>
    public float FFF;
    public int FFI;
    public GameObject Gun;
    public GameObject GunL;
    public GameObject GunR;
    public GameObject controllerG;
    //AtkLVForGun
    public int LVFF;
    public int HPff;
    //Money
    public int S;

    public int Sfa;
    public GameObject S1, S20, S300, S4000, S50000, S600000, S12345;
    
   //RockLVCP
    public int RockLV;
    public float RockMaxHP;

    public float HP1, hp1fa, hp1A, hp1B, hp1C;
    public int HP2;
    /// <summary>
    /// Spawn budget left in the current wave, in cost units: rock1 costs 1, rock2 3 and rock3 7. A
    /// value of -1 marks a spent wave and sends CallingA to the level-up branch.
    /// </summary>
    public int RockAmount;
    /// <summary>
    /// Set together with BeingRockMax to the full wave budget when a wave is planned. Calling
    /// divides the two to place the progress bar, and waits for BeingRock to reach zero or less
    /// before a level-up and before planning the next wave.
    /// </summary>
    public int BeingRock;
    public int BeingRockMax;
    /// <summary>
    /// Extra guaranteed budget draws for levels of 30 and up, one per ten levels counted from 30.
    /// ExtraRockHP adds 2 budget units for each of them.
    /// </summary>
    public int ExtraRock;
    public int ExtraRockHP;
    /// <summary>
    /// True while a planned wave is still being spawned. CallingB sets it and CallingA clears it
    /// once the budget is spent.
    /// </summary>
    public bool round;

    /// <summary>
    /// Progress-bar object. It slides along x from -70 to 0 as the wave is cleared, and is pulled
    /// toward 70 during the level-up pause.
    /// </summary>
    public GameObject RockLV2;
    /// <summary>
    /// RockLV2XX is the fraction of the wave still alive, and RockLV2XXX the fraction cleared.
    /// </summary>
    public float RockLV2X,RockLV2XX,RockLV2XXX;
    /// <summary>
    /// Set by CallingA when a wave's budget is spent. It blocks new waves until Calling has counted
    /// one second (LVUPTime) with no rocks left and has saved the next level.
    /// </summary>
    public bool LVUP;
    public float LVUPTime;
    //ATKSpeed
    public GameObject FireATK;
    public GameObject FireSpeed;
    /// <summary>
    /// Coin prices of the next attack and speed purchases, recomputed from the saved levels after
    /// each purchase.
    /// </summary>
    public int FireATKUpMoneyNeeded, FireSpeedUpMoneyNeeded;
    public GameObject FireSpeed12345;
    public GameObject FireSpeedMax;

    /// <summary>
    /// Results of looking up "rock1", "rock2" and "rock3" by name in CallingA; a missing object
    /// reads as false.
    /// </summary>
    public GameObject rock1BG, rock2BG, rock3BG;


    /// <summary>
    /// When true, Update skips all wave, score and coin work; only the ad block still runs.
    /// </summary>
    public bool GameoverBool;
    public float Atkfaaa;

    /// <summary>
    /// Set on each level-up. Update consumes it on the next frame and counts it in "Adsing".
    /// </summary>
    public bool Ads;

    // Start is called before the first frame update
    void Start()
    {
        // Each saved key gets a default only when it is missing, so saved progress survives a
        // restart. The defaults are attack 1, attack level 0, speed 10, level 1 and coins 0.
        if (!PlayerPrefs.HasKey("TopScore"))
        {
            PlayerPrefs.SetInt("TopScore", 0);
        }
        if (!PlayerPrefs.HasKey("FireATK"))
        {
            PlayerPrefs.SetFloat("FireATK", 1);
        }
        if (!PlayerPrefs.HasKey("FireATKLV"))
        {
            PlayerPrefs.SetInt("FireATKLV", 0);
        }
        if (!PlayerPrefs.HasKey("FireSpeed"))
        {
            PlayerPrefs.SetInt("FireSpeed", 10);
        }
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        if (!PlayerPrefs.HasKey("S")) {
            PlayerPrefs.SetInt("S", 0);
        }

        if (!PlayerPrefs.HasKey("Adsing"))
        {
            PlayerPrefs.SetInt("Adsing", 0);
        }

        Gun.GetComponent<C01_Gun>().ATK = Atk;
        GunL.GetComponent<C01_Gun>().ATK = Atk;
        GunR.GetComponent<C01_Gun>().ATK = Atk;
        // This is the base state that NewAtkspeedLvUp replays onto: Atkspeed 10, with the centre
        // gun at 10 and both side guns at 0, matches a saved "FireSpeed" of 10.
        Atkspeed = 10;
        Gun.GetComponent<C01_Gun>().hSliderValue = 10f;
        GunL.GetComponent<C01_Gun>().hSliderValue = 0;
        GunR.GetComponent<C01_Gun>().hSliderValue = 0;

        // Pushes the saved attack to the guns, replays the saved speed levels, computes both shop
        // prices, then submits the saved level to the leaderboard.
        NewAtkLvUp();
        NewAtkspeedLvUp();
        MoneyNeededUpDateAtk();
        MoneyNeededUpDateSpeed();
        GoogleupdateScore();
    }

    // Update is called once per frame

    void Update()
    {
        // "Adsing" goes from 0 to 1, then to 2, on the first two flags. The third flag finds it
        // above 1, tries the "video" ad and resets it to 0. That turn is used up even if no ad is
        // ready.
        if (Ads)
        {
            if (PlayerPrefs.GetInt("Adsing")>1)
            {
                if (Advertisement.IsReady("video"))
                {
                    Advertisement.Show("video");
                }
                PlayerPrefs.SetInt("Adsing",0);
            }
            else
            {
                PlayerPrefs.SetInt("Adsing", PlayerPrefs.GetInt("Adsing") + 1);
            }
            Ads = false;
        }
        if (GameoverBool)
        {

        }
        else
        {
            // Level and coins are read back from PlayerPrefs every frame, so level-ups and
            // purchases written there take effect on the next frame without further calls.
            RockLV = PlayerPrefs.GetInt("Level");
            if (GamePlayB)
            {
                Calling();
            }
            S = PlayerPrefs.GetInt("S");
            ShowScore();
            if (Sfa != S)
            {
                Ss();
                Sfa = PlayerPrefs.GetInt("S");
            }

            // Catches the guns up to a speed bought in BSpeedUP, at one AtkspeedLvUp per frame.
            if (AtkSpeedLV > Atkspeed)
            {
                AtkspeedLvUp();
            }
        }
        
    }
    //Button
    public void Stop()
    {
        // Pauses by setting timeScale to 0 and telling the Controller through TimeStop. Play
        // undoes both.
        Handheld.Vibrate();
        controllerG.GetComponent<Controller>().TimeStop = true;
        Time.timeScale = 0;
    }
    public void Play()
    {
        controllerG.GetComponent<Controller>().TimeStop = false;
        Time.timeScale = 1;
    }
    public void GameOver()
    {
       
    }
    public void ReStart()
    {
        // Time.timeScale is global, so it is reset before the reload; otherwise a paused game
        // would stay frozen in the reloaded scene.
        controllerG.GetComponent<Controller>().TimeStop = false;
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
        Destroy(gameObject);
    }
    /// <summary>
    /// Swaps the GL1 panel for GL2 and sets GamePlayB, which lets Update start calling Calling.
    /// </summary>
    public void StartG()
    {
        
        GL1.gameObject.SetActive(false);
        GL2.gameObject.SetActive(true);
        GamePlayB = true;
    }
    public void StopHome()
    {
        // Reloads scene 0 like ReStart, but leaves the Controller's TimeStop as it is.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
    public void ShowScore()
    {
        // Shows as many level digit objects as the level has decimal digits, up to five, and
        // shifts the group 2.2 left per hidden digit. The best-score group works the same way,
        // with a shift of 5 per hidden digit. For example, level 250 shows G1, G20 and G300 at x =
        // -4.4, and a best score of 7 shows only TG1 at x = -20. Update calls this every frame.
        if (PlayerPrefs.GetInt("Level")>=10000)
        {
            G50000.gameObject.SetActive(true);
            G4000.gameObject.SetActive(true);
            G300.gameObject.SetActive(true);
            G20.gameObject.SetActive(true);
            G1.gameObject.SetActive(true);
            G12345.transform.position = new Vector3(0, 68.7f, 0);
        }
        else if (PlayerPrefs.GetInt("Level") >= 1000)
        {
            G50000.gameObject.SetActive(false);
            G4000.gameObject.SetActive(true);
            G300.gameObject.SetActive(true);
            G20.gameObject.SetActive(true);
            G1.gameObject.SetActive(true);
            G12345.transform.position = new Vector3(-2.2f, 68.7f, 0);
        }
        else if (PlayerPrefs.GetInt("Level") >= 100)
        {
            G50000.gameObject.SetActive(false);
            G4000.gameObject.SetActive(false);
            G300.gameObject.SetActive(true);
            G20.gameObject.SetActive(true);
            G1.gameObject.SetActive(true);
            G12345.transform.position = new Vector3(-4.4f, 68.7f, 0);
        }
        else if (PlayerPrefs.GetInt("Level") >= 10)
        {
            G50000.gameObject.SetActive(false);
            G4000.gameObject.SetActive(false);
            G300.gameObject.SetActive(false);
            G20.gameObject.SetActive(true);
            G1.gameObject.SetActive(true);
            G12345.transform.position = new Vector3(-6.6f, 68.7f, 0);
        }
        else
        {
            G50000.gameObject.SetActive(false);
            G4000.gameObject.SetActive(false);
            G300.gameObject.SetActive(false);
            G20.gameObject.SetActive(false);
            G1.gameObject.SetActive(true);
            G12345.transform.position = new Vector3(-8.8f, 68.7f, 0);
        }
        if (PlayerPrefs.GetInt("TopScore") >= 10000)
        {
            TG50000.gameObject.SetActive(true);
            TG4000.gameObject.SetActive(true);
            TG300.gameObject.SetActive(true);
            TG20.gameObject.SetActive(true);
            TG1.gameObject.SetActive(true);
            TG12345.transform.position = new Vector3(0, 0,0);
        }
        else if (PlayerPrefs.GetInt("TopScore") >= 1000)
        {
            TG50000.gameObject.SetActive(false);
            TG4000.gameObject.SetActive(true);
            TG300.gameObject.SetActive(true);
            TG20.gameObject.SetActive(true);
            TG1.gameObject.SetActive(true);
            TG12345.transform.position = new Vector3(-5f, 0, 0);
        }
        else if (PlayerPrefs.GetInt("TopScore") >= 100)
        {
            TG50000.gameObject.SetActive(false);
            TG4000.gameObject.SetActive(false);
            TG300.gameObject.SetActive(true);
            TG20.gameObject.SetActive(true);
            TG1.gameObject.SetActive(true);
            TG12345.transform.position = new Vector3(-10, 0, 0);
        }
        else if (PlayerPrefs.GetInt("TopScore") >= 10)
        {
            TG50000.gameObject.SetActive(false);
            TG4000.gameObject.SetActive(false);
            TG300.gameObject.SetActive(false);
            TG20.gameObject.SetActive(true);
            TG1.gameObject.SetActive(true);
            TG12345.transform.position = new Vector3(-15, 0, 0);
        }
        else
        {
            TG50000.gameObject.SetActive(false);
            TG4000.gameObject.SetActive(false);
            TG300.gameObject.SetActive(false);
            TG20.gameObject.SetActive(false);
            TG1.gameObject.SetActive(true);
            TG12345.transform.position = new Vector3(-20, 0, 0);
        }
    }
    
    /// <summary>
    /// Runs once per frame during play. It first handles the level-up pause, then starts planning
    /// (CallingB) or spawning (CallingA) depending on round, and finally eases the progress bar
    /// toward the cleared fraction.
    /// </summary>
    public void Calling()
    {
        if (LVUP)
        {
            // The level-up pause starts only once every rock of the wave is gone. After one second
            // it saves the next level, raises the best score to it, flags the ad and plays the
            // "UP" animation.
            if (BeingRock <= 0)
            {
                LVUPTime += Time.deltaTime;
                RockLV2.transform.position = Vector3.MoveTowards(RockLV2.transform.position, new Vector3(70f, 61.9f, 1), Time.deltaTime * 350);
                if (LVUPTime >= 1f)
                {
                    PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                    PlayerPrefs.SetInt("TopScore", Math.Max(PlayerPrefs.GetInt("TopScore"), PlayerPrefs.GetInt("Level")));
                    Ads = true;
                    G12345.GetComponent<Animator>().SetBool("UP", true);
                    LVUP = false;
                    LVUPTime = 0;
                }
            }
            
        }
        // Planning needs no wave in progress, no rocks left and no pending level-up. If CallingB
        // rejects its budget, round stays false and the plan is retried on the next frame.
        if (!round && BeingRock<= 0 &&!LVUP)
        {
            CallingB();
        }
        else if(round&& BeingRock >= 0&&!LVUP)
        {
            CallingA();
        }
        // For example, 30 of 40 units left gives RockLV2XX 0.75, RockLV2XXX 0.25 and BarX -52.5; a
        // fully cleared wave gives BarX 0. Before any wave, BeingRockMax is 0, so the fraction is
        // taken as 1 and the bar sits at -70.
        float RocksLeft = BeingRock;
        float WaveSize = BeingRockMax;
        if (WaveSize!=0)
        {
            RockLV2XX =RocksLeft /WaveSize  ;
        }
        else
        {
            RockLV2XX = 1;
        }
        RockLV2XXX = -(RockLV2XX - 1);
        float BarX = -70f + (70f * RockLV2XXX);

        // The bar moves at most 350 units per second, so it slides rather than jumps.
        RockLV2.transform.position = Vector3.MoveTowards(RockLV2.transform.position, new Vector3(BarX, 61.9f, 1), Time.deltaTime * 350);
    }
    public void CallingA()
    {
        // A RockAmount of -1, set after the last spawn, ends the wave: the else branch flags the
        // level-up and clears round.
        if (RockAmount >=0)
        {
            // Rocks are found by the names given to them at spawn below. If none exists, the
            // cooldown is dropped so the next rock comes at once instead of waiting out the timer.
            rock1BG = GameObject.Find("rock1");
            rock2BG = GameObject.Find("rock2");
            rock3BG = GameObject.Find("rock3");
            if (!rock1BG && !rock2BG && !rock3BG)
            {
                CallCD = 0;
            }
            if (CallCD <= 0)
            {

                int RockType = 0;
                float SpawnX = 0;

                // While a rock3 is on the field nothing spawns. CallCD stays at or below zero, so
                // the spawn happens in the first frame after that rock is gone.
                if (rock3BG)
                {
                }
                else
                {
                    // The loop body normally runs once. An i -= 1 repeats the draw whenever the
                    // chosen type costs more than RockAmount, so draws continue until one fits;
                    // with at least 1 unit left, a rock1 always fits. For example, with RockAmount
                    // 2 every rock2 or rock3 draw is rejected, and the loop ends on rock1, leaving
                    // 1 unit.
                    for (int i = 1; i < 2; i++)
                    {
                        // Roll is 0 to 99: above 80 gives rock1 (19 in 100), 41 to 80 gives rock2,
                        // 1 to 40 gives rock3. Roll = 0 keeps the type from the previous draw.
                        int Roll = UnityEngine.Random.Range(0, 100);
                        if (Roll > 80)
                        {
                            RockType = 0;
                        }
                        else if (Roll > 40)
                        {
                            RockType = 1;
                        }
                        else if(Roll> 0)
                        {
                            RockType = 2;
                        }
                        int BudgetLeft = RockAmount;
                        if (RockType == 0)
                        {
                            BudgetLeft -= 1;
                            if (BudgetLeft >= 0)
                            {
                                RockAmount -= 1;
                            }
                            else
                            {
                                i -= 1;
                            }

                        }
                        else if (RockType == 1)
                        {
                            BudgetLeft -= 3;
                            if (BudgetLeft >= 0)
                            {
                                RockAmount -= 3;
                            }
                            else
                            {
                                i -= 1;
                            }
                        }
                        else if (RockType == 2)
                        {
                            BudgetLeft -= 7;
                            if (BudgetLeft >= 0)
                            {
                                RockAmount -= 7;
                            }
                            else
                            {
                                i -= 1;
                            }
                        }
                    }
                    // Side 0 spawns on the right (positive x) and 1 on the left. Each type has its
                    // own distance from the centre.
                    int Side = UnityEngine.Random.Range(0, 2);
                    if (Side == 0)
                    {
                        if (RockType == 0)
                        {
                            SpawnX = 66.8f;
                        }
                        else if (RockType == 1)
                        {
                            SpawnX = 70.3f;
                        }
                        else if (RockType == 2)
                        {
                            SpawnX = 85f;
                        }
                    }
                    else
                    {
                        if (RockType == 0)
                        {
                            SpawnX = -66.8f;
                        }
                        else if (RockType == 1)
                        {
                            SpawnX = -70.3f;
                        }
                        else if (RockType == 2)
                        {
                            SpawnX = -85f;
                        }
                    }
                            
                    // Sets the cooldown and the percentage of full hit points for each type.
                    // Integer Range excludes its upper bound, so rock1 gets 40 to 79 percent,
                    // rock2 60 to 99 and rock3 80 to 99.
                    int HpShare = 0;
                    switch (RockType)
                    {
                        case 0:
                            CallCD = 8f;
                            HpShare = UnityEngine.Random.Range(40, 80);
                            break;
                        case 1:
                            CallCD = 20;
                            HpShare = UnityEngine.Random.Range(60, 100);
                            break;
                        case 2:
                            CallCD = 30f;
                            HpShare = UnityEngine.Random.Range(80, 100);
                            break;
                    }
                    // Up to level 50, HP2 grows by 3 per level and HP1 stays at 1. Above 50, HP2
                    // stays at 150 and HP1 grows by 0.3 per level; for example, level 60 gives HP1
                    // = 1 + 10 * 3 / 10 = 4.
                    HP1 = 1; HP2 = 1; 
                    if (RockLV <= 50)
                    {
                        HP2 = RockLV * 3;
                    }
                    else if (RockLV > 50)
                    {
                        HP2 = 150;
                        hp1A = RockLV - 50;
                        hp1B = hp1A * 3;
                        hp1C = hp1B / 10;
                        HP1 = 1 + hp1C;
                    }
                    // Level 10 gives 1 * 30 / 4.5 * 30 = 200, plus 10 makes 210, and a 50 percent
                    // share then gives 105 hit points. Level 60 gives 4 * 150 / 4.5 * 30 = 4000,
                    // plus 10 makes 4010.
                    RockMaxHP = HP1 * HP2/ 4.5f * 30;
                    RockMaxHP += 10;
                    FFF = RockMaxHP* HpShare / 100;
                    FFI = (int)FFF;
                    GameObject NewRock = Instantiate(rock[RockType], new Vector3(SpawnX, 61f + 25f, 0), Quaternion.identity);
                    // The rename lets GameObject.Find("rock1") and the others see this rock.
                    // Instantiate would otherwise name the copy after the prefab with "(Clone)"
                    // added.
                    switch (RockType)
                    {
                        case 0:
                            NewRock.gameObject.name = "rock1"; break;
                        case 1:
                            NewRock.gameObject.name = "rock2"; break;
                        case 2:
                            NewRock.gameObject.name = "rock3"; break;
                    }
                    // Hp and MaxHp start equal, at the truncated FFI.
                    NewRock.GetComponent<C_02_HP>().Hp = FFI;
                    NewRock.GetComponent<C_02_HP>().MaxHp = FFI;
                    NewRock.GetComponent<C_02_HP>().New = 1;
                    // Setting RockAmount to -1 once the budget is used up sends the next CallingA
                    // call straight to the branch that ends the wave.
                    if (RockAmount <= 0)
                    {
                        CallCD = 5;
                        RockAmount = -1;

                    }

                }



            }
            else
            {
                // Counts down in scaled seconds, so the cooldown freezes while Stop has set
                // timeScale to 0.
                CallCD -= Time.deltaTime;
            }
        }
        else
        {
            LVUP = true;
            round = false;
        }
    }
    public void CallingB()
    {
        int Budget = 0;
        int ChanceR = 100;
        int ChanceRoll;
        ExtraRock = 0;
        ExtraRockHP = 0;
        int Level = PlayerPrefs.GetInt("Level");
        // Level 45 runs this loop for i = 45 and i = 35, giving ExtraRock 2 and ExtraRockHP 4.
        // Level 29 gives none.
        if(Level >= 30)
        {
            for (int i = PlayerPrefs.GetInt("Level"); i >= 30; i-=10)
            {
                ExtraRock++;
                ExtraRockHP += 2;
            }
        }
        for (int i = 1; i<100; i++)
        {

            // Each of the first 3 + ExtraRock passes adds 1, 3 or 9 to the budget, with equal
            // chance.
            if (i <= (3 + ExtraRock))
            {
                int Pick = UnityEngine.Random.Range(1, 4);
                if (Pick == 1)
                {
                    Budget += 1;
                }
                else if (Pick == 2)
                {
                    Budget += 3;
                }
                else if(Pick == 3)
                {
                    Budget += 9;
                }
            }
            else
            {
                ChanceRoll = UnityEngine.Random.Range(1,101);
                if(ChanceR < ChanceRoll)
                {
                    int Pick = UnityEngine.Random.Range(1, 4);
                    if (Pick == 1)
                    {
                        Budget += 1;
                    }
                    else if (Pick == 2)
                    {
                        Budget += 3;
                    }
                    else if (Pick == 3)
                    {
                        Budget += 7;
                    }
                    ChanceR -= 10;
                }
                else
                {
                    break;
                }
            }
        }

        // A budget of 20 or less is dropped and round stays false, so Calling redraws on the next
        // frame. Below level 30 the three draws must total at least 21, which needs two 9s plus a
        // 3 or a 9.
        if (Budget <= 20)
        {
            
        }
        else
        {
            // RockAmount, BeingRock and BeingRockMax all start at the same total, ExtraRockHP
            // included.
            RockAmount = Budget + ExtraRockHP;
            BeingRock = RockAmount;
            BeingRockMax = BeingRock;
            round = true;
        }
        


    }
    //DataBase
    public void AtkLvUp()
    {
        // Adds a flat 1 to the saved attack and pushes it to all three guns. It checks no coins
        // and leaves "FireATKLV" unchanged.
        PlayerPrefs.SetFloat("FireATK", PlayerPrefs.GetFloat("FireATK") + 1);
        Gun.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
        GunL.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
        GunR.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
    }
    /// <summary>
    /// Copies the saved attack to the guns without changing it. It is used at Start and after each
    /// attack purchase.
    /// </summary>
    public void NewAtkLvUp()
    {
        Gun.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
        GunL.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
        GunR.GetComponent<C01_Gun>().ATK = PlayerPrefs.GetFloat("FireATK");
    }
    /// <summary>
    /// Each call raises one gun's hSliderValue by 1. Up to Atkspeed 10 the centre gun takes the
    /// step, and from 11 to 30 the side guns take turns, left first. Above 30 the step goes to
    /// whichever gun lags, in the order centre, left, right when all three are level. At 150 and
    /// above nothing changes.
    /// </summary>
    public void AtkspeedLvUp()
    {
        if (Atkspeed < 150)
        {
            if (Atkspeed <= 10)
            {
                Gun.GetComponent<C01_Gun>().hSliderValue += 1;
            }
            else if (Atkspeed > 10 && Atkspeed <= 30)
            {
                if (GunL.GetComponent<C01_Gun>().hSliderValue == GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunL.GetComponent<C01_Gun>().hSliderValue += 1;
                }
                else if (GunL.GetComponent<C01_Gun>().hSliderValue >= GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunR.GetComponent<C01_Gun>().hSliderValue += 1;
                }
                else if (GunL.GetComponent<C01_Gun>().hSliderValue <= GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunL.GetComponent<C01_Gun>().hSliderValue += 1;
                }
            }
            else if (Atkspeed > 30)
            {
                if (GunL.GetComponent<C01_Gun>().hSliderValue == GunR.GetComponent<C01_Gun>().hSliderValue && GunL.GetComponent<C01_Gun>().hSliderValue == Gun.GetComponent<C01_Gun>().hSliderValue)
                {
                    Gun.GetComponent<C01_Gun>().hSliderValue += 1;
                }
                else if (GunL.GetComponent<C01_Gun>().hSliderValue == GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunL.GetComponent<C01_Gun>().hSliderValue += 1;
                }
                else if (GunL.GetComponent<C01_Gun>().hSliderValue >= GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunR.GetComponent<C01_Gun>().hSliderValue += 1;
                }
                else if (GunL.GetComponent<C01_Gun>().hSliderValue <= GunR.GetComponent<C01_Gun>().hSliderValue)
                {
                    GunL.GetComponent<C01_Gun>().hSliderValue += 1;
                }

            }

            Atkspeed++;
        }
    }
    public void NewAtkspeedLvUp()
    {
        // Replays every speed level above 10 from the saved "FireSpeed", so it depends on Start
        // having set Atkspeed to 10 and the sliders to 10, 0 and 0 first. For example, a saved 13
        // makes three calls: centre 10 to 11, left 0 to 1, right 0 to 1, leaving Atkspeed at 13.
        AtkSpeedLV = PlayerPrefs.GetInt("FireSpeed");
        for (int i = 10; i < AtkSpeedLV; i++)
        {
            AtkspeedLvUp();
        }
    }

    public void BAtkUP()
    {
        // Attack level goes up by one and attack becomes 1 + level * 0.1, so level 5 gives 1.5.
        // The price is recomputed after the new attack is saved, because MoneyNeededUpDateAtk
        // reads it from PlayerPrefs.
        if (PlayerPrefs.GetInt("S")>= FireATKUpMoneyNeeded)
        {
            PlayerPrefs.SetInt("FireATKLV", PlayerPrefs.GetInt("FireATKLV") + 1);
            PlayerPrefs.SetFloat("FireATK", 1 + (PlayerPrefs.GetInt("FireATKLV")* 0.1f));
            PlayerPrefs.SetInt("S", PlayerPrefs.GetInt("S") - FireATKUpMoneyNeeded);
            MoneyNeededUpDateAtk();
            NewAtkLvUp();
        }
        
    }
    public void BSpeedUP()
    {
        // A speed purchase needs the price in coins and a level below 150. AtkSpeedLV is refreshed
        // even when nothing is bought, and Update then applies any new level to the guns one step
        // per frame.
        if (PlayerPrefs.GetInt("S") >= FireSpeedUpMoneyNeeded && PlayerPrefs.GetInt("FireSpeed") < 150)
        {
            PlayerPrefs.SetInt("FireSpeed", PlayerPrefs.GetInt("FireSpeed") + 1);
            PlayerPrefs.SetInt("S", PlayerPrefs.GetInt("S") - FireSpeedUpMoneyNeeded);
            MoneyNeededUpDateSpeed();
        }
        AtkSpeedLV = PlayerPrefs.GetInt("FireSpeed");
    }
    /// <summary>
    /// Update calls this only when the coin count differs from the last drawn value.
    /// </summary>
    private void Ss()
    {
        // Shows one digit object per decimal digit of the coin count, up to all six. Below 100000,
        // each added digit moves the group right by 1.65. For example, 250 coins gives three digits
        // at x = 10.95.
        if (S >= 100000000)
        {
            S600000.gameObject.SetActive(true);
            S50000.gameObject.SetActive(true);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
           S12345.transform.localPosition = new Vector3(15.9f, 0, 0);
        }
        else if (S >= 10000000)
        {
            S600000.gameObject.SetActive(true);
            S50000.gameObject.SetActive(true);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(15.9f, 0, 0);
        }
        else if (S >= 1000000)
        {
            S600000.gameObject.SetActive(true);
            S50000.gameObject.SetActive(true);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(15.9f, 0, 0);
        }
        else if (S >= 100000)
        {
            S600000.gameObject.SetActive(true);
            S50000.gameObject.SetActive(true);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(15.9f, 0, 0);
        }
        else if (S >= 10000)
        {
            S600000.gameObject.SetActive(false);
            S50000.gameObject.SetActive(true);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(14.25f, 0, 0);
        }
        else if (S >= 1000)
        {
            S600000.gameObject.SetActive(false);
            S50000.gameObject.SetActive(false);
            S4000.gameObject.SetActive(true);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(12.6f, 0, 0);
        }
        else if (S >= 100)
        {
            S600000.gameObject.SetActive(false);
            S50000.gameObject.SetActive(false);
            S4000.gameObject.SetActive(false);
            S300.gameObject.SetActive(true);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(10.95f, 0, 0);
        }
        else if (S >= 10)
        {
            S600000.gameObject.SetActive(false);
            S50000.gameObject.SetActive(false);
            S4000.gameObject.SetActive(false);
            S300.gameObject.SetActive(false);
            S20.gameObject.SetActive(true);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(9.3f, 0, 0);
        }
        else
        {
            S600000.gameObject.SetActive(false);
            S50000.gameObject.SetActive(false);
            S4000.gameObject.SetActive(false);
            S300.gameObject.SetActive(false);
            S20.gameObject.SetActive(false);
            S1.gameObject.SetActive(true);
            S12345.transform.localPosition = new Vector3(7.65f, 0, 0);
        }
    }
    /// <summary>
    /// This button and OPFireATKButton each show one shop panel and hide the other.
    /// </summary>
    public void OPFireSpeedButton()
    {
        FireATK.gameObject.SetActive(false);
        FireSpeed.gameObject.SetActive(true);
    }
    public void OPFireATKButton()
    {
        FireSpeed.gameObject.SetActive(false);
        FireATK.gameObject.SetActive(true);
    }
    public void MoneyNeededUpDateAtk()
    {
        // Counts how many 0.1 steps fit into the saved attack. The price is then 10 + (steps -
        // 10), roughly the step count itself: about 10 coins at the starting attack of 1 and about
        // 15 at 1.5.
        int Steps = 0;
        for (float Rest = PlayerPrefs.GetFloat("FireATK"); Rest >= 0.1f;)
        {
            Steps += 1;
            Rest -= 0.1f;
        }
        Steps -= 10;
        FireATKUpMoneyNeeded = 10 +  Steps;
    }
    public void MoneyNeededUpDateSpeed()
    {
        // The price equals the saved speed level, since 10 + (FireSpeed - 10) = FireSpeed; at
        // level 25 it costs 25 coins. At 150 the price label is swapped for the max marker, the
        // same cap BSpeedUP and AtkspeedLvUp use.
        int LevelsBought = PlayerPrefs.GetInt("FireSpeed");
        LevelsBought -= 10;
        FireSpeedUpMoneyNeeded = 10 + LevelsBought;
        if (PlayerPrefs.GetInt("FireSpeed")>=150)
        {
            FireSpeedMax.gameObject.SetActive(true);
            FireSpeed12345.gameObject.SetActive(false);
        }
        else
        {
            FireSpeed12345.gameObject.SetActive(true);
            FireSpeedMax.gameObject.SetActive(false);
        }
    }
    public void GoogleupdateScore()
    {
        // Submits the saved level, not TopScore, to the leaderboard, and only when a last
        // signed-in account is returned; otherwise nothing is sent.
        var signedInAccount = SA.Android.GMS.Auth.AN_GoogleSignIn.GetLastSignedInAccount();
        if (signedInAccount != null)
        {
            SA.Android.GMS.Games.AN_LeaderboardsClient leaderboardClient = SA.Android.GMS.Games.AN_Games.GetLeaderboardsClient();
            leaderboardClient.SubmitScore("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("Level"), string.Empty);
        }
    }
}
