/*
 * Runs the Home scene through GameTest's Play steps and checks what HomeControl leaves behind:
 * saved PlayerPrefs values, sprite names, printed lines, dialog visibility and scene changes. The
 * music and sound states are saved as 2 for on and 1 for off, as the assertions show.
 */
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	[Fact]
	public void FirstLaunchSavesTheDefaultsOnce()
	{
		Play("load Home", "wait 0.3");
		Assert.Equal(2, PlayerPrefs.GetInt("statemusic"));
		Assert.Equal(2, PlayerPrefs.GetInt("statesound"));
		Assert.Equal(0, PlayerPrefs.GetInt("maxlevelpuzzleunlock"));
		Assert.Equal(10, PlayerPrefs.GetInt("numberbomb"));
		Assert.Equal("sound_on", SpriteOf("sprSound"));
		// Changing saved values before reloading shows the defaults are written only when missing:
		// the 3 bombs survive, and statesound 1 brings up the sound_off sprite.
		PlayerPrefs.SetInt("numberbomb", 3);
		PlayerPrefs.SetInt("statesound", 1);
		Play("load Home", "wait 0.3");
		Assert.Equal(3, PlayerPrefs.GetInt("numberbomb"));
		Assert.Equal("sound_off", SpriteOf("sprSound"));
	}

	[Fact]
	public void TheInterstitialSkipsTheFirstHomeVisit()
	{
		Play("load Home", "wait 0.3");
		Assert.DoesNotContain("interstitial", Printed);
		// The second load prints the interstitial even without a wait, so only the first Home
		// visit skips it.
		Play("load Home");
		Assert.Contains("interstitial", Printed);
	}

	[Fact]
	public void MusicToggleSavesAndPausesOrPlays()
	{
		Play("load Home", "wait 0.3", "press HomeControl.SetMusic");
		Assert.Equal("music_off", SpriteOf("sprMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("statemusic"));
		Assert.Contains("[music paused] menu_music", Printed);
		Play("press HomeControl.SetMusic");
		Assert.Equal("music_on", SpriteOf("sprMusic"));
		Assert.Equal(2, PlayerPrefs.GetInt("statemusic"));
		// EndsWith shows the play line came after the earlier pause. Carriage returns are dropped
		// so Windows line ends still match.
		Assert.EndsWith("[music plays] menu_music\n", Printed.Replace("\r", ""));
	}

	[Fact]
	public void SoundToggleSavesAndSilencesEffects()
	{
		AudioClip clip = new AudioClip("pop");
		Play("load Home", "wait 0.3", "press HomeControl.SetSound");
		Assert.Equal("sound_off", SpriteOf("sprSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("statesound"));
		SoundManager.PlaySound(clip);
		Assert.DoesNotContain("[sound] pop", Printed);
		Play("press HomeControl.SetSound");
		Assert.Equal("sound_on", SpriteOf("sprSound"));
		SoundManager.PlaySound(clip);
		Assert.Contains("[sound] pop", Printed);
	}

	[Theory]
	[InlineData("PlayPuzzle", 2)]
	[InlineData("PlayCollectItem", 3)]
	public void PlayButtonsSetTheModeAndOpenTheLevelScreen(string button, int mode)
	{
		Play("load Home", "press HomeControl." + button);
		Assert.Equal(mode, GameContext.game_mode);
		Assert.Equal("Level", Engine.SceneName);
	}

	[Fact]
	public void MoreGamesListsTheGamesOncePerSession()
	{
		Play("load Home", "press HomeControl.MoreGame", "wait 1");
		// "game 1" is the second of the three games Scenes lists, so it holds Sample Game 2 and
		// its spaceless market link.
		Assert.Equal("Sample Game 2", Text("game 1"));
		Assert.Equal("market://SampleGame2", Find<RenbeDor.ItemMoreGame>("game 1").linkDownload);
		Play("press HomeControl.HideDialogMoreGame", "wait 0.2");
		Assert.False(Shown("dialogMoreGame"));
		Play("press HomeControl.MoreGame", "wait 1");
		// Reopening still gives three children, so the list is filled once, not again on each
		// open.
		Assert.Equal(3, GameObject.Find("launcherMoreGame").transform.childCount);
	}

	[Fact]
	public void AnInviteSentAddsASavedBomb()
	{
		Play("load Home", "wait 0.3", "press HomeControl.ShowDialogInviteFB");
		Assert.True(Shown("dialogInviteFB"));
		Assert.True(Shown("fade"));
		Play("press HomeControl.InviteFB", "wait 0.2");
		Assert.False(Shown("dialogInviteFB"));
		// The default 10 bombs, plus one for the invite.
		Assert.Equal(11, PlayerPrefs.GetInt("numberbomb"));
		Assert.Contains(GameContext.mesageInviteFB, Printed);
	}

	[Fact]
	public void EscapeQuits()
	{
		Play("load Home", "escape");
		Assert.True(Engine.Quitting);
	}
}
