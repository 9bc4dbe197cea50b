/*
 * Keeps one music player alive across scene loads and ties its playback to the "MusicDisabled"
 * PlayerPrefs flag, where 0 or a missing key means music is on. Start replays the stored choice,
 * and the toggle methods flip that flag.
 */
using UnityEngine;

public class MusicSingletonManagerScript : MonoBehaviour {
	// Gestiona el audio de la musica del juego

	public AudioSource musicSource;


	private static MusicSingletonManagerScript instance = null;
	
	
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			// Only this component is destroyed, so a duplicate's GameObject and its AudioSource
			// stay in the scene.
			Destroy(this);
		}
	}

	public static MusicSingletonManagerScript getInstance() {
		return instance;
	}

	// Use this for initialization
	void Start () {
		bool musicEnabled = PlayerPrefs.GetInt("MusicDisabled") == 0 ? true : false;
		if (musicEnabled) {
			SetMusicDisabled(false);
		}
	}

	/// <summary>
	/// The flag is saved before playback is touched, so the choice persists even when the
	/// AudioSource is already in the requested state.
	/// </summary>
	public void SetMusicDisabled(bool disable){
		PlayerPrefs.SetInt ("MusicDisabled", disable ? 1 : 0);
		PlayerPrefs.Save ();
		
		if (disable) {
			if (this.musicSource.isPlaying) {
				this.musicSource.Stop ();
			}
		} else {
			if (!this.musicSource.isPlaying) {
				this.musicSource.Play ();
			}
		}
	}
	
	public bool IsMusicaEnabled(){
		return PlayerPrefs.GetInt ("MusicDisabled") == 0 ? true : false;
	}
	
	public void cambiarEstadoMusica() {
		// Passing the current enabled state as "disable" inverts it: enabled true becomes
		// disabled, and false becomes enabled.
		SetMusicDisabled (IsMusicaEnabled ());
	}

	public static void cambiarEstadoMusicaStatic() {
		if(getInstance() != null) {
			getInstance().cambiarEstadoMusica();
		}
	}
}
