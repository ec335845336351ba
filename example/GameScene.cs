/*
 * Load creates the root inactive, lets Build fill it with the manager, the interface states, the
 * gameplay canvas and an inactive set of prefab templates, and activates the root only at the end.
 * Build adds each component first and assigns its fields afterwards. In Unity, Awake on an
 * inactive object waits until the object becomes active, so every Awake here finds its fields
 * already set; ConfirmationState, for one, wires its buttons in Awake. After loading, Find and Get
 * look objects up by name anywhere under the root.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects the game scene holds, as Unity would load them: built inactive, fields set, then activated.
/// </summary>
public class GameScene
{
	public static readonly string[] SOUNDS = { "Explosion", "PowerUp", "JetpackCoin", "Coin", "Wrong", "Brick", "Fall", "Smash", "JetpackMode" };

	public GameObject root;
	/// <summary>
	/// The OnFirePrototype on BrickContainer, set by Build; callers reach the running game through
	/// it.
	/// </summary>
	public OnFirePrototype game;

	public static GameScene Load()
	{
		var scene = new GameScene();
		scene.root = new GameObject("GameScene");
		// Deactivating before Build holds back every Awake until all the fields below are
		// assigned.
		scene.root.SetActive(false);
		scene.Build(scene.root.transform);
		scene.root.SetActive(true);
		return scene;
	}

	public GameObject Find(string name)
	{
		return Find(root.transform, name);
	}

	/// <summary>
	/// Depth-first search in child order that checks each object before its children and ignores
	/// whether objects are active, so the first match wins. "Coin" sits under every brick template,
	/// so Find("Coin") returns the one under BrickNORMALLEFT, the first brick made under Prefabs.
	/// Returns null when no object has the name.
	/// </summary>
	static GameObject Find(Transform parent, string name)
	{
		if (parent.name == name)
		{
			return parent.gameObject;
		}
		for (int i = 0; i < parent.childCount; i++)
		{
			var found = Find(parent.GetChild(i), name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// An unknown name makes Find return null, so this throws instead of returning null.
	/// </summary>
	public T Get<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Every object gets a RectTransform, UI or not; SetParent with false keeps the local position,
	/// rotation and scale rather than the world ones.
	/// </summary>
	static GameObject Make(string name, Transform parent, params System.Type[] components)
	{
		var gameObject = new GameObject(name, typeof(RectTransform));
		gameObject.transform.SetParent(parent, false);
		foreach (var type in components)
		{
			gameObject.AddComponent(type);
		}
		return gameObject;
	}

	/// <summary>
	/// Blank sprites that only give the animators a count of frames.
	/// </summary>
	static Sprite[] Sprites(int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite();
		}
		return sprites;
	}

	void Build(Transform scene)
	{
		var manager = Make("GlobalGameManager", scene, typeof(GlobalGameManager), typeof(GlobalGameData), typeof(NoAdsIAPManager), typeof(FTimeManager)).GetComponent<GlobalGameManager>();
		var soundFx = Make("SoundFx", manager.transform, typeof(AudioManager)).GetComponent<AudioManager>();
		soundFx.audioFolder = "Sounds";
		soundFx.audioNames = SOUNDS;
		// Set before activation because GlobalGameManager's Awake calls soundFx.Init.
		manager.globalGameData = manager.GetComponent<GlobalGameData>();
		manager.noAdsIAPManager = manager.GetComponent<NoAdsIAPManager>();
		manager.soundFx = soundFx;

		// InterfaceStateMachine finds states by GameObject name, so these two objects must carry
		// the StructureNames constants as names; both start inactive until shown.
		var stateMachine = Make(StructureNames.INTERFACE_STATE_MACHINE, scene, typeof(InterfaceStateMachine)).GetComponent<InterfaceStateMachine>();
		var confirmation = Make(StructureNames.CONFIRMATION_STATE, stateMachine.transform, typeof(ConfirmationState)).GetComponent<ConfirmationState>();
		confirmation.gameObject.SetActive(false);
		confirmation.titleLabel = Make("TitleLabel", confirmation.transform, typeof(Text)).GetComponent<Text>();
		confirmation.messageLabel = Make("MessageLabel", confirmation.transform, typeof(Text)).GetComponent<Text>();
		confirmation.confirmButton = Make("ConfirmButton", confirmation.transform, typeof(Button)).GetComponent<Button>();
		confirmation.closeButton = Make("CloseButton", confirmation.transform, typeof(Button)).GetComponent<Button>();
		var overlay = Make(StructureNames.FACEBOOK_OVERLAY_STATE, stateMachine.transform, typeof(BaseState));
		overlay.SetActive(false);
		stateMachine.states = new List<BaseState> { confirmation, overlay.GetComponent<BaseState>() };

		var canvas = Make("Canvas", scene).transform;
		var gameplay = Make("Gameplay", canvas);
		var container = Make("BrickContainer", gameplay.transform, typeof(OnFirePrototype), typeof(BrickPoolManager), typeof(CanvasGroup));
		game = container.GetComponent<OnFirePrototype>();
		game.gameplayRectTransform = (RectTransform)gameplay.transform;
		game.deadline = Make("Deadline", gameplay.transform, typeof(Image)).GetComponent<Image>();

		// The character image sits 200 units above the gameplay origin and gets four
		// ImageAnimators on the one object, told apart by ID, each with two frames.
		game.ton = Make("TOn", gameplay.transform, typeof(Image));
		game.ton.transform.localPosition = new Vector3(0, 200, 0);
		foreach (var id in new[] { "Iddle", "Walking", "Falling", "JetpackMode" })
		{
			var animator = game.ton.AddComponent<ImageAnimator>();
			animator.ID = id;
			animator.frames = Sprites(2);
		}
		// A child of TOn, so it moves with it.
		game.jetPack = Make("Jetpack", game.ton.transform, typeof(Image));
		// TOnMessages picks up this object's own Text in Awake.
		Make("TOnMessages", game.ton.transform, typeof(TOnMessages), typeof(Text));
		game.onFireParticleSystem = Make("OnFireParticles", gameplay.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

		game.scoreLabel = Make("ScoreLabel", canvas, typeof(Text)).GetComponent<Text>();
		game.scoreLabel.transform.localPosition = new Vector3(0, 400, 0);
		game.multiplyerLabel = Make("MultiplyerLabel", canvas, typeof(Text)).GetComponent<Text>();
		game.speedLabel = Make("SpeedLabel", canvas, typeof(Text)).GetComponent<Text>();
		game.startGameCounterLabel = Make("StartGameCounterLabel", canvas, typeof(Text)).GetComponent<Text>();
		game.speedScaleBar = Make("SpeedScaleBar", canvas, typeof(Image)).GetComponent<Image>();
		game.leftButton = Make("LeftButton", canvas, typeof(Button)).GetComponent<Button>();
		game.rightButton = Make("RightButton", canvas, typeof(Button)).GetComponent<Button>();
		game.playAgainButton = Make("PlayAgainButton", canvas, typeof(Button)).GetComponent<Button>();
		game.adBenefitButton = Make("GetAdBenefitButton", canvas, typeof(GetAdBenefitButton)).GetComponent<GetAdBenefitButton>();
		// Heart1, Heart2 and Heart3 are built in that order, and each starts switched on.
		game.hearts = new List<Toggle>();
		for (int i = 1; i <= 3; i++)
		{
			var heart = Make("Heart" + i, canvas, typeof(Toggle)).GetComponent<Toggle>();
			heart.isOn = true;
			game.hearts.Add(heart);
		}
		Make("AudioToggle", canvas, typeof(Toggle), typeof(AudioToggleButton));
		var noAds = Make("NoAdsButton", canvas, typeof(NoAdsIAPButton), typeof(Text));
		noAds.GetComponent<Button>().onClick.AddListener(manager.noAdsIAPManager.BuyNoAds);

		game.redColor = new Color(1, 0.4f, 0.33f);
		game.yellowColor = new Color(1, 0.8f, 0.2f);
		game.brickLeftColor = new Color(0.2f, 0.6f, 1);
		game.brickRightColor = new Color(1, 0.5f, 0.1f);
		game.bricksAmount = 7;

		// Kept inactive so the templates stay hidden and their components never wake.
		var prefabs = Make("Prefabs", scene).transform;
		prefabs.gameObject.SetActive(false);
		var pool = container.GetComponent<BrickPoolManager>();
		// One template for each type and side, eight in all; the two SPECIAL kinds use BOTH.
		pool.brickTypes = new List<Brick>
		{
			MakeBrick(prefabs, Brick.Type.NORMAL, Brick.Side.LEFT),
			MakeBrick(prefabs, Brick.Type.NORMAL, Brick.Side.RIGHT),
			MakeBrick(prefabs, Brick.Type.BOMB, Brick.Side.LEFT),
			MakeBrick(prefabs, Brick.Type.BOMB, Brick.Side.RIGHT),
			MakeBrick(prefabs, Brick.Type.JETPACK, Brick.Side.LEFT),
			MakeBrick(prefabs, Brick.Type.JETPACK, Brick.Side.RIGHT),
			MakeBrick(prefabs, Brick.Type.SPECIAL, Brick.Side.BOTH),
			MakeBrick(prefabs, Brick.Type.SPECIAL_INVERTED, Brick.Side.BOTH),
		};
		var explosion = Make("Explosion", prefabs, typeof(ImageAnimator)).GetComponent<ImageAnimator>();
		explosion.frames = Sprites(4);
		// Plays its four frames once on its own and destroys its object when done.
		explosion.autoStart = explosion.playOnce = explosion.destroyGameObjectOnComplete = true;
		game.ExplosionPrefab = explosion.gameObject;
		game.BonusHeartPrefab = Make("BonusHeart", prefabs, typeof(Image));
		game.BonusPointPrefab = Make("BonusPoint", prefabs, typeof(Text));
		game.BonusHeartPrefab.tag = game.BonusPointPrefab.tag = "BonusItem";
	}

	static Brick MakeBrick(Transform prefabs, Brick.Type type, Brick.Side side)
	{
		// The name joins the enum names, as in BrickBOMBRIGHT; every brick is 300 by 60 with a
		// hidden Coin child.
		var brick = Make("Brick" + type + side, prefabs, typeof(Brick), typeof(Image)).GetComponent<Brick>();
		brick.type = type;
		brick.side = side;
		((RectTransform)brick.transform).sizeDelta = new Vector2(300, 60);
		Make("Coin", brick.transform, typeof(Image)).SetActive(false);
		return brick;
	}
}
