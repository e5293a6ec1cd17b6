// The engine's part: the four scenes as Unity's scene files would hold them, built in code with
// placeholder settings and blank art.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the build callbacks for each scene index and holds the helpers they use to place
/// objects, which Engine.Load calls while its building flag is set.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Both 2 and 3 build the identical Game layout.
		Engine.AddScene(0, Splash);
		Engine.AddScene(1, MenuScene);
		Engine.AddScene(2, Game);
		Engine.AddScene(3, Game);
	}

	/// <summary>
	/// During a scene build AddComponent skips Awake, so scripts added here wake in the next Step's
	/// Awake pass, after the whole scene exists.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>Every GameObject, Text and Image field (and array) of the script gets a blank object named after it.</summary>
	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields are filled; private fields and properties keep their values.
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Any other field type, such as a sprite, string or clip, gets no maker and is left
			// for the scene method to set.
			System.Func<string, object> make = type == typeof(GameObject) ? n => new GameObject(n)
				: type == typeof(Text) ? n => Add<Text>(n)
				: type == typeof(Image) ? n => Add<Image>(n)
				: null;
			if (make == null)
				continue;
			if (!f.FieldType.IsArray)
				f.SetValue(script, make(f.Name));
			else
			{
				// GameGUI's arrays: ten duck images, two game over buttons (coins, video).
				int length = f.Name == "duckimages" ? 10 : 2;
				var array = System.Array.CreateInstance(type, length);
				for (int i = 0; i < length; i++)
					array.SetValue(make(f.Name + i), i);
				f.SetValue(script, array);
			}
		}
	}

	static void Hide(MonoBehaviour script, params string[] fields)
	{
		foreach (var name in fields)
		{
			// The field may hold a GameObject or a component; for a component its owner is
			// deactivated, so it drops out of Live and Scene and is not awoken until something
			// activates it.
			var value = script.GetType().GetField(name).GetValue(script);
			(value as GameObject ?? (value as Component).gameObject).SetActive(false);
		}
	}

	static void Splash()
	{
		var ads = Add<AdsManager>("AdsManager");
		ads.Banner_Id = "banner-id";
		ads.Interstitial_Ids = new[] { "interstitial-id" };
		ads.test_mode = true;
		Add<VideoAds>("VideoAds").Video_Id = "rewarded-video-id";
		var iap = Add<InappPurchase>("InappPurchase");
		iap.key = "billing-key";
		iap.product_ids = new[] { "coins_500", "coins_1200", "coins_3000" };
		iap.coin_quantity = new[] { 500, 1200, 3000 };
		var board = Add<Leaderboard>("Leaderboard");
		board.leaderboard_id_classic = "board-classic";
		board.leaderboard_id_infinity = "board-endless";
		var social = Add<Social>("Social");
		social.twitter_id1 = "twitter-key";
		social.twitter_id2 = "twitter-secret";
		social.game_url = "https://example.com/game";
		social.image_url = "https://example.com/game.png";
		social.fb_title = "Bird hunt";
		social.fb_description = "Shoot the ducks, spare the ostrich.";
		Add<Loading>("Loading");
	}

	static void MenuScene()
	{
		var menu = Add<Menu>("Menu");
		menu.gameObject.AddComponent<AudioSource>().clip = new AudioClip("music", 60);
		menu.rateusUrl = "https://example.com/rate";
		menu.moreUrl = "https://example.com/more";
		Fill(menu);
		// Each listed panel starts inactive, leaving the main menu objects as the ones Show prints
		// after the load.
		Hide(menu, "settingpanel", "storepanel", "exitpanel", "maininfopanel", "guninfopanel", "modepanel", "wavepanel",
			"gunpanel", "lesscoinpanel", "loadingpanel", "pointspanel", "secondhalf", "leftbutton");
		// The stub Image starts with a fill of 1, so the loading bar is zeroed here.
		menu.loadingimage.fillAmount = 0;
	}

	static GameObject Bird<T>(string name, string tag) where T : MonoBehaviour, new()
	{
		var bird = new GameObject(name) { tag = tag };
		bird.AddComponent<T>();
		bird.AddComponent<SpriteRenderer>();
		bird.AddComponent<Animator>();
		if (tag == "Friend")
		{
			// The scale of 2 gives the box collider a 2 by 2 hit area centred on the bird, where
			// the other birds get a circle of radius 0.5.
			bird.AddComponent<PolygonCollider2D>();
			bird.transform.localScale = new Vector3(2, 2, 1);
		}
		else
			bird.AddComponent<CircleCollider2D>();
		// Removing the template from the scene keeps it from running; only copies made by
		// Instantiate get Awake, Start and Update.
		return Engine.Prefab(bird);
	}

	static void Game()
	{
		var camera = Add<Camera>("Main Camera");
		// Camera.main finds the camera by this tag; with it at x 0, y 0, world point (0, 0) maps
		// to screen (640, 360).
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Add<BoundryPosition>("BoundryPosition");
		var background = Add<Image>("background");
		background.gameObject.AddComponent<BackgroundManger>().images = Enumerable.Range(0, 4).Select(i => new Sprite("background" + i)).ToArray();

		var sound = Add<SoundManager>("SoundManager");
		sound.gameObject.AddComponent<AudioSource>();
		sound.firesound = new AudioClip("fire", 0.3f);
		sound.levelupsound = new AudioClip("level up", 1);
		sound.levelfailsound = new AudioClip("level fail", 1);
		sound.levelcompletesound = new AudioClip("level complete", 1);
		sound.dogbarksound = new AudioClip("dog bark", 0.5f);
		// The clip lengths are 1.6, 1.2, 0.8 and 0.4 seconds for indexes 0 to 3.
		sound.reloadsounds = new[] { 1.6f, 1.2f, 0.8f, 0.4f }.Select((l, i) => new AudioClip("reload" + i, l)).ToArray();

		var player = Add<Player>("Player");
		player.crosshair = new GameObject("crosshair");
		player.coin = new GameObject("coin");
		player.dog = new GameObject("dog");
		player.dog.SetActive(false);
		player.fireeffect = Engine.Prefab(new GameObject("fireeffect"));

		var gui = Add<GameGUI>("GameGUI");
		Fill(gui);
		gui.duckalivesprite = new Sprite("duck alive");
		gui.duckdeadsprite = new Sprite("duck dead");
		gui.levelXtext.gameObject.AddComponent<Animator>().enabled = false;
		Hide(gui, "gameoverpanel", "gamecompletepanel", "gamepausepanel", "wavecompletepanel", "starspanel", "lesscoinpanel",
			"star1", "star2", "star3", "leftStar", "centerStar", "rightStar", "lifeanim", "leveluptext", "reloadingtext");

		var birds = Add<BirdsManager>("BirdsManager");
		birds.duck = Bird<Movement>("duck", "Duck");
		birds.vulture = Bird<Movement>("vulture", "Enemy");
		birds.owl = Bird<Movement>("owl", "Enemy");
		birds.duck2 = Bird<Duck>("duck2", "Duck2");
		birds.ostrich = Bird<Ostrich>("ostrich", "Friend");
		birds.ostrich.GetComponent<Ostrich>().speed = 3;
		// Registered so Resources.Load("PS") returns this prefab; the dictionary persists across
		// scene loads, so each Game build replaces it.
		Resources.Add("PS", Engine.Prefab(new GameObject("PS")));
	}
}
