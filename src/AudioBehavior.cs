/*
 * Plays a looping engine sound and background music on two AudioSources that Start adds to the
 * car. Each frame it ties the engine pitch and the exhaust smoke to the car's engine revolutions.
 * Both volumes come from the integer PlayerPrefs keys "sound" and "music".
 */
using UnityEngine;

public class AudioBehavior : MonoBehaviour {

    public CarBehavior car;
    public AudioClip music;
    public float maximumSmokeEmit;
    public float minimumSmokeEmit;

    private AudioSource audioPlayer;
    private AudioSource musicPlayer;

    public float ophm;

    private ParticleEmitter enhaustSmoke;

	// Use this for initialization
	void Start () {
        car = gameObject.GetComponent<CarBehavior>();
        ophm = 1000f;

        int effect_volume = PlayerPrefs.GetInt("sound");
        
        audioPlayer = gameObject.AddComponent<AudioSource>();
        audioPlayer.clip = Resources.Load(Player.Instance.carSettings.engine_sound, typeof(AudioClip)) as AudioClip;
        audioPlayer.loop = true;
        audioPlayer.volume = effect_volume;
        // Pitch starts at 0, so the engine stays silent until the first Update sets a pitch from
        // the car.
        audioPlayer.pitch = 0f;
        audioPlayer.Play();

        int music_value = PlayerPrefs.GetInt("music");
        musicPlayer = gameObject.AddComponent<AudioSource>();
        musicPlayer.clip = music;
        musicPlayer.loop = true;
        musicPlayer.volume = music_value;
        
        musicPlayer.Play();

        enhaustSmoke = transform.FindChild("EnhaustSmoke_0").GetComponent<ParticleEmitter>();
        enhaustSmoke.minEmission = minimumSmokeEmit;
	}
	
	// Update is called once per frame
	void Update () {
        ophm = car.motorOPHM;
        // Pitch is 0.8 at the redline. For example, 5200 revolutions against a redline of 6500
        // give 5200 × 0.8 / 6500 = 0.64, and the smoke's maxEmission is scaled by the same 0.64.
        audioPlayer.pitch = Mathf.Abs(ophm * 0.8f /car.redlineOPHM);
        enhaustSmoke.maxEmission = maximumSmokeEmit * audioPlayer.pitch;
        
	}
}
