/*
 * A scene-local store of gameplay state and scene references, shared by the spawning, timing and
 * sound scripts through the static instance. Start resets the score multiplier to 1 and the
 * time-mode clock to 1:00, unpaused.
 */
using UnityEngine;

public class VariableManager : MonoBehaviour {

	public static VariableManager instance;

	[HideInInspector]
	public int GameplayScore, ScoreMultiplier;
	[HideInInspector]
	public bool touched,FirstBallThrown,HighScoredOnce,usingExtraBall,RBKinematic,
	BarrelCloneGenerated,isInsrtucationOpen;
	public GameObject ScoreText,HighScoreText,ScoreMultiplierText,ExtraBallInBoardText,
	FrontPanel,ScoreMultiplierObject,LeftBalls,NewRecord,ExtraBallObject;
	public Material[] LeftBallMaterial;
	public GameObject ExtraBallParticle,BlastBarrelParticle,BlastObject,CylinderParticle;
	public GameObject ExtraBallText,ExtraTimeText,_5MinusText,TimeUpText;
	public Material ExtraBallMaterial;
	[HideInInspector]
	public GameObject CurrentPlayer,PreviousPlayer;
	public GameObject Hand_Obj,FrontPanel3D,TransparentPanel3D;
	public Animator PausePanelAnimator;
	public Animator[] PanelCube;
	public AnimationClip PausePanelAnimClip,FrontPanelClip;
	public Material Pause,Resume;
	public Rigidbody[] BarrelRB;

	//For TimeBase
	public int minutes;
	public int Seconds;
	public TextMesh TimerText;
	public bool isPaused, isGameOver;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ScoreMultiplier = 1;
		minutes = 1;
		Seconds = 0;
		isPaused = false;
		isGameOver = false;
	}

	void OnDestroy() 
	{
		// Cleared so the static instance does not point at a destroyed object after the scene
		// unloads.
		instance = null;
	}
}
