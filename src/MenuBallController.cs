/*
 * Drives the menu ball: the player drags it sideways at a fixed height, and once the pointer rises
 * past a threshold, releasing it throws the ball. The throw converts the throw start and release
 * screen points to world space. It then pushes SpawnMenuBall's current ball with an impulse and
 * asks SpawnMenuBall to spawn a new one. Collisions decide the outcome. A floor hit destroys the
 * ball. Hitting one of the two mode targets writes TheGameController's shared fields and loads the
 * loading scene after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuBallController : MonoBehaviour {

	/// <summary>
	/// Holds the ball whose Awake ran last; SpawnMenuBall reads ThrowStarted through it.
	/// </summary>
	public static MenuBallController instance;
	[SerializeField]
	GameObject Player;
	Vector3 touchStart,touchEnd;
	/// <summary>
	/// InitialMousePosY is the screen height the pointer must pass during a drag to arm the throw.
	/// </summary>
	public float StartTime,DragTimeDiff,TempMousePosY,InitialMousePosY;
	[SerializeField]
	AnimationClip ballAnimationClip;
	[SerializeField]
	Transform TargetPoint;
	Vector3 screenPoint,offset;
	/// <summary>
	/// TempX keeps the previous drag x so the next drag frame can tell which way the ball moved.
	/// </summary>
	float TempX,BallInitY;
	/// <summary>
	/// ThrowStarted switches on when the drag crosses the height threshold; it stops further
	/// dragging and lets the release trigger the throw.
	/// </summary>
	public bool isTimeSet,ThrowStarted,touched;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		BallInitY = this.transform.position.y;

		// The start animation plays once, and then the Animator is switched off after one clip
		// length.
		StartCoroutine (WaitForStopBallStartAnimation ());
	}

	void OnMouseUp() 
	{
		if (ThrowStarted == true) {
			touchEnd = Input.mousePosition;
			ThrowBall ();
		}
	}

	void OnMouseDown() 
	{
	
		// A press stops the animation at once, even if it comes before the start coroutine has
		// done so.
		this.transform.GetComponent<Animator>().enabled = false;
		screenPoint = Camera.main.WorldToScreenPoint (transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		touched = true;
		// The throw arms only after the pointer rises 50 pixels above the press point. For
		// example, a press at y=200 arms once y exceeds 250.
		InitialMousePosY = Input.mousePosition.y+50;
	}

	void OnMouseDrag()
	{

		if (ThrowStarted == false) {
			// Only the x of this conversion is kept, because y is set back to the ball's height
			// next, so dragging moves the ball along x alone.
			var curScreenPoint = new Vector3 (Input.mousePosition.x, this.transform.position.y, screenPoint.z);

			var curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint);
			
			curPosition.y = this.transform.position.y;
			this.transform.position = curPosition;

			// Sideways position is clamped to the range -3 to 3 world units.
			if(this.transform.position.x < -3f)
			{
				this.transform.position = new Vector3 (-3f,this.transform.position.y,this.transform.position.z);
			}

			if(this.transform.position.x > 3f)
			{
				this.transform.position = new Vector3 (3f,this.transform.position.y,this.transform.position.z);
			}

			// Spins 4 degrees per drag frame about z according to the direction of travel, and
			// does not spin when x is unchanged.
			if (this.transform.position.x < TempX) 
			{
				this.transform.Rotate (0f, 0f, 4);
			} 
			else if(this.transform.position.x > TempX)
			{
				this.transform.Rotate (0f, 0f, -4);
			}

			TempX = this.transform.position.x;


			if (Input.mousePosition.y > InitialMousePosY) {
				ThrowStarted = true;
				touched = true;
				// The throw's start point is the first pointer position above the threshold, not
				// the press point.
				touchStart = Input.mousePosition;
			}
		}
	}

	public void ThrowBall()
	{
		if (touched == true)
		{	
			SoundManager.instance.Sounds[3].PlayOneShot(SoundManager.instance.BallThrowClip[Random.Range(0,SoundManager.instance.BallThrowClip.Length)]);
			touched = true;

			Vector3 startPos = new Vector3 ();
			Vector3 endPos = new Vector3 ();

			// The two points are projected at slightly different distances from the camera, so
			// their world difference is not purely the screen drag; its z is then overwritten with
			// 0.1.
			touchStart.z = Camera.main.nearClipPlane - 0.2f;
			touchEnd.z = Camera.main.nearClipPlane - 0.08f;

			startPos = Camera.main.ScreenToWorldPoint (touchStart);
			endPos = Camera.main.ScreenToWorldPoint (touchEnd);

			Vector3 dragVector = endPos - startPos;

			dragVector.z = 0.1f;

			SpawnMenuBall.instance.CurrentPlayer.GetComponent<Rigidbody>().useGravity = true;
			// The impulse, the drag vector times 600, goes to the ball SpawnMenuBall tracks as
			// current; Ins_ball then spawns the next ball and replaces that reference.
			SpawnMenuBall.instance.CurrentPlayer.GetComponent<Rigidbody> ().AddForce (dragVector*600f,ForceMode.Impulse);
		
			SpawnMenuBall.instance.Ins_ball();
		}
	}

	IEnumerator WaitForStopBallStartAnimation()
	{
		yield return new WaitForSeconds (ballAnimationClip.length);
		this.gameObject.GetComponent<Animator> ().enabled = false;
	}

	void OnCollisionEnter(Collision target)
	{
		// Targets are recognised by object name, so renaming them in the scene changes what these
		// checks match.
		if(target.gameObject.name.Equals("BallFloor")) 
		{
			Destroy(this.gameObject);
		}

		if(target.gameObject.name.Equals("BallObstacle")) 
		{
			SoundManager.instance.Sounds[2].Play();
		}

		if (target.gameObject.name.Equals("BallBase_PlayMode")) 
		{
			SoundManager.instance.Sounds [1].Play ();
			// Ball-based mode starts from the first barrel layout with five balls and no bottles
			// counted; SpawnController reads these fields, and LoadedScene, in its Start.
			TheGameController.instance.BarrelPrefabCount = 0;
			TheGameController.instance.NumberOfBalls = 5;
			TheGameController.instance.NumberOfBarrels = 0;
			TheGameController.instance.LoadedScene = "GamePlay_BallBased";
			StartCoroutine(LoadScene());
		}

		if (target.gameObject.name.Equals("TimeBase_PlayMode")) 
		{
			SoundManager.instance.Sounds [1].Play ();
			TheGameController.instance.LoadedScene = "GamePlay_TimeBased";
			StartCoroutine (LoadScene ());
		}

	}

	IEnumerator LoadScene()
	{
		// The 0.3 second wait lets the hit sound start before the scene changes.
		yield return new WaitForSeconds (0.3f);
		Application.LoadLevel ("LoadingScene");
	}
}
