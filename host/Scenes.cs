// The scene table the Unity player would load: for each build index, a method that creates that
// scene's objects with their scripts, named as the scripts find them, and the references Unity's
// inspector would have set. No art is built, and labels or sprites only where a script's normal path
// reads them; the scenes hold the named objects each script looks up (built with Obj, Add, Labels, Fill).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		EngineHost.scenes = new Dictionary<int, Action>
		{
			{ 0, Splash }, { 1, Title }, { 2, Menu }, { 3, Loading }, { 4, Game }, { 5, Tutorial }
		};
	}

	// ---- building blocks ----

	// A top object of the scene. It stays inactive while the scene is built, so its scripts wake
	// only once their references are set, as when Unity loads a scene; Show() wakes them in order.
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static void Show()
	{
		foreach (GameObject go in roots) go.SetActive(true);
		roots.Clear();
	}

	public static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	// A child object carrying a new T.
	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// n children name0 .. name{n-1}, each carrying a new T.
	public static T[] Many<T>(GameObject parent, string name, int n) where T : Component
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++) a[i] = Add<T>(parent, name + i);
		return a;
	}

	public static GameObject[] Objs(GameObject parent, string name, int n)
	{
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Obj(name + i, parent);
		return a;
	}

	public static void Labels(GameObject parent, params string[] names)
	{
		foreach (string n in names) Add<UILabel>(parent, n);
	}

	public static void Sprites(GameObject parent, params string[] names)
	{
		foreach (string n in names) Add<UISprite>(parent, n);
	}

	// Gives each unset public reference of the script (what the inspector sets) a child named as the
	// field: an object, or one carrying the field's component. Arrays are set by the callers.
	public static T Fill<T>(T script) where T : Component
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(script) != null || f.IsDefined(typeof(HideInInspector), false)) continue;
			if (t == typeof(GameObject)) f.SetValue(script, Obj(f.Name, script.gameObject));
			else if (t == typeof(Transform)) f.SetValue(script, Obj(f.Name, script.gameObject).transform);
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(script, Obj(f.Name, script.gameObject).AddComponent(t));
		}
		return script;
	}

	// A UI panel carrying its script, inactive until its panel activator or a call shows it.
	public static T Panel<T>(GameObject ui, string name, bool active = false) where T : Component
	{
		GameObject go = Obj(name, ui);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	// A list row or other object the scripts copy with Instantiate: kept under an inactive holder,
	// so it never runs itself and its copies (made without a parent) do.
	public static GameObject Row<T>(GameObject prefabs, string name) where T : Component
	{
		return Fill(Add<T>(prefabs, name)).gameObject;
	}

	public static GameObject Prefabs()
	{
		GameObject go = new GameObject("Prefabs");
		go.SetActive(false);
		return go;
	}

	// ---- pieces several scenes hold ----

	// NGUI's root and its camera.
	public static GameObject Ui(out UIRoot root, out Camera camera)
	{
		GameObject go = Root("UI Root");
		root = go.AddComponent<UIRoot>();
		camera = Add<Camera>(go, "Camera");
		return go;
	}

	// "50_menu_popup": menu_popup and menu_achievement, with the widgets both look up; every
	// message, network error and reward popup goes through it.
	public static GameObject Popup(GameObject ui, bool active)
	{
		GameObject p = Obj("50_menu_popup", ui);
		p.SetActive(active);
		menu_popup popup = p.AddComponent<menu_popup>();
		// By POPUP_TYPE: INIT (never shown), MESSAGE, SHOP_BUY, SHOP_UPGRADE, PAY_ITEM.
		popup.popup_obj = new GameObject[] { Obj("popup_init", p), Obj("popup_message", p), Obj("popup_shop_buy", p), Obj("popup_shop_upgrade", p), Obj("popup_pay_item", p) };
		for (int i = 1; i < 5; i++)
		{
			GameObject o = popup.popup_obj[i];
			Labels(o, "00_popup_text_sub", "popup_ok_Label", "popup_yes_Label", "popup_no_Label");
			Add<UIButton>(o, "10_popup_ok_btn");
			Add<UIButton>(o, "11_popup_yes_btn");
			Add<UIButton>(o, "12_popup_no_btn");
			if (i == 1) continue;
			Labels(o, "00_popup_text_explain", "20_popup_price_value", "20_popup_item_text");
			Sprites(o, "00_popup_title", "05_popup_item_img", "20_popup_pay_img");
			Obj("23_popup_mark", o);
			if (i == 4)
			{
				Labels(o, "10_popup_mark_value");
				continue;
			}
			Labels(o, "06_popup_lv_value", "20_popup_hp_value", "10_popup_mark_text", "05_popup_item_name");
			Sprites(o, "20_popup_lock", "05_popup_effect_img");
			Obj("21_popup_hp", o);
			Obj("22_popup_lv", o);
			if (i == 3)
			{
				Add<UISlider>(o, "06_popup_prograssbar");
				Sprites(o, "06_popup_prograssbar_img");
			}
		}
		menu_achievement ach = p.AddComponent<menu_achievement>();
		ach.popup_obj = Obj("popup_achievement", p);
		Labels(ach.popup_obj, "04_popup_title", "02_popup_text_sub", "03_popup_text_mark");
		Sprites(ach.popup_obj, "05_popup_item_img");
		return p;
	}

	public static GameObject LoadingPanel(GameObject ui, bool active)
	{
		return Fill(Panel<menu_loading>(ui, "51_menu_loading", active)).gameObject;
	}

	public static GameObject UrlView(GameObject ui, bool active)
	{
		return Fill(Panel<menu_urlview>(ui, "52_menu_urlview", active)).gameObject;
	}

	// One Sound_Control per scene (BaseGame.sound takes the scene's when the last one is gone).
	public static Sound_Control Sound()
	{
		GameObject go = Root("Sound_Control");
		Sound_Control s = go.AddComponent<Sound_Control>();
		s.audio_effect = Many<AudioSource>(go, "audio_effect", 4);
		return Fill(s);
	}

	public static Network_Mgmt Network()
	{
		return Root("Network_Control").AddComponent<Network_Mgmt>();
	}

	// ---- scenes 0, 1, 3 ----

	public static void Splash()
	{
		Ui(out UIRoot root, out Camera camera);
		Splash_Control c = Root("Splash_Control").AddComponent<Splash_Control>();
		c.root = root;
		c.camera = camera;
		Show();
	}

	// Title: no panel activator here, so the popup, loading and notice panels start active.
	public static void Title()
	{
		GameObject ui = Ui(out UIRoot root, out Camera camera);
		// Off screen (x 1100) until Util.Move_Panel shows them.
		Obj("00_game_terms ", ui, new Vector3(1100, 0, 0));   // terms; its button sends Next_state_Terms to Title_Control
		Obj("01_kakao_login", ui, new Vector3(1100, 0, 0));   // login choice: Login_Kakao or Login_Guest
		Popup(ui, true);
		LoadingPanel(ui, true);
		UrlView(ui, true);
		Sound();
		Network();
		Title_Control c = Root("Title_Control").AddComponent<Title_Control>();
		c.root = root;
		c.camera = camera;
		Fill(c);
		Show();
	}

	public static void Loading()
	{
		GameObject ui = Ui(out UIRoot root, out Camera camera);
		Popup(ui, true);
		LoadingPanel(ui, true);
		Loading_Control c = Root("Loading_Control").AddComponent<Loading_Control>();
		c.root = root;
		c.camera = camera;
		Fill(c);
		Show();
	}
}
