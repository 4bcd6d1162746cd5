/*
 * Keeps the mute state of the background music and of every effect source in step with the Sound
 * and Music preferences in TheGameController, rechecking them every frame. At start it shows each
 * preference on its toggle button. In the MainMenu scene that is a UI sprite, and in scenes whose
 * name contains GamePlay it is a renderer material. The four Change methods flip a preference
 * between 0 and 1 and refresh the matching button: the sprite pair in the menu and the material
 * pair in gameplay. Other scripts play clips through Sounds by index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioSource BGMusic;
	/// <summary>
	/// Other scripts use fixed indices here, for example 3 for throws and 12 for barrel spawns, so
	/// the order set in the Inspector matters.
	/// </summary>
	public AudioSource[] Sounds;
	[SerializeField]
	GameObject SoundButton,MusicButton;
	[SerializeField]
	Sprite [] SoundSprites,MusicSprites;
	[SerializeField]
	Material[] SoundMaterial,MusicMaterial;

	public AudioClip[] LevelCompleteClip;
	public AudioClip[] GameOverClip;
	public AudioClip[] BallThrowClip;
	public AudioClip[] WoodHitClip;
	public AudioClip[] CanHitClip;
	public AudioClip[] PauseClip;
	public AudioClip[] InstantiateBarrelClip;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Preferences are used directly as array indices, so they must be 0 or 1 here.
		if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
		{
			SoundButton.GetComponent<Image>().sprite = 
				SoundSprites[TheGameController.instance.GetSound()];

			MusicButton.GetComponent<Image>().sprite = 
				MusicSprites[TheGameController.instance.GetMusic()];
		}

		else if (SceneManager.GetActiveScene().name.Contains("GamePlay"))
		{
			SoundButton.GetComponent<Renderer>().sharedMaterial = 
				SoundMaterial[TheGameController.instance.GetSound()];

			MusicButton.GetComponent<Renderer>().sharedMaterial = 
				MusicMaterial[TheGameController.instance.GetMusic()];
		}
	}

	// Update is called once per frame
	void Update () {

		MusicPreference ();
		// Runs every frame, so a toggle takes effect without any extra call.
		SoundPreference (Sounds);

	}	

	void MusicPreference()
	{
		if (TheGameController.instance.GetMusic() == 1) {
			BGMusic.mute = false;
		} else {
			BGMusic.mute = true;
		}
	}

	void SoundPreference(AudioSource[] _Sounds)
	{
		if (TheGameController.instance.GetSound()==1) 
		{
			for (int i = 0; i < _Sounds.Length; i++) 
			{
				_Sounds [i].mute = false;
			}
		} else 
		{
			for (int i = 0; i < _Sounds.Length; i++) 
			{
				_Sounds [i].mute = true;
			}
		}
	}

	public void ChangeSoundSprite()
	{
		// The click plays before the preference changes; mute states are only updated by the next
		// Update.
		Sounds [0].Play ();
		// A stored value other than 0 or 1 is left unchanged by this toggle.
		if (TheGameController.instance.GetSound() == 0) 
		{
			TheGameController.instance.SetSound (1);
		} 

		else if(TheGameController.instance.GetSound()==1)
		{
			TheGameController.instance.SetSound (0);
		}

		SoundButton.GetComponent<Image> ().sprite = SoundSprites [TheGameController.instance.GetSound ()];
	}

	public void ChangeMusicSprite()
	{
		Sounds [0].Play ();
		if (TheGameController.instance.GetMusic() == 0)
		{
			TheGameController.instance.SetMusic(1);
		} 

		else if(TheGameController.instance.GetMusic()==1)
		{
			TheGameController.instance.SetMusic(0);
		}

		MusicButton.GetComponent<Image> ().sprite = MusicSprites [TheGameController.instance.GetMusic ()];
	}

	/// <summary>
	/// Same toggle as ChangeSoundSprite but for the 3D button, using click sound slot 1.
	/// </summary>
	public void ChangeSoundMaterial()
	{
		Sounds [1].Play ();
		if (TheGameController.instance.GetSound() == 0)
		{
			TheGameController.instance.SetSound(1);
		} 

		else if(TheGameController.instance.GetSound()==1)
		{
			TheGameController.instance.SetSound(0);
		}

		SoundButton.GetComponent<Renderer> ().sharedMaterial = SoundMaterial [TheGameController.instance.GetSound ()];
	}

	public void ChangeMusicMaterial()
	{
		Sounds [1].Play ();
		if (TheGameController.instance.GetMusic()==0)
		{
			TheGameController.instance.SetMusic(1);
		} 

		else if(TheGameController.instance.GetMusic()==1)
		{
			TheGameController.instance.SetMusic(0);
		}

		MusicButton.GetComponent<Renderer> ().sharedMaterial = MusicMaterial [TheGameController.instance.GetMusic ()];
	}

}
