// The host's two levels, built as the scenes would hold them, out of the project's own components with
// blank art: level 0 (loading) and level 1 (the game), with MenuControlAndroid in place of MenuControl
// on Android. The view is 1136 x 640 units around (0, 0).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code for the console host, which calls Build through Engine.build
/// on every load. Level 0 gets only the camera, a loading script and an ad manager. Level 1 adds
/// scrolling backgrounds, walls, the menu and its screens, a spawner with its obstacle prefabs and
/// five submarine prefabs. All sprites share one atlas field, which Build replaces first, and
/// Element adds an entry to that atlas the first time a name is asked for. Set writes fields by
/// reflection and skips any field the target's type lacks. Template takes an object and all its
/// children out of Engine.level, leaving it only as a prefab.
/// </summary>
public static class Levels {
	public static bool android;
	static exAtlas atlas;

	public static void Build(int level) {
		// A new atlas for every build, so element indexes start again at 0 for each level. Every
		// Sprite, Element and Button call below reads this field, so it must be set before them.
		atlas = new exAtlas();
		GameObject view = Obj("Main Camera", 0, 0, null);
		view.tag = "MainCamera";
		view.transform.localPosition = new Vector3(0, 0, -100);
		// Half of the 640 view height. With the 1136 x 640 screen, the aspect is 1.775, so the
		// view is 320 * 1.775 * 2 = 1136 units wide: one unit per pixel.
		Add<Camera>(view).orthographicSize = 320;
		Add<exPixelPerfectCamera>(view).height = 640;
		if (level == 0) {
			// Level 0 stops here and builds none of the game objects below.
			Add<LoadingControl>(Obj("Loading", 0, 0, null)).timeLoading = 3;
			Add<AdvertisementManager>(Obj("AdvertisementManager", 0, 0, null));
			return;
		}

		Obj("xPos", -620, -320, null);
		// Shared bounds at y ±290: both go to the spawner, and downY also goes to every submarine.
		Transform upY = Obj("UpYPos", 0, 290, null).transform, downY = Obj("DownYPos", 0, -290, null).transform;
		LevelManager caves = Add<LevelManager>(Obj("LevelManager", 0, 0, null));
		for (int i = 1; i <= 3; i++) {
			GameObject plane = Obj("background" + i, 0, 0, null);
			// Only the mesh's bounds are given: extents of 5 in x and z make a 10 x 10 plane lying
			// in the x-z plane.
			Add<MeshFilter>(plane).sharedMesh = new Mesh { bounds = new Bounds { extents = new Vector3(5, 0, 5) } };
			Add<Renderer>(plane).material = new Material { mainTexture = Art("sea" + i) };
			// Each of the three layers gets its own value: 0.02, 0.04 and 0.06.
			Add<ShiftTexture>(plane).damping = 0.02f * i;
			if (i == 1) Add<ImageStretch>(plane).mode = ImageStretchEnum.FitWidthAndHeight;
			// These fill LevelManager's background1..3 and imageBackground1..3 fields by name, and
			// a name the type lacks is silently skipped.
			Set(caves, "background" + i, plane);
			Set(caves, "imageBackground" + i, Art("cave" + i));
		}
		// Thick slabs, so that whatever is inside them is pushed back into the water: the sea ends at
		// y 320, the cave's roof at 240, the floor at -320.
		caves.colliderUp = Box(Obj("colliderUp", 0, 520, null), 4000, 400);
		// The slab's centre at 440 minus half of its 400 height puts its bottom face at 240. In
		// the same way, 520 - 200 = 320 for colliderUp and -520 + 200 = -320 for the floor.
		caves.colliderUpCave = Box(Obj("colliderUpCave", 0, 440, null), 4000, 400);
		// The floor fills no field and is known only by its tag.
		Box(Obj("floor", 0, -520, null), 4000, 400).tag = "obstacleDown";
		// Kept only as a prefab, unlike StartArea below, which stays in the level.
		caves.caveEntrance = Template(Scroller("caveEntrance", 700, 200));

		GameObject menuObject = Obj("Menu", 0, 0, null);
		Add<AudioSource>(menuObject);
		// The type is picked at run time, so the menu is typed as Component and every field on it
		// is written through Set.
		Component menu = menuObject.AddComponent(android ? typeof(MenuControlAndroid) : typeof(MenuControl));
		Set(menu, "touchSound", Clip("touch"));
		Set(menu, "noStarsSound", Clip("noStars"));
		Set(menu, "Speed", 0.5f);
		// Page makes each screen a child of the menu object and stores it in the menu field of the
		// same name.
		GameObject main = Page(menu, "MainMenuScreen");
		GameObject art = Obj("menuArt", 0, 0, main);
		Sprite(art, "menu");
		Add<ImageStretch>(art).mode = ImageStretchEnum.FitWidth;
		Button(main, "play", 0, 0, "PLAY", "JUGAR");
		// On Android there are no buy, store or rank buttons, no BuyScreen or StoreScreen, and no
		// Timer, StarPlay or PointEnd.
		if (!android) {
			Button(main, "buy", -300, -150, "BUY STARS", "COMPRAR");
			Button(main, "store", 0, -150, "STORE", "TIENDA");
			Button(main, "rank", 300, -150, "RANK", "RANKING");
			GameObject buy = Page(menu, "BuyScreen");
			foreach (int stars in new[] { 50, 100 }) {
				// Both buttons keep the id "compra" and differ only by name (compra50 at x -200,
				// compra100 at x 200), so a touch must name one of them to pick it.
				GameObject compra = Button(buy, "compra", stars == 50 ? -200 : 200, 0, stars + " STARS", stars + " ESTRELLAS");
				compra.name = "compra" + stars;
				GoldInfo info = Add<GoldInfo>(compra);
				info.ID = "stars" + stars;
				info.amount = stars;
			}
			Button(buy, "backbuy", 0, -200, "BACK", "VOLVER");
			GameObject store = Page(menu, "StoreScreen");
			// x = -420 + 280 * (i - 1) gives -420, -140, 140 and 420, and item1..4 are labelled
			// submarine 2 to 5.
			for (int i = 1; i <= 4; i++) Button(store, "item" + i, -420 + 280 * (i - 1), 0, "SUBMARINE " + (i + 1), "SUBMARINO " + (i + 1));
			Button(store, "backstore", 0, -200, "BACK", "VOLVER");
			Set(menu, "Timer", Label("Timer", 400, -280, null, typeof(TimeControl)));
			GameObject starPlay = Obj("StarPlay", 0, -250, menuObject);
			Sprite(starPlay, "star");
			Set(menu, "StarPlay", starPlay);
			Set(menu, "PointEnd", Obj("PointEnd", 0, 400, menuObject).transform);
		}
		GameObject pause = Page(menu, "PauseScreen");
		Button(pause, "resume", 0, 50, "RESUME", "CONTINUAR");
		Button(pause, "exit", 0, -100, "EXIT", "SALIR");
		GameObject over = Page(menu, "GameOverScreen");
		Button(over, "menu", 0, -150, "MENU", "MENU");
		Label("DepthGameOver", 0, 50, over, typeof(DephtGameOver));
		// The pause button hangs from the menu object itself, not from a screen, so it does not
		// share a screen's active state.
		Set(menu, "PauseButton", Button(menuObject, "pause", 480, 250, "II", "II"));
		Set(menu, "DephtFont", Label("Depth", -400, 280, null, typeof(DepthFontControl)));
		Set(menu, "StarsFont", Label("Stars", -150, 280, null, typeof(StarsFontControl)));
		Set(menu, "RecordDephtFont", Label("RecordDepth", 100, 280, null, typeof(RecordDepthFontControl)));
		Label("Collector", 300, 280, null, typeof(Collector));
		// Set after all screens exist. This plane stays live and scrolls from x -300 with a width
		// of 600.
		Set(menu, "StartArea", Scroller("StartArea", -300, 600));

		GameObject spawner = Obj("Spawner", 700, 0, null);
		SpawnerScript spawns = Add<SpawnerScript>(spawner);
		spawns.UpYPos = upY;
		spawns.DownYPos = downY;
		spawns.XPosRock = Obj("XPosRock", 0, 0, null).transform;
		// Each call returns an already templated transform, so mine, fish and star can be listed
		// twice below without building twice.
		Transform mine = Obstacle("mine", typeof(Mine), "obstacle"), fish = Obstacle("fish", typeof(Fishes), "obstacle"), star = Obstacle("star", typeof(Star), "star");
		GameObject volcano = Obj("volcano", 0, 0, null);
		volcano.tag = "rock";
		Box(volcano, 120, 80);
		Sprite(volcano, "volcano");
		Add<AudioSource>(volcano);
		Volcan erupts = Add<Volcan>(volcano);
		erupts.speed = 100;
		erupts.offsetY = 40;
		erupts.soundLava = Clip("lava");
		// The lava sits 150 above the volcano, and its emitter's hit box is 60 x 220 x 100.
		erupts.lava = Obj("lava", 0, 150, volcano);
		Add<ParticleEmitter>(erupts.lava).size = new Vector3(60, 220, 100);
		// Eleven entries: mine, fish and star appear twice, and soap and cloud reuse the Mine
		// script under their own tag and sprite.
		spawns.obstaclePrefabs = new[] { mine, Obstacle("barrel", typeof(Barrel), "obstacle"), fish, star, Obstacle("bomb", typeof(Bomb), "bomb"),
			Obstacle("soap", typeof(Mine), "soap"), mine, fish, star, Template(volcano).transform, Obstacle("cloud", typeof(Mine), "obstacle") };
		Set(menu, "Spawner", spawner);

		// One explosion prefab, shared by all five submarines and their OnCollision scripts.
		GameObject explosion = Template(Obj("explosion", 0, 0, null));
		for (int i = 1; i <= 5; i++) {
			GameObject s = Obj("submarine" + i, -50, 0, null);
			Add<Rigidbody>(s).drag = 1;
			Box(s, 80, 40);
			Add<AudioSource>(s);
			Sprite(s, "submarine" + i);
			Submarine sub = Add<Submarine>(s);
			// The chained assignment gives both forces 150.
			sub.forceUp = sub.forceDown = 150;
			sub.speedDestroy = 50;
			sub.speedTime = 2;
			sub.atlas = atlas;
			// The atlas index of "wreck", which Element adds on first use.
			sub.indexFrame = Element("wreck");
			sub.ExplosionObstacle = explosion;
			sub.DownYPos = downY;
			sub.sonarSound = Clip("sonar");
			sub.soundBurbuja = Clip("bubble");
			sub.explosionSound = Clip("explosion");
			sub.propulsor = Obj("propulsor", -50, 0, s);
			Add<ParticleEmitter>(sub.propulsor);
			Add<AudioSource>(sub.propulsor);
			sub.escudo = Obj("escudo", 0, 0, s);
			// Inactive objects are left out of Engine.Live, so the shield's scripts neither start
			// nor update until it is switched on.
			sub.escudo.active = false;
			Sprite(sub.escudo, "shield");
			Add<FollowTransform>(sub.escudo).targetTransform = s.transform;
			sub.escudoExplosion = Obj("escudoExplosion", 0, 0, s);
			sub.escudoExplosion.active = false;
			Sprite(sub.escudoExplosion, "shieldBurst");
			OnCollision hits = Add<OnCollision>(s);
			hits.Explosion = explosion;
			hits.soundExplosion = Clip("explosion");
			hits.soundBurbuja = Clip("bubble");
			hits.soundStar = Clip("star");
			Add<ReboteSound>(s).reboteSound = Clip("rebote");
			// Template removes the submarine with its propulsor and shield children, and the menu
			// receives fields submarine1..5.
			Set(menu, "submarine" + i, Template(s));
		}
	}

	/// <summary>
	/// The local position is set after parenting, so x and y are relative to the parent, or to the
	/// world when the parent is null.
	/// </summary>
	static GameObject Obj(string name, float x, float y, GameObject parent) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component {
		return (T)g.AddComponent(typeof(T));
	}

	/// <summary>Sets a field of the menu (or any component) by name, when its type has it.</summary>
	static void Set(object target, string field, object value) {
		// GetField with only a name finds public fields only, so a private field is skipped like a
		// missing one. A value of the wrong type makes SetValue throw.
		FieldInfo f = target.GetType().GetField(field);
		if (f != null) f.SetValue(target, value);
	}

	/// <summary>Takes a prefab out of the level: it is only copied by Instantiate.</summary>
	static GameObject Template(GameObject g) {
		// Down yields g and every descendant. It is copied to a list before removal, and the
		// objects themselves stay intact, out of the frame loop.
		foreach (GameObject d in Engine.Down(g).ToList()) Engine.level.Remove(d);
		return g;
	}

	/// <summary>An obstacle prefab: a body with a box, its moving script and its tag.</summary>
	static Transform Obstacle(string name, Type script, string tag) {
		GameObject o = Obj(name, 0, 0, null);
		o.tag = tag;
		Add<Rigidbody>(o).drag = 1;
		Box(o, 60, 60);
		Sprite(o, name);
		// Sets force to 100 only when the script has a public field of that name.
		Set(o.AddComponent(script), "force", 100f);
		return Template(o).transform;
	}

	static Texture Art(string name) {
		// Every texture is 1024 x 512, whatever its name.
		return new Texture { name = name, width = 1024, height = 512 };
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static int Element(string name) {
		// Asking for the same name twice returns the first index, so elements are never
		// duplicated. New ones are 64 x 64.
		if (atlas.GetIndexByName(name) < 0) atlas.elements.Add(new exAtlas.Element { name = name, trimRect = new Rect { width = 64, height = 64 } });
		return atlas.GetIndexByName(name);
	}

	static void Sprite(GameObject g, string element) {
		// With customSize off, the sprite takes its element's 64 x 64 size.
		Add<exSprite>(g).SetSprite(atlas, Element(element), false);
	}

	static GameObject Box(GameObject g, float width, float height) {
		// Depth 100 in z, so boxes at z 0 overlap each other in every axis the physics step tests.
		Add<Collider>(g).size = new Vector3(width, height, 100);
		return g;
	}

	static GameObject Label(string name, float x, float y, GameObject parent, Type script) {
		GameObject g = Obj(name, x, y, parent);
		Add<exSpriteFont>(g);
		g.AddComponent(script);
		return g;
	}

	/// <summary>A screen of the menu: a child of the menu object, named and set as the menu's field.</summary>
	static GameObject Page(Component menu, string field) {
		GameObject page = Obj(field, 0, 0, menu.gameObject);
		Set(menu, field, page);
		return page;
	}

	static GameObject Button(GameObject page, string id, float x, float y, string english, string spanish) {
		GameObject b = Obj(id, x, y, page);
		OnMouseEvents events = Add<OnMouseEvents>(b);
		events.id = id;
		events.normalTexture = "button";
		// Reading the name back through Element also registers "buttonActive" in the atlas, and
		// "button" is registered by the child sprite below.
		events.activeTexture = atlas.elements[Element("buttonActive")].name;
		events.scaleDown = true;
		// The 200 x 60 hit box sits on the button object itself, while the sprite and label are
		// children.
		Box(b, 200, 60);
		Sprite(Obj(id + "Sprite", 0, 0, b), "button");
		LanguajeControl text = (LanguajeControl)Label(id + "Label", 0, 0, b, typeof(LanguajeControl)).GetComponent(typeof(LanguajeControl));
		text.EnglishText = english;
		text.SpainText = spanish;
		return b;
	}

	/// <summary>A plane that scrolls left once a run has started and goes when out of view.</summary>
	static GameObject Scroller(string name, float x, float width) {
		GameObject g = Obj(name, x, 0, null);
		// The localScale doubles as the renderer's box for the visibility test, so the plane is
		// the full 640 view height.
		g.transform.localScale = new Vector3(width, 640, 1);
		Add<Renderer>(g).material = new Material { mainTexture = Art(name) };
		Add<StartAreaMovement>(g).speed = -100;
		return g;
	}
}
