// The level scene "City Final", built in code: GameMaster and every object that the level's scripts use
// or find by name, each gameplay script inside the level prefab of the hero and mode that use it.
using UnityEngine;
using static Scenes;

public static class Level
{
	/// <summary>
	/// Counts the gameplay objects placed so far. Thing puts each one 3 units further along x, so
	/// the third object, with spot at 2, lands at x = 106. CityFinal resets it, so a reload places
	/// every object in the same spot again.
	/// </summary>
	static int spot;

	/// <summary>A gameplay object, with a trigger collider, out of the camera's view so that taps reach only the buttons.</summary>
	static GameObject Thing(string name, GameObject parent, bool active = true)
	{
		var go = Obj(name, parent, active);
		// Every gameplay object gets an enabled trigger collider. Without one, the touch and leave
		// commands in Game.Do report that the object has no enabled collider.
		Add<Collider>(go).isTrigger = true;
		// The x values run from 100 upward, far from the button grid that Scenes.Button lays out
		// between x = -6 and 6. Projecting a button's position onto the screen therefore never
		// lands on a gameplay object. The post-increment puts the first object at 100 and the
		// second at 103.
		go.transform.position = new Vector3(100 + 3 * spot++, 0, 0);
		return go;
	}

	/// <summary>The number that floats up from a hit.</summary>
	static GameObject DamageText(string name, GameObject parent)
	{
		var t = Obj(name, parent);
		Add<TextMesh>(t);
		Add<Animation>(t);
		return t;
	}

	/// <summary>
	/// A prefab that carries only an AudioSource, built fresh on each call, so two calls with one
	/// name give two separate assets.
	/// </summary>
	static GameObject Sound(string name) { return Prefab(name, typeof(AudioSource)); }
	/// <summary>
	/// The name is what Game.Show prints after "plays" when a source with this clip is playing.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	public static void CityFinal()
	{
		// Resets the spot counter so the objects of this load start again at x = 100.
		spot = 0;
		// The GameMaster object is itself tagged MainCamera and carries a Camera.
		// Scenes.MainCamera also resets the button slot counter to 0.
		var gmObject = MainCamera("GameMaster");
		Add<Animation>(gmObject);
		Add<AudioSource>(gmObject);
		Add<fadeInandOut>(gmObject);
		var music = Add<gm_MusicScript>(gmObject);
		var gm = Add<GameMaster>(gmObject);
		gm.firstGame = "firstGame";
		gm.clickAudio = Sound("clickAudio");

		// This second MainCamera call resets the button slot again. Since no button has been made
		// yet, the menus below start at slot 0.
		gm.mainCamera = MainCamera("mainCamera");
		// Camera.main skips inactive objects, so this makes the GameMaster object's camera the one
		// that taps are projected through.
		gm.mainCamera.SetActive(false);
		// Each menu takes four button slots, so menus 1 to 6 fill slots 0 to 23.
		for (int i = 1; i <= 6; i++) Menu(gm, i);
		// The pause menu set in the scene, which the knights keep.
		gm.menu = gm.menu_01;
		music.bgMusic = Clip("bgMusic");
		music.combatMusic = Clip("combatMusic");
		music.calm_01Music = Clip("calm_01Music");
		music.calm_02Music = Clip("calm_02Music");
		music.medievalMrkt = Clip("medievalMrkt");
		music.seaLoop = Clip("seaLoop");
		// The audio buttons start inactive, which Game.Tap skips. They still take slots 24 to 29;
		// slot 24 is at x = -6 + 2·(24 % 7) = 0 and y = 4 - 2·(24 / 7) = -2.
		music.audioOn01 = Button("audioOn01", "audio", null, false);
		music.audioOff01 = Button("audioOff01", "audio", null, false);
		music.audioOn02 = Button("audioOn02", "audio", null, false);
		music.audioOff02 = Button("audioOff02", "audio", null, false);
		music.audioOn03 = Button("audioOn03", "audio", null, false);
		music.audioOff03 = Button("audioOff03", "audio", null, false);
		// The music script and GameMaster share the one click-sound prefab.
		music.clickAudio = gm.clickAudio;

		// The HUD.
		gm.bar = Obj("bar", null, false);
		Add<bar_sendMessage>(gm.bar);
		gm.controlFr = Obj("controls", null, false);
		gm.textHorde = Obj("textHorde");
		gm.textWarning = Add<TextMesh>(Obj("textWarning"));
		gm.textWarning.text = "The gate is locked. Destroy it!";
		// checkTextWarning sits on the same object whose text was just set.
		Add<checkTextWarning>(gm.textWarning.gameObject);
		var goldMesh = Add<TextMesh>(Obj("GoldMesh"));
		var gui = Obj("gui");
		gm.arrow = Obj("arrow");
		// The arrow starts with its renderer disabled.
		Add<Renderer>(gm.arrow).enabled = false;
		Add<arrowScript>(gm.arrow);
		// This text is not stored in any field; it is kept only under its name.
		Add<TextMesh>(Obj("TextMeshTime"));

		gm.guiCamera = Obj("guiCamera");
		gm.lightMain = Obj("lightMain");
		gm.lightMainS = Obj("lightMainS");
		gm.blackBar = Obj("blackBar");
		gm.viking1Tutorial = Obj("viking1Tutorial", null, false);
		gm.viking2Tutorial = Obj("viking2Tutorial", null, false);
		gm.vikingPlayer = Obj("vikingPlayer", null, false);
		// Character gives each of these an Animation already playing "idle" and a same-named child
		// with its own Animation.
		gm.FH_Knights_01 = Character("FH_Knights_01");
		gm.FH_Knights_02 = Character("FH_Knights_02");
		gm.FH_Knights_03 = Character("FH_Knights_03");
		gm.barbarian_03 = Character("barbarian_03");
		gm.barbarian_04 = Character("barbarian_04");
		gm.barbarian_09 = Character("barbarian_09");
		gm.player_01 = Obj("player_01");
		gm.player_02 = Obj("player_02");
		gm.player_03 = Obj("player_03");
		gm.player_04 = Obj("player_04");
		gm.player_05 = Obj("player_05");
		gm.player_06 = Obj("player_06");
		// The six position objects are kept only by their names.
		for (int i = 1; i <= 6; i++) Obj("position_0" + i);

		// The player.
		var player = Thing("PLAYER", null);
		// The potion in Level1 is given this same tag as its tagName.
		player.tag = "Player";
		Add<Animation>(player).Play("idle");
		Add<AudioSource>(player);
		var pg = Add<PlayerGeneral>(player);
		Add<DemoRpgCharaJS>(player);
		Add<GunJS>(player);
		// The damage text and the launch point are children of the player, so they follow its
		// position.
		pg.textMesh = DamageText("playerDamageText", player);
		pg.damageLaunch = Obj("playerLaunch", player);
		pg.bar = gm.bar;
		pg.GoldMesh = goldMesh;
		pg.textWarning = gm.textWarning;
		pg.arrow = gm.arrow;
		pg.controlFreak = gm.controlFr;
		pg.gui = gui;
		pg.instantiable = Sound("potionAudio");
		pg.potionSound = Clip("potionSound");
		// Here bloodRandom is flagged as the player's and uses the same launch point as the damage
		// text.
		var blood = Add<bloodRandom>(player);
		blood.isPlayer = true;
		blood.launchP = pg.damageLaunch;
		// A single drop prefab is built and handed to every enemy of every level.
		var goldDrop = GoldDrop();

		gm.LevelPrefab_01 = Level1(gm, player, goldDrop);
		gm.LevelPrefab_02 = Level2(gm, player, goldDrop);
		gm.LevelPrefab_03 = Level3(gm, player, goldDrop);
		gm.LevelPrefab_04 = Horde(gm, player, goldDrop);
		// Levels 5 and 6 are empty, inactive objects with no scripts.
		gm.LevelPrefab_05 = Obj("LevelPrefab_05", null, false);
		gm.LevelPrefab_06 = Obj("LevelPrefab_06", null, false);
		// This runs last, so it sees every script of every level and fills only fields that are
		// still null. The five fields named here stay unset, or keep the value set above.
		FillBlanks("goldScript.PlayerObject", "gateScript.ring2", "gateScript.obstacle", "civCollider.can", "goldScript.instantiable");
	}

	/// <summary>A pause menu: NormalMenu with Menu and pause, deathmenu with restart and Menu.</summary>
	static void Menu(GameMaster gm, int n)
	{
		// Each menu root starts inactive; its two panels and four buttons are children, so they
		// are inactive in the hierarchy too.
		var menu = Obj("menu_0" + n, null, false);
		var normal = Obj("NormalMenu", menu);
		Button("Menu_0" + n, "Menu", normal);
		Button("pause_0" + n, "pause", normal);
		var death = Obj("deathmenu", menu);
		Button("restart_0" + n, "restart", death);
		Button("deathMenu_0" + n, "Menu", death);
		// Reflection stores the menu in the public field menu_01 … menu_06. A field missing from
		// GameMaster makes GetField return null, and the SetValue call then throws.
		typeof(GameMaster).GetField("menu_0" + n).SetValue(gm, menu);
	}

	/// <summary>A character; EnemyGeneral reads the hero from its first child, of the same name.</summary>
	static GameObject Character(string name)
	{
		var c = Obj(name);
		Add<Animation>(c).Play("idle");
		// The child gets an Animation of its own, separate from the parent's, which plays "idle".
		Add<Animation>(Obj(name, c));
		return c;
	}

	static EnemyGeneral Enemy(string name, GameObject parent, int life, GameObject player, GameMaster gm, GameObject goldDrop)
	{
		var go = Thing(name, parent);
		Add<Animation>(go);
		var e = Add<EnemyGeneral>(go);
		Add<sendMessage>(go);
		// Setting current and maximum life to the same value starts the enemy at full health.
		e.enemyLife = life;
		e.enemyMaxLife = life;
		// Prefixing the enemy's name keeps the names of its children distinct, for example
		// "horde_3_2DamageText".
		e.textMesh = DamageText(name + "DamageText", go);
		e.damageLaunch = Obj(name + "Launch", go);
		e.mainCharacter = player;
		e.bar = gm.bar;
		e.gold = goldDrop;
		var blood = Add<bloodRandom>(go);
		// Enemy always sets isEnemy; Level1 turns it off again for the civilian.
		blood.isEnemy = true;
		blood.launchP = e.damageLaunch;
		return e;
	}

	/// <summary>A coin or chest with its hidden mesh and its number text.</summary>
	static goldScript Gold(string name, GameObject parent, int gold, string goldNumber, bool isChest)
	{
		// Thing advances the spot counter, so the coin inside GoldDrop also takes a place along x.
		var go = Thing(name, parent);
		Add<Animation>(go);
		var g = Add<goldScript>(go);
		g.isChest = isChest;
		g.gold = gold;
		g.goldNumber = goldNumber;
		g.mesh = Obj(name + "Mesh", go);
		// The mesh gets a Renderer, so that its visibility can be switched.
		Add<Renderer>(g.mesh);
		g.textDamage = DamageText(name + "Text", go);
		g.damageLaunch = Obj(name + "Launch", go);
		// Each call makes its own sound and text prefabs, so two coins share no asset.
		g.goldAudio = Sound("goldAudio");
		g.textDamageMain = Prefab("goldTextMain");
		g.chestSound = Sound("chestSound");
		g.openChest = Prefab("openChest");
		return g;
	}

	/// <summary>What a slain horde enemy may drop: its first child is the coin.</summary>
	static GameObject GoldDrop()
	{
		var drop = Obj("goldDrop");
		// The coin carries 0 gold and no number string, and it is the drop's first child.
		Gold("goldDropCoin", drop, 0, null, false);
		// Once turned into a prefab, the drop is an asset outside the scene that scripts
		// instantiate.
		return Host.MakePrefab(drop);
	}

	static GameObject Level1(GameMaster gm, GameObject player, GameObject goldDrop)
	{
		var level = Obj("LevelPrefab_01", null, false);
		Enemy("enemy", level, 300, player, gm, goldDrop);
		var civilian = Enemy("civilian", level, 30, player, gm, goldDrop);
		civilian.isCiv = true;
		// Enemy set up the blood effect as an enemy's; the civilian's is switched to isCiv
		// instead.
		civilian.GetComponent<bloodRandom>().isEnemy = false;
		civilian.GetComponent<bloodRandom>().isCiv = true;

		var horse = Add<HorseGeneral>(Thing("horse", level));
		horse.horseLife = 150;
		horse.textMesh = DamageText("horseDamageText", horse.gameObject);
		var mate = Add<MateGeneral>(Thing("teamMate", level));
		mate.tag = "TeamMate";
		// The chained assignment sets both current and maximum life to 500.
		mate.mateLife = mate.mateMaxLife = 500;
		mate.lvl = 1;
		mate.textMesh = DamageText("mateDamageText", mate.gameObject);
		var mateBlood = Add<bloodRandom>(mate.gameObject);
		mateBlood.isMate = true;

		var gate = Gate("gate", level, gm, 500);
		gate.isGate = 1;
		gate.group = Obj("gateGroup", level, false);
		gate.obstacle = Obj("gateObstacle", level);
		gate.teamMate = Obj("gateMate", level);
		gate.ring2 = Obj("ring2", level);
		// ringScript.deactiveAll deactivates each child of ring2, which here means the three ring
		// guards below.
		Add<ringScript>(gate.ring2);
		for (int i = 1; i <= 3; i++) Obj("ringGuard_0" + i, gate.ring2);
		var gateAudio = Add<gateDownAudio>(gate.gameObject);
		gateAudio.gateDown = Clip("gateDown");
		gateAudio.gateCrack = Clip("gateCrack");
		// The second wall is a second gateScript with 1000 life, told apart by secondWall.
		var wall = Gate("secondWall", level, gm, 1000);
		wall.secondWall = true;
		wall.newObjective = Prefab("newObjective");
		gm.keyMain = Obj("key", level, false);
		Add<keyScript>(gm.keyMain);
		gm.newSpawns1 = Obj("newSpawns1", level, false);
		Add<gateTrigger>(Obj("gateTrigger", level));

		// The chest holds 50 gold under number g_001, and the coin holds 10 under g_002.
		Gold("chest", level, 50, "g_001", true);
		Gold("coin", level, 10, "g_002", false);
		var gem = Add<GemsScrolls>(Thing("gem", level));
		gem.isGem = true;
		gem.number = 1;
		// The gem is its own father object.
		gem.father = gem.gameObject;
		var potion = Add<destroyAfterCollision>(Thing("potion", level));
		// The tagName matches the player's "Player" tag, and the object goes after 0.5 seconds.
		potion.tagName = "Player";
		potion.seconds = 0.5f;
		var civ = Add<civCollider>(Thing("civTrigger", level));
		civ.civ = Obj("civ", level, false);
		civ.can = Obj("can", level);
		Add<Rigidbody>(civ.can);
		Add<levelTransition>(Thing("exit1", level));

		// The small scripts, on the objects that carry them.
		var ambience = Obj("ambience", level);
		Add<AudioSource>(ambience);
		Add<aO_objScript>(ambience);
		var flagObject = Obj("flag", level);
		Add<Animation>(flagObject);
		var flag = Add<animationPlayInXSeconds>(flagObject);
		flag.secondsToPlay = 1;
		flag.animationName = "wave";
		var door = Obj("door", level);
		Add<Animation>(door);
		Add<jumpToLastFrame>(door).anim = "open";
		var archer = Obj("archer", level);
		// The archer's own clip, which its Animation plays on its own.
		Add<Animation>(archer).Play("shoot");
		var shot = Obj("shot", level);
		// The shot starts disabled.
		Add<projectile>(shot).disabled = true;
		Add<projectileSendMessage>(shot);
		// Because the archer's Animation is already on "shoot" when checkAnimBow is added, that
		// clip is the current one from the script's first look.
		Add<checkAnimBow>(archer).projectileScript = shot;
		var fader = Obj("fader", level);
		Add<fadeInandOut>(fader);
		Add<fadeInTrigger>(fader);
		var terrain = Obj("terrain", level);
		var t = Add<Terrain>(terrain);
		t.terrainData = new TerrainData();
		// The stub's TerrainData is 16 by 16, so this read covers the whole of layer 0, and a
		// larger width or height would index out of range.
		var grass = t.terrainData.GetDetailLayer(0, 0, 16, 16, 0);
		for (int y = 0; y < 16; y++) for (int x = 0; x < 16; x++) grass[y, x] = 1;
		// SetDetailLayer copies the values into each layer's own map, so layers 0 and 1 both end
		// up full of 1 without sharing the array.
		t.terrainData.SetDetailLayer(0, 0, 0, grass);
		t.terrainData.SetDetailLayer(0, 0, 1, grass);
		Add<grassScript>(terrain).t = t;
		Add<disableMeshRender>(Obj("mesh", level));
		Add<FadeInOut>(Obj("fadeInOut", level));
		return level;
	}

	static gateScript Gate(string name, GameObject parent, GameMaster gm, int life)
	{
		var go = Thing(name, parent);
		Add<AudioSource>(go);
		var gate = Add<gateScript>(go);
		gate.wallLife = life;
		gate.gameMaster = gm;
		gate.textMesh = DamageText(name + "DamageText", go);
		gate.damageLaunch = Obj(name + "Launch", go);
		gate.gate_01 = Obj(name + "_01", go);
		Add<Animation>(gate.gate_01);
		gate.gate_02 = Obj(name + "_02", go);
		Add<Animation>(gate.gate_02);
		gate.meshObs = Obj(name + "Mesh", go);
		gate.audioDoor = Sound("audioDoor");
		gate.audioDoor02 = Sound("audioDoor02");
		gate.audioCrack = Clip("audioCrack");
		gate.audioCrack_2 = Clip("audioCrack_2");
		return gate;
	}

	static GameObject Level2(GameMaster gm, GameObject player, GameObject goldDrop)
	{
		var level = Obj("LevelPrefab_02", null, false);
		var exit = Add<levelTransition>(Thing("exit2", level));
		// The exit's levelTransition starts disabled. level2Script gets the exit's object through
		// its levelTransition field.
		exit.enabled = false;
		var mate = Add<level2Script>(Thing("teamMate2", level));
		mate.textWarning = gm.textWarning;
		mate.arrow = gm.arrow;
		mate.newSpawn2 = Obj("newSpawn2", level, false);
		mate.levelTransition = exit.gameObject;
		var maps = Add<GemsScrolls>(Thing("maps", level));
		maps.number = 2;
		maps.isSecondLvl = true;
		maps.father = maps.gameObject;
		maps.arrow = gm.arrow;
		// The maps point at the teammate first and at the exit second.
		maps.target = mate.transform;
		maps.target2 = exit.transform;
		maps.textWarning = gm.textWarning;
		maps.spawnNew22 = Obj("spawnNew22", level, false);
		var thief = Add<getGoldEnemy>(Thing("thief", level));
		thief.launch = Obj("thiefLaunch", thief.gameObject);
		thief.goldText = DamageText("thiefText", thief.gameObject);
		thief.audioFile = Sound("thiefAudio");
		// This is an ordinary enemy of 300 life, marked as the taker.
		Enemy("taker", level, 300, player, gm, goldDrop).enemyIsTaker = true;
		Gold("chest2", level, 50, "g_003", true);
		return level;
	}

	static GameObject Level3(GameMaster gm, GameObject player, GameObject goldDrop)
	{
		var level = Obj("LevelPrefab_03", null, false);
		var group = Obj("bossGroup", level, false);
		// The boss and its intro live in bossGroup, which starts inactive. bossTarget's toActive
		// holds that group.
		var boss = Enemy("boss", group, 600, player, gm, goldDrop);
		boss.isBoss = true;
		// The boss starts with its collider disabled, so touch and leave find no enabled collider
		// on it.
		boss.collider.enabled = false;
		Add<AudioSource>(boss.gameObject);
		var intro = Add<destroyItself>(Obj("bossIntro", group));
		// The intro is a destroyItself set to 3 seconds and linked to the boss.
		intro.TimeInSeconds = 3;
		intro.isBoss = true;
		intro.boss = boss.gameObject;
		var target = Add<bossScriptSpawn>(Obj("bossTarget", level));
		target.toActive = group;
		// The activer starts inactive and names bossTarget as its objectName. bossTrigger's
		// colliderSpawner holds it as objToSpawn.
		var activer = Add<bossScriptSpawn>(Obj("bossActiver", level, false));
		activer.isActiver = true;
		activer.objectName = "bossTarget";
		activer.newMusic = true;
		var spawner = Add<colliderSpawner>(Thing("bossTrigger", level));
		spawner.objToSpawn = activer.gameObject;
		spawner.audioBoss = Clip("audioBoss");
		spawner.enemyBoss = boss.gameObject;
		var mateSpawner = Add<colliderSpawner>(Thing("mateTrigger", level));
		mateSpawner.isTeamMate = true;
		// The teammate trigger spawns an inactive "mateSpawn" object.
		mateSpawner.objToSpawn = Obj("mateSpawn", level, false);
		Add<levelTransition>(Thing("exit3", level));
		return level;
	}

	static GameObject Horde(GameMaster gm, GameObject player, GameObject goldDrop)
	{
		var level = Obj("LevelPrefab_04", null, false);
		var horde = Add<gm_Horde>(Obj("horde", level));
		horde.countDownObj = Obj("countdown", level);
		Add<countdownTimer>(horde.countDownObj).textMesh = Add<TextMesh>(horde.countDownObj);
		horde.goldBuy = Add<TextMesh>(Obj("goldBuy", level));
		horde.arrow = gm.arrow;
		horde.waves = new GameObject[5];
		for (int w = 1; w <= 5; w++)
		{
			var wave = horde.waves[w - 1] = Obj("wave_" + w, level, false);
			// Wave w holds w enemies with 60 life each, so the five waves hold 1+2+3+4+5 = 15.
			// Wave 3, for example, holds horde_3_1 to horde_3_3.
			for (int e = 1; e <= w; e++) Enemy("horde_" + w + "_" + e, wave, 60, player, gm, goldDrop);
		}
		// The first wave is the one that startGame turns on; waves[0] is never indexed.
		horde.Wave2 = horde.waves[0];
		// The life stand is found only by its tag, buyLifeUp.
		Obj("lifeStand", level).tag = "buyLifeUp";
		return level;
	}
}
