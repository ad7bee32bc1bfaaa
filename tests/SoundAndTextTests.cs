/*
 * Covers MusicManager playback and fades, the sound toggle and how it holds across a scene load,
 * VolumeGroup chains and pooled GameSound playback, and text lookup through GTXTStorageLoc, Lang
 * and PluginScript. Volumes are checked as products of topVolume and GameSounds' mainVolume, and
 * fades by how far the volume has fallen after a number of frames. Text tables are tab-separated
 * TextAsset strings loaded through Table; Lang.strLoading and GTXTStorageLoc.Instance are static,
 * and the second half of the language test relies on that.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndTextTests : SceneTest
{
	/// <summary>
	/// topVolume 0.8 times a mainVolume of 0.5 gives the 0.4 the test expects; fadeMusicSpeed 1
	/// sets how fast a fade runs.
	/// </summary>
	static MusicManager Music(string name)
	{
		MusicManager music = Mission.Make(name, Vector3.zero).AddComponent<MusicManager>();
		music.gameObject.AddComponent<AudioSource>();
		music.topVolume = 0.8f;
		music.fadeMusicSpeed = 1f;
		return music;
	}

	[Fact]
	public void MusicPlaysAtTopTimesMainVolumeFadesBetweenClipsAndStops()
	{
		MusicManager first = null, copy = null;
		AudioClip intro = new AudioClip(), battle = new AudioClip();
		EngineHost.LoadScene(() =>
		{
			Mission.Make("sounds", Vector3.zero).AddComponent<GameSounds>();
			first = Music("music");
			copy = Music("music copy");
			Mission.Make("start", Vector3.zero).AddComponent<StartMusic>().musicClip = intro;
		});
		GameSounds.gameSounds.mainVolume = 0.5f;
		EngineHost.Step();
		// The second MusicManager must remove itself, so MusicManager.manager stays on the first
		// one.
		Assert.True(copy == null);
		Assert.Same(first, MusicManager.manager);
		AudioSource source = first.audio;
		Assert.Same(intro, source.clip);
		Assert.Equal(0.4f, source.volume, 3);
		// Switching to battle first fades the intro: ten frames later it is still the intro, at
		// 0.2, half of 0.4. By 25 frames the battle clip plays at 0.4.
		first.PlayMusic(battle);
		EngineHost.Step(10);
		Assert.Same(intro, source.clip);
		Assert.Equal(0.2f, source.volume, 3);
		EngineHost.Step(15);
		Assert.Same(battle, source.clip);
		Assert.Equal(0.4f, source.volume, 3);
		Mission.Make("stop", Vector3.zero).AddComponent<StopMusic>();
		EngineHost.Step(25);
		Assert.False(source.isPlaying);
		first.PlayMusic(intro);
		// A stop right after a play, then a new play five frames later, must still leave the
		// battle clip playing after 40 frames.
		first.StopMusic();
		EngineHost.Step(5);
		first.PlayMusic(battle);
		EngineHost.Step(40);
		Assert.True(source.isPlaying);
		Assert.Same(battle, source.clip);
	}

	[Fact]
	public void TheSoundToggleFlipsTheMainVolumeTheMusicFollowsTheIconsMatchAndItHoldsAcrossASceneLoad()
	{
		MA_SoundToggle toggle = null;
		MusicManager music = null;
		Sprite on = new Sprite(), off = new Sprite();
		EngineHost.LoadScene(() =>
		{
			Mission.Make("sounds", Vector3.zero).AddComponent<GameSounds>();
			music = Music("music");
			MA_Sprite icon = Mission.Make("icon", Vector3.zero).AddComponent<MA_Sprite>();
			icon.gameObject.AddComponent<SpriteRenderer>();
			icon.sprites = new[] { off, on };
			toggle = Mission.Make("toggle", Vector3.zero).AddComponent<MA_SoundToggle>();
			toggle.animateSoundOff = new[] { new MenuAnimate { animation = icon, index = 0 } };
			toggle.animateSoundOn = new[] { new MenuAnimate { animation = icon, index = 1 } };
		});
		EngineHost.Step();
		SpriteRenderer shown = toggle.animateSoundOn[0].animation.GetComponent<SpriteRenderer>();
		Assert.Same(on, shown.sprite);
		// Index 0 switches sound off: mainVolume and the music drop to 0 and the icon shows the
		// off sprite.
		toggle.StartAnimating(0, null, 0f);
		Assert.Equal(0f, GameSounds.gameSounds.mainVolume);
		Assert.Equal(0f, music.audio.volume);
		Assert.Same(off, shown.sprite);
		// After the load, a new GameSounds in the next scene must still read 0, so the toggled
		// volume outlives the scene.
		Application.LoadLevel("next");
		EngineHost.LoadScene(() => Mission.Make("sounds", Vector3.zero).AddComponent<GameSounds>());
		EngineHost.Step();
		Assert.Equal(0f, GameSounds.gameSounds.mainVolume);
	}

	[Fact]
	public void AVolumeGroupMultipliesInItsParentsAndAGameSoundPlaysPooledAtItsPoint()
	{
		VolumeGroup top = new GameObject().AddComponent<VolumeGroup>(), mid = new GameObject().AddComponent<VolumeGroup>(), leaf = new GameObject().AddComponent<VolumeGroup>();
		top.volume = 0.5f;
		mid.volume = 0.8f;
		leaf.volume = 0.5f;
		mid.parentGroup = top;
		leaf.parentGroup = mid;
		// A leaf's volume is its own times each parent's: 0.5 × 0.8 × 0.5 = 0.2.
		Assert.Equal(0.2f, leaf.volume, 4);

		new GameObject().AddComponent<GameSounds>().mainVolume = 0.7f;
		GameObject prefab = EngineHost.Prefab("beep");
		prefab.AddComponent<AudioSource>().playOnAwake = false;
		GameSound beep = prefab.AddComponent<GameSound>();
		// Play must take an instance from the prefab's pool, place it at the given point under the
		// pool's object, and play it at the mainVolume of 0.7.
		GameSound played = beep.Play(new Vector3(1f, 2f, 3f));
		Assert.Same(ResourcePool.FindPoolByPrefab(beep), played.transform.parent.GetComponent<ResourcePool>());
		Near(new Vector3(1f, 2f, 3f), played.transform.position);
		Assert.True(played.audio.isPlaying);
		Assert.Equal(0.7f, played.audio.volume);
	}

	GTXTStorageLoc Table(string text)
	{
		GameObject prefab = EngineHost.Prefab("texts");
		// The table is tab-separated, with a header row of id and language codes; null gives a
		// GTXTStorageLoc with no table.
		prefab.AddComponent<GTXTStorageLoc>().table = text == null ? null : new TextAsset(text);
		return (GTXTStorageLoc)Object.Instantiate(prefab.GetComponent<GTXTStorageLoc>());
	}

	[Fact]
	public void LabelsGetTheirTextInTheSystemLanguageOrEnglishAndTheStatusStringsLoadOnce()
	{
		Application.systemLanguage = SystemLanguage.German;
		// quit has an empty German cell, so it must fall back to English Quit; play and loading
		// have German text.
		Table("id\ten\tde\nplay\tPlay\tSpielen\nquit\tQuit\t\nloading\tLoading\tLaden");
		Text play = new GameObject().AddComponent<Text>(), quit = new GameObject().AddComponent<Text>();
		play.gameObject.AddComponent<Lang>().locID = "play";
		quit.gameObject.AddComponent<Lang>().locID = "quit";
		TextMesh mesh = new GameObject().AddComponent<TextMesh>();
		LangTextMesh meshLang = mesh.gameObject.AddComponent<LangTextMesh>();
		meshLang.locID = "play";
		meshLang.textMesh = mesh;
		EngineHost.Step();
		Assert.Equal(new[] { "Spielen", "Quit", "Spielen" }, new[] { play.text, quit.text, mesh.text });
		Assert.Equal("Laden", Lang.strLoading);
		Application.systemLanguage = SystemLanguage.English;
		// A second table with no data, and English as the language, must leave strLoading at Laden
		// because it loads once. upl_comp, which is in neither table given here, must still
		// resolve to Upload complete.
		Table(null);
		new GameObject().AddComponent<Text>().gameObject.AddComponent<Lang>().locID = "upl_comp";
		EngineHost.Step();
		Assert.Equal("Laden", Lang.strLoading);
		Assert.Equal("Upload complete", GTXTStorageLoc.Instance.Get("upl_comp"));
	}

	[Theory]
	[InlineData(SystemLanguage.Chinese, GTXTStorageLoc.ELanguage.zh)]
	[InlineData(SystemLanguage.Spanish, GTXTStorageLoc.ELanguage.en)]
	[InlineData(SystemLanguage.Korean, GTXTStorageLoc.ELanguage.ko)]
	public void TheSystemLanguageMapsToTheTablesLanguage(SystemLanguage system, GTXTStorageLoc.ELanguage expected)
	{
		Application.systemLanguage = system;
		Assert.Equal(expected, PluginScript.GetLanguage());
	}

	[Fact]
	public void OffAndroidTheUuidIsTheDevicesIdentifier()
	{
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, PluginScript.GetUUID());
	}
}
