using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 48: Sound_Control plays each scene's music, the effects and the chosen character's
/// voices from the clips under Resources/sound, and obeys the save's music and effect switches.</summary>
public class SoundTests : GameTest
{
	static Sound_Control Sound => BaseGame.sound;

	static string Name(AudioSource s) => s.clip == null ? null : s.clip.name;

	static void UntilTutorialJump() => Until(() => Application.loadedLevel == 5 && BaseGame.chrscript != null && BaseGame.chrscript.Chr_State == CHR_STATE.JUMP_UP, 300);

	[Fact]
	public void Job48_music_per_scene_effects_and_voices_obey_the_switches()
	{
		SaveLoad save = new SaveLoad();   // a player who chose the third character before
		save.Get_Data().selectchr = 2;
		save.Save_Data();
		Launch(Me, "Login_Guest");
		Assert.All(Enumerable.Range(0, 57), i => Assert.NotNull(Sound.GetAudioClip(i)));
		Assert.Equal("bgm_title", Name(Sound.audio_music));
		Assert.False(Sound.audio_music.loop);
		// The tutorial opens in fever (the character's fever voice) and the fever ends in a jump.
		UntilTutorialJump();
		Assert.Equal(new[] { "voi_fever2", "eff_jump", null, null }, Sound.audio_effect.Select(Name));
		Assert.False(Sound.Play_MusicIsPlaying());

		Restart();
		LoginToMenu();
		Assert.True(Sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU));
		Assert.True(Sound.audio_music.loop);
		// The cross-fade: the next track rises on the second source as the first falls, then stops it.
		Sound.FadeBgm(1f, CM_SOUND.BGM_GAMEOVER);
		Run(25);
		Assert.Equal(0.5f, Sound.audio_music.volume, 1);
		Assert.Equal(0.5f, Sound.audio_music2.volume, 1);
		Run(26);
		Assert.False(Sound.audio_music.isPlaying);
		Assert.Equal(1f, Sound.audio_music2.volume);
		Assert.True(Sound.Play_MusicIsPlaying(CM_SOUND.BGM_GAMEOVER));

		// Both switches off in the options: the music stops, and neither the Start button nor the
		// tutorial's voice and jump make a sound.
		Until(() => Shown("11_menu_bottom"), 100);
		Find("11_menu_bottom").SendMessage("Set_Option");
		Find("15_menu_option").SendMessage("Set_Music");
		Find("15_menu_option").SendMessage("Set_Effect");
		Assert.False(Sound.Play_MusicIsPlaying());
		Find("11_menu_bottom").SendMessage("Set_Start");
		Assert.All(Sound.audio_effect, s => Assert.Null(s.clip));
		UntilTutorialJump();
		Assert.All(Sound.audio_effect, s => Assert.Null(s.clip));

		// The switch is kept: the next launch's title plays no music.
		Restart();
		Launch();
		Assert.Null(Sound.audio_music.clip);
	}
}
