/*
 * Plays game audio through sources added in Awake: one looping BGM source, one music source, and
 * 16 pooled sources each for effects and voices. Clips are chosen by index from inspector arrays.
 * SoundVolume holds mute and per-channel levels, and Update copies them to every source each
 * frame, so a change takes effect on the next frame.
 */
using UnityEngine;



/// <summary>
/// Init resets every level to full and unmutes.
/// </summary>
[System.Serializable]
public class SoundVolume {
	public bool Mute = false;
	public float BGM = 1.0f;
	public float Music = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;

	public SoundVolume(){}

	public void Init(){
		BGM = 1.0f;
		Music = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
	}
	
	
	
};

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance {
		get {
			if(instance == null){
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if(instance == null) {
					Debug.LogError("SoundManager Instance Error");
				}
			}
			return instance;
		}
	}
	protected static SoundManager instance;
	
	
	public bool isMusicPlaying = false;
	public bool isSEPlaying = false;
	
	private AudioSource[] SEsources = new AudioSource[16];
	private AudioSource[] VoiceSources = new AudioSource[16];
	private AudioSource BGMsource;
	private AudioSource MusicSource;
	
	public AudioClip[] BGM;
	public AudioClip[] Music;
	public AudioClip[] SE;
	public AudioClip[] Voice;
	public int CurrentBGM = 0;
	public SoundVolume volume = new SoundVolume ();

	/// <summary>
	/// Keeps one manager across scene loads by destroying this object when more than one
	/// SoundManager-tagged object exists.
	/// </summary>
	void Awake () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("SoundManager");

		if (objs.Length > 1) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
		}

		BGMsource = this.gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true; 
		MusicSource = this.gameObject.AddComponent<AudioSource>();

		for(int i=0; i<SEsources.Length ; i++){
		SEsources[i] = this.gameObject.AddComponent<AudioSource>();
		}
		for(int i=0; i<VoiceSources.Length ; i++){
			VoiceSources[i] = this.gameObject.AddComponent<AudioSource>();
		}
	}
	
	void Update () {
		BGMsource.mute = volume.Mute;
		MusicSource.mute = volume.Mute;
		foreach(AudioSource obj in SEsources)
		{
			obj.mute = volume.Mute;
		}
		foreach(AudioSource obj in VoiceSources)
		{
			obj.mute = volume.Mute;
		}
		
		BGMsource.volume = volume.BGM;
		MusicSource.volume = volume.Music;
		foreach(AudioSource obj in SEsources)
		{
			obj.volume = volume.SE;
		}
		foreach(AudioSource obj in VoiceSources)
		{
			obj.volume = volume.Voice;
		}
		// Mirrors the music source's playing state once per frame.
		isMusicPlaying = MusicSource.isPlaying;
	}

	public void PlayBGM(int index){
		// Each play method ignores an index outside its clip array.
		if(0 > index || BGM.Length <= index)
		{
			return;
		}
		// Requesting the clip already loaded does not restart it, so the BGM keeps its position.
		if (BGMsource.clip == BGM [index]) {			//より回ゲージ対策
			return;
		}

		BGMsource.Stop();
		BGMsource.clip = BGM [index];
		BGMsource.Play();
		CurrentBGM = index;
	}

	public void StopBGM(){
		BGMsource.Stop();
		BGMsource.clip = null;
	}


	public void PlayMusic(int index){
		if(0 > index || Music.Length <= index)
		{
			return;
		}
		MusicSource.Stop();
		MusicSource.clip = Music[index];
		MusicSource.Play();
	}
	/// <summary>
	/// Pause keeps the clip, so PlayPausedMusic resumes from the same point; StopMusic clears it
	/// instead.
	/// </summary>
	public void PauseMusic(){
		MusicSource.Pause();
	}
	public void PlayPausedMusic(){
		MusicSource.Play();
	}
	public void StopMusic(){
		MusicSource.Stop();
		MusicSource.clip = null;
	}
	
	public void PlaySE(int index){
		if(0 > index || SE.Length <= index)
		{
			return;
		}
		// Uses the first idle source of the 16. When all are busy the effect is dropped, so a 17th
		// overlapping effect is silent.
		foreach(AudioSource obj in SEsources)
		{
			if(!obj.isPlaying)
			{
				obj.clip = SE[index];
				obj.Play();
				break;
			}
		}
	}
	public void StopSE(){
		foreach(AudioSource obj in SEsources)
		{
			obj.Stop();
			obj.clip = null;
		}
	}
	/// <summary>
	/// True if any pooled effect source is still playing.
	/// </summary>
	public bool IsSEPlaying(){
		bool isSEPlaying = false;
		foreach (AudioSource obj in SEsources) {
			if(obj.isPlaying)
			{
				isSEPlaying = true;
				break;
			}
		}
		return isSEPlaying;
	}
	
	public void PlayVoice(int index){
		if(0 > index || Voice.Length <= index)
		{
			return;
		}
		// Same first-idle pooling as PlaySE, over the voice sources.
		foreach(AudioSource obj in VoiceSources)
		{
			if(!obj.isPlaying)
			{
				obj.clip = Voice[index];
				obj.Play();
				break;
			}
		}
	}
	public void StopVoice(){
		foreach(AudioSource obj in VoiceSources)
		{
			obj.Stop();
			obj.clip = null;
		}
	}
}
