/*
 * Plays every sound for the game through one shared instance registered as BaseGame.sound. A
 * CM_SOUND value cast to int indexes _audioClipNames; GetAudioClip loads that path from Resources
 * on first use and caches it in audio_clips. Music alternates between audio_music and
 * audio_music2: FadeBgm starts the next track on the idle source, and Update crossfades the
 * volumes, stops the old source and swaps audio_music_main. A separate loop source has its own
 * one-second fade in and out, and effects rotate through the audio_effect slots. Music plays only
 * when saved option[0] is set, effects only when option[1] is set.
 */
using UnityEngine;

public class Sound_Control : MonoBehaviour {
	/// <summary>
	/// Effect slots; Play_MultySound cycles through them and Play_Sound addresses one directly by
	/// index.
	/// </summary>
	public AudioSource[] audio_effect;
	public AudioSource audio_music;
	public AudioSource audio_music2;
	public AudioSource audio_loop;
	public AudioSource audio_oneshot;
    /// <summary>
    /// Whichever of the two music sources is currently audible; Play_Music without a source and the
    /// pause and resume calls act on it.
    /// </summary>
    AudioSource audio_music_main;

	private int audio_index;
	private int audio_Maxindex;
	/// <summary>
	/// Volume the loop fade starts from, captured when a fade begins.
	/// </summary>
	private float audio_loop_volume = 1.0f;
	private float audio_loop_volume_fade_time;
	private bool _fadeInLoop;
	private bool _fadeOutLoop;

	AudioClip[] audio_clips;

    float _fadeTime;
	float _fadeDeltaTime;
	bool _fadeBgm;
    /// <summary>
    /// Position matters: GetAudioClip uses the CM_SOUND value as the array index, so each path is
    /// the sound its enum value plays.
    /// </summary>
    string[] _audioClipNames = {"sound/bgm_menu",
								"sound/bgm_gameover",
								"sound/bgm_ingame1",
								"sound/bgm_ingame2",
								"sound/bgm_title",
							
								"sound/eff_success",
								"sound/eff_result",
								"sound/eff_coin",
								"sound/eff_npc",
								"sound/eff_ball",
								"sound/eff_triger",
								"sound/eff_cannon",
								"sound/eff_bomb",
								"sound/eff_button",
								"sound/eff_levelup",
								"sound/eff_mission",
								"sound/eff_jump",
								"sound/eff_number",
								"sound/eff_newrecord",
								"sound/eff_fever",

								"sound/eff_bokjoo",
								"sound/eff_warf",
								"sound/eff_revival",
								"sound/eff_hak",
								"sound/eff_jara",
								"sound/eff_tiger",
								"sound/eff_ager",
								"sound/eff_dragon",
							
								"sound/voi_mission",
								"sound/voi_ready",
								"sound/voi_start",
								"sound/voi_supertime",
								"sound/voi_speedup",
								"sound/voi_abyo",
								"sound/voi_skl_hand",
								"sound/voi_skl_crazy",
								"sound/voi_skl_cloud",
								"sound/voi_skl_bigbody",
								"sound/voi_damage",
								"sound/voi_fever",
								"sound/voi_die",
								"sound/voi_boca",
								
								"sound/voi_skl_hand1",
								"sound/voi_skl_crazy1",
								"sound/voi_skl_cloud1",
								"sound/voi_skl_bigbody1",
								"sound/voi_damage1",
								"sound/voi_fever1",
								"sound/voi_die1",
								"sound/voi_aryo",
								
								"sound/voi_skl_hand2",
								"sound/voi_skl_crazy2",
								"sound/voi_skl_cloud2",
								"sound/voi_skl_bigbody2",
								"sound/voi_damage2",
								"sound/voi_fever2",
								"sound/voi_die2"

    };
	public void Clear ()
	{
		// Nothing to clear if Awake never allocated the cache.
		if (audio_clips == null) return;
		for (int ii = 0; ii < 57; ++ii)
		{
			audio_clips [ii] = null;
		}
	}
	~Sound_Control(){
		Clear ();
	}
	public bool _testSoundList;
	void Awake(){
		audio_index = 0;
		audio_Maxindex = audio_effect.Length;
		if(BaseGame.sound == null) BaseGame.sound = GetComponent<Sound_Control>();
		for(int ii=0; ii<audio_effect.Length; ii++){
			// Empty slots fall back to the AudioSource on this object through the component's
			// audio shortcut.
			if(!audio_effect[ii] && audio) audio_effect[ii] = audio;
		}
		if(!audio_music && audio) audio_music = audio;
		if(!audio_music2 && audio) audio_music2 = audio;
        // Music starts on audio_music, so the first FadeBgm brings the new track in on
        // audio_music2.
        audio_music_main = audio_music;

        audio_clips = new AudioClip[57];
        for (int ii = 0; ii < 57; ++ii)
        {
            audio_clips[ii] = null;
        }

		// A wrong count is only logged; Awake carries on.
		if(_audioClipNames.Length != 57)
		{
			Debug.LogError("_audioClipNames에 사운드 파일 경로를 추가나 삭제해 주세요.");
		}

		// An inspector check: it tries to load each path and stops at the first one missing,
		// without filling the cache.
		if(_testSoundList == true)
		{
			for(int ii = 0; ii < 57; ++ii)
			{
				if(Resources.Load(_audioClipNames[ii]) == null)
				{
					Debug.LogError(_audioClipNames[ii] + " 사운드 파일이 없습니다.");
					break;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		_FadeIn_Loop ();
		_FadeOut_Loop ();

        if (_fadeBgm)
        {
            _fadeDeltaTime += Time.deltaTime;
            // Fade progress; with a fade time of 2 s, after 0.5 s t is 0.25, so the outgoing
            // source sits at 0.75 and the incoming at 0.25. A zero fade time makes t infinite,
            // which clamps to 1 and swaps at once.
            float t = _fadeDeltaTime/_fadeTime;

            if(1.0f <= t)
            {
                t = 1.0f;
                _fadeBgm = false;
            }

            if(audio_music_main == audio_music)
            {
                audio_music.volume = 1.0f - t;
                audio_music2.volume = t;
            }
            else
            {
                audio_music2.volume = 1.0f - t;
                audio_music.volume = t;
            }

            // At the end the old source is stopped and the pointer flips, so the next FadeBgm
            // crossfades the other way.
            if(_fadeBgm == false)
            {
                if (audio_music_main == audio_music)
                {
                    audio_music_main = audio_music2;
                    audio_music.Stop();
                }
                else
                {
                    audio_music_main = audio_music;
                    audio_music2.Stop();
                }
            }
        }

	}

	public AudioClip GetAudioClip(int index)
	{
		// Loads on a cache miss and stores the result, so each clip is fetched from Resources once
		// while it stays cached.
		AudioClip clip = audio_clips[index];

		if (clip == null)
		{
			clip = (AudioClip)Resources.Load (_audioClipNames [index]);
			audio_clips[index] = clip;
		}

		return clip;
	}
    
    public void FadeBgm(float fadeTime, CM_SOUND nextBgm)
    {
        _fadeTime = fadeTime;
        _fadeDeltaTime = 0.0f;
        _fadeBgm = true;

        // The incoming track starts silent on the idle source; if music is off nothing starts, yet
        // the fade still runs and in the end stops the old source and swaps.
        if (audio_music_main == audio_music)
        {
            audio_music2.volume = 0.0f;
            Play_Music(nextBgm, true, audio_music2);
        }
        else
        {
            audio_music.volume = 0.0f;
            Play_Music(nextBgm, true, audio_music);
        }
    }

	public void Play_Sound(CM_SOUND _index, int _audioindex, bool _isloop){
		AudioClip _audio = GetAudioClip ((int)_index);
		// The clip is loaded even when effects are switched off.
		if(SaveLoad.instance.Get_Data().option[1]){
			audio_effect[_audioindex].loop = _isloop;
			audio_effect[_audioindex].clip = _audio;
			audio_effect[_audioindex].Play();
		}
	}
	public void Play_OneShot(CM_SOUND _index){
		AudioClip _audio = GetAudioClip ((int)_index);
		if(SaveLoad.instance.Get_Data().option[1]){
			audio_oneshot.PlayOneShot(_audio);
		}
	}
	public void Play_MultySound(CM_SOUND _index){
		Play_Sound(_index,audio_index, false);
		audio_index++;
		// Round robin over the slots; with 4 slots the calls use 0, 1, 2, 3, then 0 again.
		if(audio_index > audio_Maxindex -1) audio_index = 0;
	}
    void Play_Music(CM_SOUND _index, bool _isloop, AudioSource source)
    {
        if (SaveLoad.instance.Get_Data().option[0])
        {
            AudioClip _audio = GetAudioClip((int)_index);
            source.loop = _isloop;
            source.clip = _audio;
            source.Play();
        }
    }

	public void Play_Music(CM_SOUND _index, bool _isloop){
        Play_Music(_index, _isloop, audio_music_main);
	}
    // 재생중인 음악이 없는경우 false
    public bool Play_MusicIsPlaying()
    {
        if (audio_music_main.isPlaying)
        {
            return true;
        }
        else
            return false;
    }

	public bool Play_MusicIsPlaying(CM_SOUND _index)
	{
        AudioClip _audio = GetAudioClip((int)_index);
		// True only when the active source is playing this exact clip; the call may load the clip
		// to compare.
		if(audio_music_main.isPlaying && audio_music_main.clip == _audio) return true;
		else return false;
	}

	public void Play_Loop(CM_SOUND _index){
		// Resets to full volume and cancels any running loop fade before playing.
		audio_loop.volume = 1.0f;
		_fadeInLoop = false;
		_fadeOutLoop = false;
		Play_Music(_index,true, audio_loop);
	}
	public void Stop_Loop(){
		_fadeInLoop = false;
		_fadeOutLoop = false;
		audio_loop.Stop ();

	}
	public void FadeIn_Loop(){
		// Both fades start from the current volume and begin only while the loop is playing.
		audio_loop_volume = audio_loop.volume;
		audio_loop_volume_fade_time = 0.0f;
		if(audio_loop.isPlaying){
			_fadeOutLoop = false;
			_fadeInLoop = true;;
		}
	}
	public void FadeOut_Loop(){
		audio_loop_volume = audio_loop.volume;
		audio_loop_volume_fade_time = 0.0f;
		if(audio_loop.isPlaying){
			_fadeOutLoop = true;
			_fadeInLoop = false;
		}
	}
	void _FadeOut_Loop(){
		if(!_fadeOutLoop) return ;


		audio_loop_volume_fade_time += Time.deltaTime;

		// Elapsed seconds are the Lerp weight, which Mathf.Lerp clamps to 0..1, so a fade lasts
		// about one second whatever the start volume; from 0.6, half a second in the volume is
		// 0.3.
		audio_loop.volume = Mathf.Lerp (audio_loop_volume, 0.0f, audio_loop_volume_fade_time);
		if(audio_loop.volume <= 0.0f){
			_fadeOutLoop = false;
		}
	}
	void _FadeIn_Loop(){
		if(!_fadeInLoop) return ;
		
		
		audio_loop_volume_fade_time += Time.deltaTime;

		audio_loop.volume =  Mathf.Lerp (audio_loop_volume, 1.0f, audio_loop_volume_fade_time);;
		if(audio_loop.volume >= 1.0f){
			_fadeInLoop = false;
		}
	}
	public void Play_SoundOn(){
		// Only volumes of the active music and the loop are restored; nothing is restarted.
		audio_music_main.volume = 1;
		audio_loop.volume = 1;
	}
	public void Play_SoundOff(){
		// Effects stop, the crossfade is cancelled, and both music sources and the loop are muted
		// but keep playing.
		Stop_Sound();
		_fadeBgm = false;
		audio_music.volume = 0;
		audio_music2.volume = 0;
		audio_loop.volume = 0;
	}
	public void Stop_Sound(){
		for(int ii=0; ii<audio_effect.Length; ii++){
			audio_effect[ii].Stop();
		}
	}
	public void Stop_Sound(int _index){
		audio_effect[_index].Stop();
	}
	public void Stop_Music(){
		_fadeBgm = false;
		audio_music.Stop();
		audio_music2.Stop();
	}
	public void Pause_Play(){
		// Pauses effects and the active music; the loop and one-shot sources carry on.
		for(int ii=0; ii<audio_effect.Length; ii++){
			audio_effect[ii].Pause();
		}
		audio_music_main.Pause();
	}
	public void Pause_MainPlay(){
		if(!SaveLoad.instance.Get_Data().option[0])
			return ;

		// Mutes instead of pausing, so the track keeps its position; nothing happens when music is
		// switched off.
		audio_music_main.volume = 0;
	}
	public void Reaume_MainPlay(){
		if(!SaveLoad.instance.Get_Data().option[0])
			return ;

		audio_music_main.volume = 1;
	}
	public void Stop_ALLPlay(){
		// Stops effects and the active music only; the loop source keeps playing.
		for(int ii=0; ii<audio_effect.Length; ii++){
			audio_effect[ii].Stop();
		}
		audio_music_main.Stop();
	}
}
