using UnityEngine;
using Xunit;

/// <summary>Job 47: the tutorial (scene 5), played as a player does: taps on the teacher's popup,
/// the course's zones as the hero runs into them, and the punch, jump and warp buttons.</summary>
public class TutorialTests : GameTest
{
	static chr_script Hero => BaseGame.chrscript;
	static tutorial_popup Teacher => Get<tutorial_popup>("50_tutorial_popup");
	static string Said() => Teacher.m_text_sub.text;

	static void Press(string button, bool down = true) => Find(button).SendMessage("OnPress", down);

	// Taps the screen until the teacher goes on (the touch takes one tap a second).
	static void Tap()
	{
		Until(() => Teacher.View, 500);
		string said = Said();
		Until(() =>
		{
			if (Find("50_tutorial_popup") == null || !Teacher.View || Said() != said) return true;
			Find("00_tutorial_touch").SendMessage("OnClick");
			return false;
		}, 100);
	}

	// Runs until the hero's body meets the zone, then calls the zone's trigger as the physics would.
	static void Reach(string zone)
	{
		BoxCollider body = Find("Chr/body").GetComponent<BoxCollider>(), box = Find(zone).GetComponent<BoxCollider>();
		Until(() => Touch(body.bounds, box.bounds), 600);
		box.SendMessage("OnTriggerEnter", body);
	}

	static bool Touch(Bounds a, Bounds b) => a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

	// The whole course; with checks, each move is tried out of its step (refused) and in it.
	static void Play(bool check)
	{
		Until(() => Application.loadedLevel == 5 && Hero != null && Teacher.View, 600);   // after the opening fever run
		Assert.StartsWith("자네가 다전수 도장에", Said());
		if (check)
		{
			Press("200_punch_btn");
			Run(2);
			Assert.Equal(CHR_STATE.READY, Hero.Chr_State);
		}
		Tap();
		Assert.Equal(CHR_STATE.RUN, Hero.Chr_State);
		Reach("TUTORIAL_2_0");
		Assert.Equal(CHR_STATE.READY, Hero.Chr_State);
		Assert.Contains("[ff0000]공격[-]을 누르면", Said());
		Tap();   // the lesson: punch to go on
		Press("200_punch_btn");
		Assert.Equal(CHR_STATE.PUNCH1, Hero.Chr_State);
		Reach("TUTORIAL_5");
		Tap();
		Press("200_punch_btn");
		Reach("TUTORIAL_6");
		Assert.Equal(-335f, Find("201_jump_btn").transform.localPosition.x);   // the jump button shows
		Tap();
		if (check)
		{
			Press("200_punch_btn");
			Run(2);
			Assert.Equal(CHR_STATE.READY, Hero.Chr_State);
		}
		Press("201_jump_btn");
		Until(() => Hero.Chr_State == CHR_STATE.JUMP_UP, 5);
		Press("201_jump_btn", false);
		Reach("TUTORIAL_8");
		Tap();   // one second, then on
		Reach("TUTORIAL_9");
		Assert.Contains("점프를 꾹 누르고 있게", Said());
		// The glide: held until under a tenth of the glide gauge is left, then let go in the air.
		Tap();
		Press("201_jump_btn");
		Until(() => Hero.Get_JumpStay() < Hero.Get_JumpStayMax() * 0.1f, 300);
		Press("201_jump_btn", false);
		Run(1);
		Assert.Equal("잘 했다!", Said());
		Assert.Equal(0f, Time.timeScale);
		Tap();
		Assert.Equal(1f, Time.timeScale);
		// After two seconds the warp lesson: the warp button shows, but warps only once asked to.
		Until(() => Teacher.View && Said().Contains("[ff0000]순간이동[-]"), 300);
		Assert.Equal(-227f, Find("05_warp_gauge").transform.localPosition.x);
		if (check)
		{
			Find("05_warp_gauge").SendMessage("OnPress");
			Press("201_jump_btn");
			Run(3);
			Assert.Equal(CHR_STATE.READY, Hero.Chr_State);
			Press("201_jump_btn", false);
		}
		Tap();
		Assert.Equal("순간이동을 해보겠나?", Said());
		Tap();
		Find("05_warp_gauge").SendMessage("OnPress");
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Assert.False(Hero.Chr_ForWordLayer);
		Reach("TUTORIAL_17");   // on the back road
		Assert.Contains("하나를 알려주면 열을 아는군", Said());
		while (!Said().StartsWith("앞으로의 활약을")) Tap();
		Tap();
		Assert.False(Teacher.View);
	}

	[Fact]
	public void Job47_tutorial_teaches_each_move_in_its_step_and_rewards_a_member_once()
	{
		LoginToMenu();
		Until(() => Shown("11_menu_bottom"), 100);
		int orbs = server.UserOf("u1").Orbs;
		Find("11_menu_bottom").SendMessage("Set_Start");   // the first Start opens the tutorial
		Assert.Equal(1, SaveLoad.instance.Get_Data().save[1]);
		Play(true);
		Until(() => Teacher.View, 100);
		Assert.Equal("다전수의 선물", Teacher.m_text_title.text);
		Assert.Equal("여의주 5개를 줄테니 게임에서 요긴하게 사용하도록 하여라!", Said());
		Assert.Equal(orbs + 5, server.UserOf("u1").Orbs);
		Tap();
		Until(() => InMenu() && Shown("11_menu_bottom"), 300);

		// Again from the options: no second reward asked for.
		Find("11_menu_bottom").SendMessage("Set_Option");
		Find("15_menu_option").SendMessage("Set_Tutorial");
		menu_popup.instance.SendMessage("Set_Yes");
		Play(false);
		Until(InMenu, 300);
		lock (server) Assert.Single(server.Paths, p => p == "/acc/tutoRw");
	}

	[Fact]
	public void Job47_a_guest_goes_on_to_the_game()
	{
		Launch(Me, "Login_Guest");
		Play(false);
		Until(() => Application.loadedLevel == 4, 300);
		lock (server) Assert.DoesNotContain("/acc/tutoRw", server.Paths);
	}
}
