/*
 * A persistent singleton that holds match setup shared across scenes: the layout index, bottle
 * count, ball count and chosen scene. It also wraps PlayerPrefs for the sound, music, high score
 * and extra ball settings. The first instance survives scene loads, and any later copy destroys
 * its own GameObject in Awake. On a first launch, detected by a missing marker key, stored
 * preferences are wiped and defaults are written with music and sound on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheGameController : MonoBehaviour 
{
    public static TheGameController instance;

    const string SOUND ="Sound"; 
    const string MUSIC = "Music";
    const string HIGH_SCORE_BALLBASED = "High Score Ball Based";
    const string HIGH_SCORE_TIMEBASED = "High Score Time Based";
    const string EXTRA_BALL = "Extra Ball";

    public int BarrelPrefabCount;
    public int NumberOfBarrels;
    public int NumberOfBalls;
    public string LoadedScene;

    void Awake()
    {
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();
    }

    void Start()
    {
        BarrelPrefabCount = 0;
        NumberOfBalls = 5;
    }

    void MakeSingleton()
    {
        if(instance!=null)
        {
            // Awake continues after this call, so IsTheGameStartedForTheFirstTime still runs on
            // the copy being destroyed.
            Destroy(this.gameObject);
        }

        else 
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void IsTheGameStartedForTheFirstTime()
    {
        if (!PlayerPrefs.HasKey("Game12"))
        { 
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Instruction", 0);
            PlayerPrefs.SetInt(MUSIC, 1);
            PlayerPrefs.SetInt(SOUND, 1);
            PlayerPrefs.SetInt(HIGH_SCORE_BALLBASED, 0);
            PlayerPrefs.SetInt(HIGH_SCORE_TIMEBASED, 0);
            PlayerPrefs.SetInt("Game12", 0);
        }
    }

    public void SetMusic(int music) 
    {
        PlayerPrefs.SetInt(MUSIC, music);
    }

    public int GetMusic() 
    {
        // Returns 0 if the key is missing, which the sound code treats as off.
        return PlayerPrefs.GetInt(MUSIC);
    }

    public void SetSound(int sound) 
    {
        PlayerPrefs.SetInt(SOUND, sound);
    }

    public int GetSound() 
    {
        return PlayerPrefs.GetInt(SOUND);
    }

    public void SetHighScoreBallBased(int HighScore)
    {
        PlayerPrefs.SetInt(HIGH_SCORE_BALLBASED, HighScore);
    }

    public int GetHighScoreBallBased()
    {
        return PlayerPrefs.GetInt(HIGH_SCORE_BALLBASED);
    }

    public void SetHighScoreTimeBased(int HighScore)
    {
        PlayerPrefs.SetInt(HIGH_SCORE_TIMEBASED, HighScore);
    }

    public int GetHighScoreTimeBased()
    {
        return PlayerPrefs.GetInt(HIGH_SCORE_TIMEBASED);
    }

    public void SetExtraBall(int balls) 
    {
        PlayerPrefs.SetInt(EXTRA_BALL, balls);
    }

    public int GetExtraBall()
    {
        return PlayerPrefs.GetInt(EXTRA_BALL);
    }
}
