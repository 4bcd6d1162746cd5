/*
 * Creates the ball and the barrels for both gameplay modes, choosing the mode by
 * TheGameController.LoadedScene. In ball-based mode, each CreateBarrel call does several things:
 * it advances the barrel layout, updates the level indicator row and the score multiplier, clears
 * old balls, counts bottles and shows the front panel. When the panel's clip ends,
 * DeActivateFrontPanel creates the next ball and refreshes the multiplier and extra-ball displays.
 * In the other mode, a barrel is picked at random and placed at a spawn point different from the
 * last one. WaitToCreateBarrel then adds one every 3 to 5 seconds while time remains and play is
 * not paused. Shared state lives in VariableManager and TheGameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour 
{
    public static SpawnController instance;

    public GameObject BallPrefab;
    public GameObject[] BarrelsPrefab;
    public GameObject[] BonusBarrelPrefab_TimeBased;
    public GameObject NormalBarrelPrefab;
    public GameObject LevelIndicatorPrefab;
    public GameObject LevelIndicatorParent;
    GameObject LevelIndicatorObject;
    [HideInInspector]
    public GameObject BarrelClone;
    [SerializeField]
    Material FinalBallMaterial,NormalBallMaterial,TimeGPBallMaterial;
    [SerializeField]
    GameObject[] BarrelSpawnPoint;
    [SerializeField]
    GameObject SmokeEffect;
    /// <summary>
    /// BallStatus holds NumberOfBalls as of the last layout, so the next CreateBarrel can tell how
    /// many balls were spent; LevelIndicator is the material index for the current indicator, and
    /// NumberOfLevelIndicator counts the indicators created.
    /// </summary>
    int BallStatus,LastBarrelSpawnPoint,LastBarrelNumber,LevelIndicator,NumberOfLevelIndicator;
    float LevelPosX,LevelPosY,LevelPosZ;
    public Material[] LevelIndicatorMaterial;
    /// <summary>
    /// True only until the first CreateBarrel, which must not add the bonus ball that later layouts
    /// add.
    /// </summary>
    bool IsGameStarted = true;

    void Awake()
    {
        instance = this;
    }

    void Start() 
    {
        if (TheGameController.instance.LoadedScene.Equals("GamePlay_BallBased"))
        {
            BallStatus = TheGameController.instance.NumberOfBalls;
            LevelIndicator = 0;
            NumberOfLevelIndicator = 0;
            // Local position of the first indicator; each new indicator moves 0.06 to the right,
            // and they wrap every 7.
            LevelPosX = -0.3f;
            LevelPosY = -0.17f;
            LevelPosZ = -0.55f;

            StartCoroutine(LevelStartSound());

            // In this order CreateBarrel destroys the ball just made, and DeActivateFrontPanel
            // creates the playable ball once the panel clip ends.
            CreateBall();
            CreateBarrel();
        }
        else
        {
            // -1 matches no index, so any spawn point can be chosen first.
            LastBarrelSpawnPoint = -1;
            CreateBall();
            VariableManager.instance.FrontPanel.SetActive(true);
            StartCoroutine(DeActivateFrontPanel());
        }
    }

    public void CreateBall() 
    {
        if (TheGameController.instance.LoadedScene.Equals("GamePlay_BallBased"))
        {
            if (TheGameController.instance.NumberOfBalls > 0)
            {
                GameObject BallClone = Instantiate(BallPrefab);
                // The last remaining ball is tagged FinalPlayer and gets the final material unless
                // an extra ball is in use.
                if (TheGameController.instance.NumberOfBalls == 1)
                {
                    BallClone.tag = "FinalPlayer";
                }
                // The older ball is kept in PreviousPlayer so CreateBarrel can destroy both.
                VariableManager.instance.PreviousPlayer = VariableManager.instance.CurrentPlayer;
                VariableManager.instance.CurrentPlayer = BallClone;
                if (TheGameController.instance.NumberOfBalls == 1 && 
                    VariableManager.instance.usingExtraBall == false)
                {
                    VariableManager.instance.CurrentPlayer.GetComponent<Renderer>().sharedMaterial = FinalBallMaterial;
                }
                else
                {
                    VariableManager.instance.CurrentPlayer.GetComponent<Renderer>().sharedMaterial = NormalBallMaterial;
                }
            }
        }

        else 
        {
            GameObject BallClone = Instantiate(BallPrefab);
            VariableManager.instance.CurrentPlayer = BallClone;
            VariableManager.instance.CurrentPlayer.GetComponent<Renderer>().sharedMaterial = TimeGPBallMaterial;
        }
    }

    public void CreateBarrel() 
    {
        if (TheGameController.instance.LoadedScene.Equals("GamePlay_BallBased"))
        {
            Time.timeScale = 1;
            // A new indicator is created only when the material cycle is back at 0. After the 7th
            // indicator is placed, the position resets to x -0.3 and drops 0.052, so the 8th
            // starts a new row.
            if (LevelIndicator == 0)
            {
                GenerateNewLevelIndicator();
                LevelPosX += 0.06f;
                if (NumberOfLevelIndicator % 7 == 0)
                {
                    LevelPosX = -0.3f;
                    LevelPosY -= 0.052f;
                }
            }

            // Paints the current indicator with the next material and wraps to 0 after the last
            // one, which makes the next call create a new indicator.
            SetLevelIndicator();

            // Compares with the count from the previous layout. Spending exactly one ball raises
            // the multiplier by one, up to 9; for example, going from 5 to 4 balls takes it from 1
            // to 2. Spending more than one resets it to 1, and spending none leaves it.
            if (TheGameController.instance.NumberOfBalls == BallStatus - 1)
            {
                if (VariableManager.instance.ScoreMultiplier >= 9)
                {
                    VariableManager.instance.ScoreMultiplier = 9;
                }
                else
                {
                    VariableManager.instance.ScoreMultiplier++;
                }
            }

            else if (TheGameController.instance.NumberOfBalls < BallStatus - 1)
            {
                VariableManager.instance.ScoreMultiplier = 1;
            }

            VariableManager.instance.ScoreMultiplierObject.SetActive(false);
            VariableManager.instance.ExtraBallObject.SetActive(false);

            if (VariableManager.instance.CurrentPlayer != null)
            {
                Destroy(VariableManager.instance.CurrentPlayer.gameObject);
            }

            if (VariableManager.instance.PreviousPlayer != null)
            {
                Destroy(VariableManager.instance.PreviousPlayer.gameObject);
            }

            VariableManager.instance.FrontPanel.SetActive(true);
            StartCoroutine(DeActivateFrontPanel());

            // BarrelPrefabCount picks the layout; it steps through BarrelsPrefab and wraps to 0
            // after the last one.
            BarrelClone = Instantiate(BarrelsPrefab[TheGameController.instance.BarrelPrefabCount]);
            // Each child whose name contains Bottle adds one to NumberOfBarrels, which is not
            // reset in this method.
            for (int i = 0; i < BarrelClone.transform.childCount; i++)
            {
                if (BarrelClone.transform.GetChild(i).name.Contains("Bottle"))
                {
                    TheGameController.instance.NumberOfBarrels++;
                }
            }
            // Must follow the Instantiate, because it reads the new BarrelClone's children.
            ResetRBArray();
            VariableManager.instance.BarrelCloneGenerated = true;
            // Every layout after the first adds one ball to NumberOfBalls.
            if (IsGameStarted == false)
            {
                TheGameController.instance.NumberOfBalls++;
            }

            IsGameStarted = false;

            // The left-ball display has materials for counts 0 to 5; above 5 it is left as it is,
            // and DeActivateFrontPanel shows the excess as extra balls.
            if (TheGameController.instance.NumberOfBalls <= 5)
            {
                VariableManager.instance.LeftBalls.GetComponent<Renderer>().sharedMaterial = VariableManager.instance.LeftBallMaterial[TheGameController.instance.NumberOfBalls];
            }
        

            if (TheGameController.instance.BarrelPrefabCount < BarrelsPrefab.Length - 1)
            {
                TheGameController.instance.BarrelPrefabCount++;
            }


            else
            {
                TheGameController.instance.BarrelPrefabCount = 0;

            }
            // Taken after the bonus ball is added, so the next call measures only the balls
            // thrown.
            BallStatus = TheGameController.instance.NumberOfBalls;
        }
            
        else
        {
            // The z is then replaced with a random whole number from 24 to 39, so only x and y
            // come from the spawn point.
            BarrelClone = Instantiate(ChooseBarrel(),BarrelSpawnPoint[ChooseSpawnPoint()].transform.position,Quaternion.identity);
            BarrelClone.transform.position = new Vector3(BarrelClone.transform.position.x, BarrelClone.transform.position.y, Random.Range(24, 40));

            GameObject Smoke = Instantiate(SmokeEffect, 
                BarrelClone.transform.position, Quaternion.identity);

            SoundManager.instance.Sounds[12].PlayOneShot(SoundManager.instance.InstantiateBarrelClip[Random.Range(0,SoundManager.instance.InstantiateBarrelClip.Length)]);

            // The smoke object is removed after 2 seconds.
            Destroy(Smoke,2f);
           
        }

    }

    GameObject ChooseBarrel()
    {
        // Gives 1 to 10: values 1 to 7 choose the normal barrel (70%), and 8 to 10 choose a bonus
        // one.
        int BarrelChoice = Random.Range(1, 11);
        GameObject Barrel;

        if (BarrelChoice <= 7)
        {
            Barrel = NormalBarrelPrefab;
        }

        else
        {
            int BarrelCount = Random.Range(0, BonusBarrelPrefab_TimeBased.Length);

            // A repeat of the last bonus index moves on to the next one, wrapping to 0; with 3
            // bonus prefabs, for example, a repeat of 2 becomes 0.
            if (BarrelCount == LastBarrelNumber)
            {
                if (BarrelCount == BonusBarrelPrefab_TimeBased.Length - 1)
                {
                    BarrelCount = 0;
                }
                else
                {
                    BarrelCount++;
                }
            }
            else
            {
                LastBarrelNumber = BarrelCount;
            }

            Barrel = BonusBarrelPrefab_TimeBased[BarrelCount];
        }

        return Barrel;
    }

    int ChooseSpawnPoint()
    {
        // A repeat of the previous point is rerolled by a recursive call. That call stores its
        // pick in LastBarrelSpawnPoint, which this call then returns.
        int Spawn = Random.Range(0, BarrelSpawnPoint.Length);

        if (Spawn == LastBarrelSpawnPoint)
        {
            ChooseSpawnPoint();
        }
        else
        {
            LastBarrelSpawnPoint = Spawn;
        }

        return LastBarrelSpawnPoint;

    }

    public void ResetRBArray() 
    {
        // Rebuilt for each layout, with one slot per child of BarrelClone in child order; a child
        // without a Rigidbody leaves its slot null.
        VariableManager.instance.BarrelRB = new Rigidbody[BarrelClone.transform.childCount];
        for (int i = 0; i < VariableManager.instance.BarrelRB.Length; i++) 
        {
            VariableManager.instance.BarrelRB[i] = BarrelClone.transform.GetChild(i).GetComponent<Rigidbody>();
        }
    }

    void GenerateNewLevelIndicator()
    {
        LevelIndicatorObject = Instantiate(LevelIndicatorPrefab);
        // Positions are local to LevelIndicatorParent.
        LevelIndicatorObject.transform.SetParent(LevelIndicatorParent.transform);
        LevelIndicatorObject.transform.localPosition = new Vector3(LevelPosX, LevelPosY, LevelPosZ);
        LevelIndicatorObject.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        NumberOfLevelIndicator++;
    }

    void SetLevelIndicator()
    {
        
        // Acts on the last indicator created. The first CreateBarrel creates one before this runs,
        // because LevelIndicator starts at 0.
        LevelIndicatorObject.GetComponent<Renderer>().sharedMaterial = LevelIndicatorMaterial[LevelIndicator];

        if (LevelIndicator >= LevelIndicatorMaterial.Length-1)
        {
            LevelIndicator = 0;
        }
        else
        {   
            LevelIndicator++;
        }
    }

    public void DestroyBarrel(GameObject Barrel)
    {
        Destroy(Barrel);
    }

    IEnumerator WaitToCreateBarrel() 
    {
        // Waits 3, 4 or 5 seconds and then schedules itself again whether or not a barrel was
        // made, so nothing in this method ends the loop.
        yield return new WaitForSeconds(Random.Range(3,6));
        if ((VariableManager.instance.minutes >0 || VariableManager.instance.Seconds >0) 
            && VariableManager.instance.isPaused==false)
        {
            CreateBarrel();
        }
        StartCoroutine(WaitToCreateBarrel());
    }

    IEnumerator DeActivateFrontPanel()
    {
        // Waits one FrontPanelClip length, so the panel's animation finishes before the next ball
        // appears.
        yield return new WaitForSeconds(VariableManager.instance.FrontPanelClip.length);
        VariableManager.instance.FrontPanel.SetActive(false);
        if (TheGameController.instance.LoadedScene.Equals("GamePlay_BallBased"))
        {
            CreateBall();
            // Reset only once the new ball exists.
            VariableManager.instance.BarrelCloneGenerated = false;
            if (VariableManager.instance.ScoreMultiplier>1)
            {
                VariableManager.instance.ScoreMultiplierObject.SetActive(true);
                VariableManager.instance.ScoreMultiplierText.GetComponent<TextMesh>().text = "" + VariableManager.instance.ScoreMultiplier;
            }
            else
            {
                VariableManager.instance.ScoreMultiplierObject.SetActive(false);
            }

            // Counts above 5 are shown as extra balls; for example, 7 balls shows 2.
            if (TheGameController.instance.NumberOfBalls > 5)
            {
                VariableManager.instance.ExtraBallObject.SetActive(true);
                VariableManager.instance.ExtraBallInBoardText.GetComponent<TextMesh>().text = "" + (TheGameController.instance.NumberOfBalls - 5);
            }

            else
            {
                VariableManager.instance.ExtraBallObject.SetActive(false);
            }
        }
        else
        {
            GamePlayController.instance.OpenInstructionPanel();
            // The first time-mode barrel appears with the instruction panel, and then the timed
            // spawning loop starts.
            CreateBarrel();
            StartCoroutine(WaitToCreateBarrel());
        }

    }

    IEnumerator LevelStartSound()
    {
        // Plays the level start sound after one pause-panel clip length.
        yield return new WaitForSeconds(VariableManager.instance.PausePanelAnimClip.length);
        SoundManager.instance.Sounds[8].Play();
    }

}
