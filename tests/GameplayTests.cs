/*
 * Drives the built scenes frame by frame through Play and Input and checks what the gameplay
 * scripts produce: menu flow, player motion and aiming, shooting and bullets, spawners, the three
 * enemy types, the camera, the HUD arrow and heart, the kill zone, the saloon and weapon
 * collisions. Most tests start from Play.Arena, and some pass a callback that adds objects to that
 * scene. Frame counts bracket the timings set in Scenes, with one count on each side of the time a
 * change is expected.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests {
	[Fact]
	public void MenuShowsTheControlsThenLoadsTheGame() {
		Play.Load("Menu");
		GameObject controls = Engine.Live<Menu>()[0]._controls;
		Input.Press("Jump");
		Play.Frames(1);
		Assert.True(controls.activeSelf);
		Assert.Equal("Menu", Application.loadedLevelName);
		Input.Press("Fire1");
		Play.Frames(1);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerRunsStopsJumpsLandsCrouchesAndTurnsToTheMouse() {
		PlayerCharacter player = Play.Arena(0);
		CharacterMotor motor = player.GetComponent<CharacterMotor>();
		Animator legs = player.transform.Find("Legs").GetComponent<Animator>();
		Play.Frames(2);
		float ground = player.transform.position.y;
		Input.SetAxis("Horizontal", 1);
		Play.Frames(30);
		Assert.True(player.transform.position.x > 2);
		Assert.True(motor.Running);
		// A MoveSpeed of 6 is the run speed that Scenes.Player passes to Motor.
		Assert.Equal(6, motor.MoveSpeed, 3);
		Input.ResetInputAxes();
		Play.Frames(5);
		Assert.False(motor.Running);
		Assert.Equal(0, player.rigidbody2D.velocity.x);

		Input.SetAxis("Jump", 1);
		Play.Frames(20);
		Assert.True(player.transform.position.y > ground + 0.3f);
		Input.ResetInputAxes();
		Play.Frames(40);
		// This waits up to 120 frames for Landing to turn on. Landing then stays on through 29
		// more frames and is off after one frame beyond that.
		for (int i = 0; i < 120 && !legs.GetBool("Landing"); i++) {
			Play.Frames(1);
		}
		Assert.InRange(player.transform.position.y, ground - 0.15f, ground + 0.2f);
		Play.Frames(29);
		Assert.True(legs.GetBool("Landing"));
		Play.Frames(1);
		Assert.False(legs.GetBool("Landing"));

		Input.SetAxis("Horizontal", 1);
		Play.Frames(5);
		Input.SetAxis("Crouch", 1);
		Play.Frames(2);
		Assert.False(motor.Running);

		Input.ResetInputAxes();
		// A mouse point up and to one side turns the player to look left. That flips localScale.x
		// and pins the arm at MaximumAngleRange.
		Input.mousePosition = new Vector3(300, 600, 0);
		Play.Frames(2);
		Assert.Equal(-1, motor.LookDirection);
		Assert.True(player.transform.localScale.x < 0);
		Assert.Equal(motor.MaximumAngleRange, motor.LeftArmAngle);
	}

	[Fact]
	public void DebugInputMotorDrivesTheMotorFromItsFields() {
		DebugInputMotor input = null;
		Play.Arena(-20, () => {
			GameObject dummy = Scenes.Body("Dummy", 0, 1.4f, 0);
			// A plain body on layer 0 with DebugInputMotor fields preset to move right and fire,
			// so no input is pressed during the test.
			input = Scenes.Add<DebugInputMotor>(dummy, "_MoveHorizontal", 1f, "_Fire1", true);
			Scenes.Motor(dummy, 6);
		});
		Play.Frames(30);
		CharacterMotor motor = input.GetComponent<CharacterMotor>();
		Assert.True(input.transform.position.x > 2);
		Assert.True(motor.Running);
		Assert.True(motor.Attacking);
	}

	[Fact]
	public void SpriteIDSwitcherSetsFixedIDsOrDrawsNewOnesOnFire2() {
		PlayerCharacter player = Play.Arena(0);
		SpriteIDSwitcher switcher = player.GetComponent<SpriteIDSwitcher>();
		Animator hat = player.transform.Find("Hat").GetComponent<Animator>();
		Animator arm = player.transform.Find("ArmLeftPivot").Find("ArmLeft").GetComponent<Animator>();
		// With random off, the fixed IDs go straight to the animators' ID floats.
		switcher._randomCharacter = false;
		switcher._hatID = 7;
		switcher._armLID = 2;
		Play.Frames(1);
		Assert.Equal(7, hat.GetFloat("ID"));
		Assert.Equal(2, arm.GetFloat("ID"));

		switcher._randomCharacter = true;
		HashSet<float> hats = new HashSet<float>();
		// With random on, each Fire2 press draws a new hat ID in 0 to 3 while the arm ID stays 0.
		// Twenty draws are expected to give more than one value.
		for (int i = 0; i < 20; i++) {
			Input.Press("Fire2");
			Play.Frames(1);
			hats.Add(hat.GetFloat("ID"));
			Assert.Equal(0, arm.GetFloat("ID"));
		}
		Assert.True(hats.Count > 1);
		Assert.All(hats, id => Assert.InRange(id, 0, 3));
	}

	[Fact]
	public void Fire1ShootsFromTheBarrelTipOncePerCooldownAndBulletsHurtEnemies() {
		Enemy bandit = null;
		PlayerCharacter player = Play.Arena(0, () => {
			GameObject copy = (GameObject)Object.Instantiate(Scenes.Bandit(Scenes.Bullet(Scenes.PLAYER, 1)), new Vector3(30, 1.5f, 0), Quaternion.identity);
			bandit = copy.GetComponent<Enemy>();
			// A think tick of 100 keeps the bandit from acting during the test, so it stands as a
			// target at x 30.
			bandit.thinkTick = 100;
		});
		Transform tip = player.transform.Find("ArmLeftPivot").Find("ArmLeft").Find("BarrelTip");
		Input.SetAxis("Fire1", 1);
		Play.Frames(2);
		Assert.Single(Engine.Live<BulletBehavior>());
		Assert.Equal(tip.position, Engine.Live<BulletBehavior>()[0].transform.position);
		Assert.True(player.GetComponent<SFXPlayer>().shot.isPlaying);
		// The second bullet appears only between 31 and 34 frames after firing starts, which
		// brackets the 0.5 second cooldown of the player's Shooter.
		Play.Frames(29);
		Assert.Single(Engine.Live<BulletBehavior>());
		Play.Frames(3);
		Assert.Equal(2, Engine.Live<BulletBehavior>().Count);

		Input.ResetInputAxes();
		Play.Frames(150);
		Assert.Empty(Engine.Live<BulletBehavior>());
		// Two hits of damage 1 bring the bandit from 3 hit points to 1.
		Assert.Equal(1, Play.Get<int>(bandit, "_hitPoints"));
	}

	[Fact]
	public void BulletsRicochetUntilSpentLeavingEffectsThatDieOffAndExpireUnspent() {
		PlayerCharacter player = Play.Arena(0);
		Input.SetAxis("Fire1", 1);
		Play.Frames(2);
		Input.ResetInputAxes();
		// One bullet is still alive after 180 frames and gone 4 frames later, which brackets its 3
		// second _lifetime.
		Play.Frames(178);
		Assert.Single(Engine.Live<BulletBehavior>());
		Play.Frames(4);
		Assert.Empty(Engine.Live<BulletBehavior>());

		foreach (float x in new[] { 3f, 3.5f, 4f }) {
			// Three thin GROUND walls stand just ahead of the barrel for the next shot to ricochet
			// between.
			Scenes.Add<BoxCollider2D>(Scenes.Make("Wall", null, x, 1.8f, Scenes.GROUND), "size", new Vector2(0.2f, 1));
		}
		Input.SetAxis("Fire1", 1);
		Play.Frames(1);
		Input.ResetInputAxes();
		Play.Frames(15);
		Assert.Empty(Engine.Live<BulletBehavior>());
		// Two ricochet effects remain when the bullet is gone. They are gone 20 frames later,
		// after their 0.25 second Spark event.
		Assert.Equal(2, Engine.Live<RicochetDieoff>().Count);
		Play.Frames(20);
		Assert.Empty(Engine.Live<RicochetDieoff>());
	}

	[Fact]
	public void SpawnerSpawnsUnlessThePlayerIsNearAndAgainAfterItsEnemyDied() {
		EnemySpawner far = null;
		Play.Arena(0, () => {
			GameObject bandit = Scenes.Bandit(Scenes.Bullet(Scenes.PLAYER, 1));
			// The spawner at x 5 is near the player and is expected to stay empty; only the one at
			// 30 spawns.
			Play.Spawner(bandit, 5);
			far = Play.Spawner(bandit, 30);
		});
		Play.Frames(2);
		Enemy enemy = Assert.Single(Engine.Live<Enemy>());
		Assert.Equal(30, enemy.transform.position.x);

		// Three damage equals the bandit's 3 hit points. The death cry plays at once, and the
		// enemy is gone one frame later.
		enemy.gameObject.SendMessage("TakeDamage", 3);
		Assert.True(enemy.GetComponent<SFXPlayer>().deathCry.isPlaying);
		Play.Frames(1);
		Assert.Empty(Engine.Live<Enemy>());
		// No enemy after 290 more frames and one after 20 more, which brackets the 5 second
		// respawnTime.
		Play.Frames(290);
		Assert.Empty(Engine.Live<Enemy>());
		Play.Frames(20);
		Assert.Equal(30, Assert.Single(Engine.Live<Enemy>()).transform.position.x);
	}

	[Fact]
	public void BanditIdlesChasesShootsReturnsToItsPostAndLosesTrackBehindAWall() {
		PlayerCharacter player = Play.Arena(30, () => Play.Spawner(Scenes.Bandit(Scenes.Bullet(Scenes.PLAYER, 1)), 10));
		Play.Frames(30);
		Enemy bandit = Engine.Live<Enemy>()[0];
		CharacterMotor motor = bandit.GetComponent<CharacterMotor>();
		Transform arm = bandit.transform.Find("ArmRight");
		Assert.Equal(10, bandit.transform.position.x, 2);
		Assert.False(motor.Attacking);
		Assert.False(arm.GetComponent<BulletShooter>().enabled);

		// At 18 the player is 8 from the bandit's post at 10, inside the chasing distance of 10.
		Play.Move(player, 18);
		Play.Frames(20);
		Assert.True(bandit.transform.position.x > 10.5f);
		Assert.True(bandit.transform.localScale.x < 0);
		Play.Frames(60);
		Assert.True(motor.Attacking);
		Assert.True(arm.GetComponent<BulletShooter>().enabled);
		Assert.Equal(Quaternion.Euler(0, 0, motor.LeftArmAngle) * Vector3.right, arm.rotation * Vector3.right);

		// A GROUND wall between the two breaks the bandit's line of sight, and the bandit stops
		// attacking.
		GameObject wall = Scenes.Make("Wall", null, player.transform.position.x - 1, 1.5f, Scenes.GROUND);
		Scenes.Add<BoxCollider2D>(wall, "size", new Vector2(0.2f, 3));
		Play.Frames(30);
		Assert.False(motor.Attacking);
		Object.Destroy(wall);
		// With the player far away, the bandit walks back to within 1 of its post and stops.
		Play.Move(player, 60);
		Play.Frames(180);
		Assert.InRange(bandit.transform.position.x, 9, 11);
		Assert.False(motor.Running);
	}

	[Fact]
	public void GunslingerHidesThenShootsThenHidesAgainAndAtOnceWhenThePlayerLeaves() {
		PlayerCharacter player = Play.Arena(5, () => Play.Spawner(Scenes.Gunslinger(Scenes.Bullet(Scenes.PLAYER, 1)), 12));
		// Hidden means the body box is disabled and the arm inactive. The checks fall 90 frames
		// apart, matching 6 think ticks of 0.25 seconds.
		Play.Frames(80);
		Enemy gunslinger = Engine.Live<Enemy>()[0];
		BoxCollider2D box = gunslinger.GetComponent<BoxCollider2D>();
		GameObject arm = gunslinger.transform.Find("ArmLeft").gameObject;
		Assert.False(box.enabled);
		Assert.False(arm.activeSelf);
		Play.Frames(20);
		Assert.True(box.enabled);
		Assert.True(gunslinger.GetComponent<CharacterMotor>().Attacking);
		Assert.True(arm.activeSelf);
		Play.Frames(90);
		Assert.False(box.enabled);
		Play.Frames(90);
		Assert.True(box.enabled);
		Play.Move(player, -30);
		// At -30 the player is beyond the shooting distance of 8, and the gunslinger hides within
		// 16 frames without waiting for its ticks.
		Play.Frames(16);
		Assert.False(box.enabled);
	}

	[Fact]
	public void GatlingShootsFromItsPostWithItsGunTurnedToTheAim() {
		PlayerCharacter player = Play.Arena(20, () => Play.Spawner(Scenes.Gatling(Scenes.Bullet(Scenes.PLAYER, 1)), 14));
		Play.Frames(40);
		Enemy gatling = Engine.Live<Enemy>()[0];
		CharacterMotor motor = gatling.GetComponent<CharacterMotor>();
		Transform gun = gatling.transform.Find("Gun");
		Assert.True(motor.Attacking);
		Assert.True(gun.GetComponent<BulletShooter>().enabled);
		Assert.Equal(14, gatling.transform.position.x, 2);
		Assert.True(gatling.transform.localScale.x < 0);
		Assert.Equal(Quaternion.Euler(0, 0, motor.LeftArmAngle) * Vector3.right, gun.rotation * Vector3.right);
		// At 40 the player is 26 from the gatling, beyond its shooting distance of 7, so its gun
		// stops.
		Play.Move(player, 40);
		Play.Frames(40);
		Assert.False(gun.GetComponent<BulletShooter>().enabled);
	}

	[Fact]
	public void CameraEasesTowardThePlayerAboveItsMinimumHeightAndMovesTheFog() {
		PlayerCharacter player = Play.Arena(0);
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		Transform camera = follow.transform;
		camera.position = new Vector3(-10, 5, -20);
		RenderSettings.fogStartDistance = 10;
		RenderSettings.fogEndDistance = 30;
		Play.Frames(1);
		Assert.InRange(camera.position.x, -9.9f, -9.5f);
		// The fog start and end distances are expected to shrink by exactly the distance the
		// camera moved along z.
		float moved = camera.position.z + 20;
		Assert.Equal(10 - moved, RenderSettings.fogStartDistance, 4);
		Assert.Equal(30 - moved, RenderSettings.fogEndDistance, 4);
		Play.Frames(600);
		// After 600 frames the camera rests at the offset FollowCamera gave it, (0, 1, -12.5) from
		// the player.
		Assert.InRange(Vector3.Distance(player.transform.position + new Vector3(0, 1, -12.5f), camera.position), 0, 0.001f);
		Engine.SetField(follow, "minimumHeight", 5f);
		Play.Frames(60);
		Assert.Equal(5, camera.position.y);
	}

	[Fact]
	public void ArrowPointsAtTheSaloonBelowAsWellAsAbove() {
		Play.Load("Game");
		Play.Frames(2);
		PlayerCharacter player = PlayerCharacter.instance;
		Transform arrow = Engine.Live<Arrow>()[0].transform;
		Vector3 saloon = Level.instance.saloonPosition;
		// The arrow is checked from 10 above and 10 below the saloon, to within 0.5 degrees either
		// way.
		foreach (float height in new[] { 10f, -10f }) {
			player.transform.position = saloon + new Vector3(-10, height, 0);
			Play.Frames(1);
			Vector3 toSaloon = saloon - player.transform.position;
			Assert.InRange(Vector3.Angle(arrow.rotation * Vector3.right, toSaloon), 0, 0.5f);
		}
	}

	[Fact]
	public void PlayerDyingInTheKillZoneBreaksTheHeartAndGoesBackToTheMenu() {
		Play.Load("Game");
		PlayerCharacter player = PlayerCharacter.instance;
		Animator heart = Engine.Live<Heartbreaker>()[0].GetComponent<Animator>();
		Assert.Equal(1, heart.GetInteger("Health"));
		// Walking left drops the player off the floor into the kill zone's trigger, which spans x
		// from -73 to 127.
		Input.SetAxis("Horizontal", -1);
		for (int i = 0; i < 300 && !player.isDead; i++) {
			Play.Frames(1);
		}
		Assert.True(player.isDead);
		Assert.False(player.GetComponent<CharacterMotor>().enabled);
		Assert.True(player.GetComponent<SFXPlayer>().deathCry.isPlaying);
		Play.Frames(1);
		Assert.Equal(0, heart.GetInteger("Health"));
		Assert.True(Engine.Live<Heartbreaker>()[0]._fadeout.activeSelf);
		// The scene is still Game after 80 frames and Menu 20 frames later, which brackets the
		// heart's 1.5 second FadeoutFinished event.
		Play.Frames(80);
		Assert.Equal("Game", Application.loadedLevelName);
		Play.Frames(20);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void WalkingIntoTheSaloonLoadsTheEnd() {
		Play.Load("Game");
		Play.Frames(2);
		PlayerCharacter player = PlayerCharacter.instance;
		// Starting 5 short of the saloon, 40 frames of walking right reach its 4 wide trigger.
		Play.Move(player, Level.instance.saloonPosition.x - 5);
		Input.SetAxis("Horizontal", 1);
		Play.Frames(40);
		Assert.Equal("End", Application.loadedLevelName);
	}

	[Fact]
	public void WeaponCollisionCountsTriggersOutsideItsIgnoreLayerAndSpritesCastShadows() {
		PlayerCharacter player = Play.Arena(0);
		Transform arm = player.transform.Find("ArmLeftPivot").Find("ArmLeft");
		WeaponCollision weapon = arm.GetComponent<WeaponCollision>();
		GameObject crate = Scenes.Make("Crate", null, 50, 0, Scenes.GROUND);
		Scenes.Add<BoxCollider2D>(crate);
		// The bullet overlaps the arm's trigger from the start, but its layer is in the arm's
		// ignore mask, so Colliding stays false.
		GameObject bullet = Scenes.Make("Bullet", null, arm.position.x + 0.5f, arm.position.y, Scenes.BULLET);
		Scenes.Add<BoxCollider2D>(bullet);
		Play.Frames(1);
		Assert.False(weapon.Colliding);
		// The crate has no body while the arm reaches the player's body through its parents. That
		// makes a pair that the physics stub reports, so moving the crate in sets Colliding and
		// moving it out clears it.
		crate.transform.position = bullet.transform.position;
		Play.Frames(1);
		Assert.True(weapon.Colliding);
		crate.transform.position = new Vector3(50, 0, 0);
		Play.Frames(1);
		Assert.False(weapon.Colliding);

		SpriteRenderer sprite = arm.GetComponent<SpriteRenderer>();
		Assert.True(sprite.castShadows && sprite.receiveShadows);
	}
}
