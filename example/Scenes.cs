/*
 * Builds the Menu and Game scenes in code and registers them with Engine by name, along with an
 * empty End scene. Every object comes from Make, and every component comes from Add, which sets
 * the component's fields from name and value pairs. Objects meant to be copied go through Prefab
 * to Engine.MakePrefab. GameScene builds things in the order they are needed: bullets first,
 * because the player and enemies hold them in fields; then enemies and their spawners; then
 * blocks. The rooms' placeholders choose among the blocks and spawners. Each builder returns what
 * it made so the next builder can wire it into another component's field.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the scenes and prefabs that the engine would load from the project's assets, with the
/// fields a designer would set. Art is blank; animator transitions stand in for the controllers.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Layer numbers. Masks are built as 1 &lt;&lt; layer, so GROUND gives 256 and 1 &lt;&lt;
	/// PLAYER | 1 &lt;&lt; BULLET gives 512 | 2048 = 2560.
	/// </summary>
	public const int IGNORE_RAYCAST = 2;
	public const int GROUND = 8;
	public const int PLAYER = 9;
	public const int ENEMY = 10;
	public const int BULLET = 11;

	public static void Register() {
		Engine.RegisterScene("Menu", MenuScene);
		Engine.RegisterScene("Game", GameScene);
		// End registers an empty callback, so loading it gives a scene with no objects.
		Engine.RegisterScene("End", () => {});
	}

	public static void MenuScene() {
		// Controls starts inactive and is handed to Menu in its _controls field; it is not shown
		// when the scene loads.
		GameObject controls = Make("Controls", null, 0, 0);
		controls.SetActive(false);
		Add<Menu>(Make("Menu", null, 0, 0), "_controls", controls);
	}

	public static void GameScene() {
		// The player's bullet damages the ENEMY layer and the enemies' bullet damages PLAYER. Each
		// enemy builder below takes enemyBullet, so all three enemy types share one bullet prefab.
		GameObject playerBullet = Bullet(ENEMY, 0);
		GameObject enemyBullet = Bullet(PLAYER, 1);
		GameObject bandits = Spawner(Bandit(enemyBullet));
		GameObject gunslingers = Spawner(Gunslinger(enemyBullet));
		GameObject gatlings = Spawner(Gatling(enemyBullet));
		// The floor spans a whole row of cells, Room.GRID_WIDTH * Room.SIDE wide, while a ledge
		// spans one SIDE. Both are half a unit thick.
		GameObject floor = Block("Floor", Room.GRID_WIDTH * Room.SIDE, 0.5f);
		GameObject ledge = Block("Ledge", Room.SIDE, 0.5f);
		GameObject barrel = Block("Barrel", 1, 1);

		Room street = RoomPrefab("Street");
		// Each room gets an indoor and an outdoor template. Spot takes x, y, a condition and an
		// enemy flag, then prefab and chance pairs, such as bandits with 3 and gunslingers with 1.
		Template inside = TemplateIn(street, true);
		Spot(inside, 0, 0, Placeholder.Condition.NONE, false, floor, 1);
		Spot(inside, 6, 6, Placeholder.Condition.NONE, false, ledge, 1);
		Spot(inside, 12, 1.5f, Placeholder.Condition.NONE, true, bandits, 3, gunslingers, 1);
		Template outside = TemplateIn(street, false);
		Spot(outside, 0, 0, Placeholder.Condition.NONE, false, floor, 1);
		Spot(outside, 8, 0.5f, Placeholder.Condition.GROUND_LEVEL_ONLY, false, barrel, 1);
		Spot(outside, 12, 1.5f, Placeholder.Condition.NONE, true, bandits, 1, gatlings, 1);
		Room canyon = RoomPrefab("Canyon");
		inside = TemplateIn(canyon, true);
		Spot(inside, 0, 0, Placeholder.Condition.NONE, false, floor, 1);
		Spot(inside, 0, 9, Placeholder.Condition.NON_GROUND_LEVEL_ONLY, false, ledge, 1);
		Spot(inside, 14, 1.5f, Placeholder.Condition.NONE, true, gunslingers, 1, bandits, 1);
		outside = TemplateIn(canyon, false);
		Spot(outside, 0, 0, Placeholder.Condition.NONE, false, floor, 1);
		Spot(outside, 2, 0.5f, Placeholder.Condition.GROUND_LEVEL_ONLY, false, barrel, 2, ledge, 1);
		Spot(outside, 10, 1.5f, Placeholder.Condition.NONE, true, gatlings, 1, bandits, 2);

		// Level gets both rooms, a 3 by 2 layout and the saloon prefab. The player, camera and HUD
		// come after it.
		Add<Level>(Make("Level", null, 0, 0), "roomPrefabs", new Room[] { street, canyon }, "roomsPerRow", 3, "rows", 2, "saloonPrefab", SaloonPrefab());
		PlayerCharacter player = Player(3, 1.4f, playerBullet);
		FollowCamera(player);
		Hud(player);
		// The trigger is 200 by 4 around (27, -10), so it covers x from -73 to 127 and y from -12
		// to -8, below the floor.
		GameObject killZone = Make("KillZone", null, 27, -10);
		Add<BoxCollider2D>(killZone, "size", new Vector2(200, 4), "isTrigger", true);
		Add<KillZone>(killZone);
	}

	/// <summary>
	/// The player, tagged Player, with the body parts that its scripts look up by name.
	/// </summary>
	public static PlayerCharacter Player(float x, float y, GameObject bullet) {
		// The Player tag is set here, apart from the layer, which Body takes as an argument.
		GameObject player = Body("Player", x, y, PLAYER);
		player.tag = "Player";
		Add<XBoxControllerInputMotor>(player);
		Motor(player, 6);
		// The left arm hangs from a pivot at (0.1, 0.4), so turning the pivot carries the arm and
		// its barrel.
		GameObject pivot = Make("ArmLeftPivot", player, 0.1f, 0.4f);
		GameObject arm = Part("ArmLeft", pivot, "Shooting", "Shoot");
		arm.layer = IGNORE_RAYCAST;
		Shooter(arm, bullet, 1, 0.5f);
		// The trigger is centred at 0.45 with width 0.9, so it covers the arm from x 0 to 0.9,
		// which is where Shooter puts the barrel tip.
		Add<BoxCollider2D>(arm, "center", new Vector2(0.45f, 0), "size", new Vector2(0.9f, 0.2f), "isTrigger", true);
		// A mask of 2560 keeps the player's own body and every bullet out of the weapon's
		// collision count.
		Add<WeaponCollision>(arm, "_ignoreLayer", 1 << PLAYER | 1 << BULLET);
		foreach (string name in new[] { "ArmRight", "Eye", "Hat", "Head", "Legs", "Mouth", "Nose", "Torso" }) {
			Part(name, player, "Running", "Run");
		}
		// Legs already has a Running transition from Part; this adds a second one.
		player.transform.Find("Legs").GetComponent<Animator>().AddTransition("Running", 1, "Run", 2);
		Add<PlayerCharacterAnimator>(player, "_runSpeedFactor", 0.2f);
		Add<SpriteIDSwitcher>(player);
		// PlayerCharacter goes on last, after every part and script it may look up, with 5 hit
		// points.
		return Add<PlayerCharacter>(player, "_hitPoints", 5);
	}

	public static void FollowCamera(PlayerCharacter player) {
		// The camera starts 1 above the player; the next step pushes it to z -12.5, so its offset
		// from the player is (0, 1, -12.5).
		GameObject camera = Make("Main Camera", null, player.transform.position.x, player.transform.position.y + 1);
		// The MainCamera tag is what Camera.main looks for.
		camera.tag = "MainCamera";
		camera.transform.position += new Vector3(0, 0, -12.5f);
		Add<Camera>(camera);
		Add<CameraFollow>(camera, "target", player.transform, "minimumHeight", 2f);
	}

	public static void Hud(PlayerCharacter player) {
		GameObject hud = Make("HUD", null, 0, 0);
		GameObject arrow = Make("Arrow", hud, 0, 0);
		Add<UITexture>(arrow);
		Add<Arrow>(arrow);
		GameObject heart = Make("Heart", hud, 0, 0);
		// The fadeout starts inactive and is handed to Heartbreaker together with the player.
		GameObject fadeout = Make("Fadeout", hud, 0, 0);
		fadeout.SetActive(false);
		Animator animator = Add<Animator>(heart, "defaultState", "Alive");
		// Health 0 moves the heart from Alive to Broken. Broken raises FadeoutFinished after 1.5
		// seconds.
		animator.AddTransition("Health", 0, "Broken");
		animator.AddEvent("Broken", 1.5f, "FadeoutFinished");
		Add<Heartbreaker>(heart, "_player", player, "_fadeout", fadeout);
	}

	/// <summary>
	/// A bullet that hurts the given layer and bounces off the ground.
	/// </summary>
	public static GameObject Bullet(int damageLayer, int owner) {
		GameObject bullet = Make("Bullet", null, 0, 0, BULLET);
		// A gravity scale of 0 keeps the bullet on a straight line until it hits something.
		Add<Rigidbody2D>(bullet, "gravityScale", 0f);
		Add<CircleCollider2D>(bullet, "radius", 0.1f);
		Add<Animator>(bullet);
		GameObject ricochet = Make("Ricochet", null, 0, 0);
		Add<Animator>(ricochet, "defaultState", "Spark").AddEvent("Spark", 0.25f, "DieOff");
		Add<RicochetDieoff>(ricochet);
		// _ownerID gets the owner as a boxed float rather than an int. Ricochet is made a prefab
		// of its own and stored in _ricochetPrefab.
		Add<BulletBehavior>(bullet, "_ricochetLayers", 1 << GROUND, "_damageLayers", 1 << damageLayer,
			"_ricochetPrefab", Prefab(ricochet), "_damage", 1f, "_ownerID", (float)owner, "_lifetime", 3f);
		return Prefab(bullet);
	}

	public static GameObject Bandit(GameObject bullet) {
		GameObject bandit = Body("Bandit", 0, 0, ENEMY);
		Motor(bandit, 3);
		// The body walks while Moving and also has a Shooting transition to Shoot.
		Part("Body", bandit, "Moving", "Walk").GetComponent<Animator>().AddTransition("Shooting", 1, "Shoot");
		GameObject arm = Make("ArmRight", bandit, 0, 0.3f);
		// The arm fires left (-1) once per second. BanditAnimator holds the same arm object.
		Shooter(arm, bullet, -1, 1);
		Add<BanditAnimator>(bandit, "_rightArm", arm);
		Add<BanditBehaviour>(bandit, "chasingDistance", 10f, "shootingDistance", 6f);
		return EnemyPrefab(bandit, 3);
	}

	/// <summary>
	/// Hides, then comes out shooting with both arms.
	/// </summary>
	public static GameObject Gunslinger(GameObject bullet) {
		GameObject gunslinger = Body("Gunslinger", 0, 0, ENEMY);
		// A run speed of 0 keeps the gunslinger from walking. Its two arms stand 0.2 to either
		// side and both fire left.
		Motor(gunslinger, 0);
		Part("Body", gunslinger, "Shooting", "Shoot");
		GameObject left = Make("ArmLeft", gunslinger, 0.2f, 0.3f);
		GameObject right = Make("ArmRight", gunslinger, -0.2f, 0.3f);
		Shooter(left, bullet, -1, 1);
		Shooter(right, bullet, -1, 1);
		Add<GunslingerAnimator>(gunslinger, "_leftArm", left, "_rightArm", right);
		// hidingTicks and shootingTicks are counts of think ticks, and EnemyPrefab sets thinkTick
		// to 0.25.
		Add<GunslingerBehaviour>(gunslinger, "shootingDistance", 8f, "hidingTicks", 6, "shootingTicks", 6);
		return EnemyPrefab(gunslinger, 2);
	}

	/// <summary>
	/// A gun that shoots from where it stands and does not chase.
	/// </summary>
	public static GameObject Gatling(GameObject bullet) {
		GameObject gatling = Body("Gatling", 0, 0, ENEMY);
		Motor(gatling, 0);
		GameObject body = Part("Body", gatling, "Shooting", "Shoot");
		GameObject gun = Part("Gun", gatling, "Shooting", "Shoot");
		Shooter(gun, bullet, -1, 0.25f);
		Add<GatlingAnimator>(gatling, "_body", body, "_gatlingGun", gun);
		// The gatling reuses BanditBehaviour. A chasingDistance of 0 and a run speed of 0 keep it
		// at its post.
		Add<BanditBehaviour>(gatling, "chasingDistance", 0f, "shootingDistance", 7f);
		return EnemyPrefab(gatling, 4);
	}

	public static GameObject Spawner(GameObject enemy) {
		GameObject spawner = Make(enemy.name + " spawner", null, 0, 0);
		// The spawner holds the prefab's Enemy component, not its GameObject, and is named after
		// the enemy, such as "Bandit spawner".
		Add<EnemySpawner>(spawner, "enemyPrefab", enemy.GetComponent<Enemy>(), "respawnTime", 5f);
		return Prefab(spawner);
	}

	public static GameObject SaloonPrefab() {
		GameObject saloon = Make("Saloon", null, 0, 0);
		// The trigger is centred 2 above the origin with size 4, so it covers x from -2 to 2 and y
		// from 0 to 4.
		Add<BoxCollider2D>(saloon, "center", new Vector2(0, 2), "size", new Vector2(4, 4), "isTrigger", true);
		Add<Saloon>(saloon);
		return Prefab(saloon);
	}

	/// <summary>
	/// A piece of ground that bullets ricochet from.
	/// </summary>
	public static GameObject Block(string name, float width, float height) {
		GameObject block = Make(name, null, 0, 0, GROUND);
		Add<BoxCollider2D>(block, "size", new Vector2(width, height));
		return Prefab(block);
	}

	public static Room RoomPrefab(string name) {
		// data holds nine bytes, one per cell of the 3 by 3 grid that TemplateIn gives its
		// templates, and all are set to 1.
		Room room = Add<Room>(Make(name, null, 0, 0), "data", new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 });
		Prefab(room.gameObject);
		return room;
	}

	public static Template TemplateIn(Room room, bool indoor) {
		// The template is a child of the room, named Indoor or Outdoor, and is made a prefab as
		// well.
		GameObject template = Prefab(Make(indoor ? "Indoor" : "Outdoor", room.gameObject, 0, 0));
		return Add<Template>(template, "indoor", indoor, "gridWidth", 3, "gridHeight", 3);
	}

	/// <summary>
	/// A placeholder at (x, y) in the template, given its prefabs and their chances in pairs.
	/// </summary>
	public static Placeholder Spot(Template template, float x, float y, Placeholder.Condition condition, bool isEnemy, params object[] prefabsAndChances) {
		// Arguments are read in pairs. An odd count drops the last element because Length / 2
		// truncates. A pair out of order fails the (GameObject) or (int) cast with
		// InvalidCastException, and a float chance also fails the (int) cast.
		Placeholder.PrefabReference[] prefabs = new Placeholder.PrefabReference[prefabsAndChances.Length / 2];
		for (int i = 0; i < prefabs.Length; i++) {
			prefabs[i] = new Placeholder.PrefabReference { prefab = (GameObject)prefabsAndChances[2 * i], chance = (int)prefabsAndChances[2 * i + 1] };
		}
		GameObject spot = Prefab(Make("Placeholder", template.gameObject, x, y));
		return Add<Placeholder>(spot, "prefabs", prefabs, "condition", condition, "isEnemy", isEnemy);
	}

	public static GameObject Body(string name, float x, float y, int layer) {
		GameObject body = Make(name, null, x, y, layer);
		// The box is 0.8 by 1.8, so its bottom edge sits at -0.9; the circle of radius 0.4 sits at
		// the body's centre.
		Add<BoxCollider2D>(body, "size", new Vector2(0.8f, 1.8f));
		Add<CircleCollider2D>(body, "radius", 0.4f);
		Add<Rigidbody2D>(body);
		// Each sound is an AudioSource on a child named after the body, such as "Bandit shot" and
		// "Bandit cry".
		Add<SFXPlayer>(body, "shot", Sound(body, name + " shot"), "deathCry", Sound(body, name + " cry"));
		// GroundCheck spans y from -1.05 to -0.85, across the bottom edge of the box. It starts
		// disabled, on the Ignore Raycast layer.
		Add<BoxCollider2D>(Make("GroundCheck", body, 0, 0, IGNORE_RAYCAST), "center", new Vector2(0, -0.95f), "size", new Vector2(0.6f, 0.2f), "enabled", false);
		return body;
	}

	public static void Motor(GameObject body, float runSpeed) {
		// The same GROUND mask, 256, serves both as the ground test and as the air collision test.
		Add<CharacterMotor>(body, "_runSpeed", runSpeed, "_groundLayer", 1 << GROUND, "_airCollisionLayer", 1 << GROUND);
	}

	/// <summary>
	/// Makes the body with its behaviour an enemy prefab.
	/// </summary>
	static GameObject EnemyPrefab(GameObject enemy, int hitPoints) {
		Add<AIInputMotor>(enemy);
		// detectionMask is 1 << 9 | 1 << 8 = 768, so detection looks at the player and the ground.
		Add<Enemy>(enemy, "_hitPoints", hitPoints, "detectionMask", 1 << PLAYER | 1 << GROUND, "thinkTick", 0.25f);
		return Prefab(enemy);
	}

	static AudioSource Sound(GameObject owner, string name) {
		return Add<AudioSource>(Make(name, owner, 0, 0));
	}

	/// <summary>
	/// A sprite with an animator that goes to state while parameter is true.
	/// </summary>
	static GameObject Part(string name, GameObject parent, string parameter, string state) {
		GameObject part = Make(name, parent, 0, 0);
		// The animator switches to state when parameter equals 1.
		Add<Animator>(part).AddTransition(parameter, 1, state);
		Add<SpriteRenderer>(part);
		Add<EnableShadowsOnSprites>(part);
		return part;
	}

	/// <summary>
	/// A BulletShooter on the arm, its barrel pointing along direction (1 right, -1 left).
	/// </summary>
	static void Shooter(GameObject arm, GameObject bullet, float direction, float cooldown) {
		// With direction -1 the base lies at -0.3 and the tip at -0.9; with 1 they mirror to 0.3
		// and 0.9. Every shooter uses a power of 1500.
		GameObject barrelBase = Make("BarrelBase", arm, 0.3f * direction, 0);
		GameObject tip = Make("BarrelTip", arm, 0.9f * direction, 0);
		Add<BulletShooter>(arm, "_bulletPrefab", bullet, "_power", 1500f, "_shootingCooldown", cooldown, "_weaponBarrelTip", tip.transform, "_weaponBarrelBase", barrelBase.transform);
	}

	static GameObject Prefab(GameObject obj) {
		Engine.MakePrefab(obj);
		// The same object comes back so that calls can be chained.
		return obj;
	}

	public static GameObject Make(string name, GameObject parent, float x, float y, int layer = 0) {
		GameObject obj = new GameObject(name);
		obj.layer = layer;
		// The parent is set before localPosition, so x and y are relative to the parent, and z is
		// always 0.
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	/// <summary>
	/// Adds the component and sets its fields from name and value pairs.
	/// </summary>
	public static T Add<T>(GameObject obj, params object[] fields) where T : Component {
		T component = obj.AddComponent<T>();
		// Pairs are read as name then value. A non-string name fails the cast, and an odd count
		// makes fields[i + 1] throw IndexOutOfRangeException.
		for (int i = 0; i < fields.Length; i += 2) {
			Engine.SetField(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}
}
