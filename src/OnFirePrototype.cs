/*
 * Runs a two-button tapping game on a Unity UI canvas. A column of pooled bricks scrolls down, the
 * player taps the side of the front brick, and a character walks across a platform and falls if
 * taps come too slowly or on the wrong side. Start measures the bricks and starts a countdown, and
 * StartGame then fills the column. Each correct tap goes through DoComputeCorrectBrick, which
 * scores, updates the speed multiplier, recycles the front brick and steers the walk. Wrong taps
 * and timeouts go through DoDamage, and at zero lives DoGameOver offers a rewarded ad to continue
 * or a restart. Restarts may play a video ad before the next countdown, and every finished match
 * reports analytics, leaderboards, achievements and an optional social score post.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

using DG.Tweening;


public class OnFirePrototype : MonoBehaviour
{
	public delegate void OnLeftPressedEvent();
	public event OnLeftPressedEvent OnLeftPressed;

	public delegate void OnRightPressedEvent();
	public event OnRightPressedEvent OnRightPressed;

	/// <summary>
	/// Caps the coin bonus at ceil(3 × factor) in CheckTimeBonus; bonuses above it get the larger,
	/// slower float animation in AnimateBonusPoint.
	/// </summary>
	public const int MAX_BONUS_POINTS = 3;
	/// <summary>
	/// Points given for the scoring side of a special brick; GenerateBrick also uses it as the
	/// sibling index for special, bomb and jetpack bricks.
	/// </summary>
	public const int BIG_BONUS_POINTS = 10;
	public ParticleSystem onFireParticleSystem;
	public Color redColor;
	public Color yellowColor;
	public Color brickRightColor;
	public Color brickLeftColor;

	public Image deadline;

	public GameObject ton;
	public GameObject jetPack;

	public RectTransform gameplayRectTransform;

	/// <summary>
	/// Queue of live bricks in the column. Index 0 is the brick every tap is judged against:
	/// DestroyCurrentBrick removes from the front and GenerateBrick appends at the top.
	/// </summary>
	public List<Brick> bricks;

	/// <summary>
	/// Column length: it sizes the pool and sets how many bricks StartGame generates. It must be at
	/// least one, because StartGame reads bricks[0] right after filling.
	/// </summary>
	public int bricksAmount = 7;

	public GameObject ExplosionPrefab;
	public GameObject BonusHeartPrefab;
	public GameObject BonusPointPrefab;

	public Text scoreLabel;
	public Text multiplyerLabel;
	public Text speedLabel;

	public Image speedScaleBar;

	public Button leftButton;
	public Button rightButton;

	public List<Toggle> hearts;

	public GetAdBenefitButton adBenefitButton;
	public Button playAgainButton;

	public Text startGameCounterLabel;

	private BrickPoolManager pool;
	private CanvasGroup canvasGroup;

    private RectTransform screenRectTransform;

	private float brickHeight;
	private float brickWidth;

	/// <summary>
	/// Gap between stacked bricks; one brick step is brickHeight + brickMargin, both when placing
	/// new bricks and when scrolling the container down.
	/// </summary>
	private float brickMargin = 1f;

	/// <summary>
	/// Bricks generated this match; it sets each new brick's height in the column and is reported
	/// to the all-bricks leaderboard. RemoveAllBricks zeroes it.
	/// </summary>
	private int brickIndex;
	/// <summary>
	/// Every correct brick this match; it drives walk speed, the particle count and the brick-count
	/// achievements.
	/// </summary>
	private int correctBricks;
	/// <summary>
	/// Current streak, zeroed by DoDamage; it drives the sound pitch and unlocks jetpack and bomb
	/// bricks in GenerateBrick.
	/// </summary>
	private int correctBricksWithoutErrors;
	private int correctBricksWithoutErrorsNotJetpack;
    /// <summary>
    /// Best streak of the match, raised in DoComputeCorrectBrick and reported when the match ends.
    /// </summary>
    private int maxCorrectBricksWithoutErrorsOnThisMatch;

	/// <summary>
	/// Set by CheckTimeBonus on every correct brick, so the interval it measures runs from one
	/// correct tap to the next. It starts at zero, so the first interval is the whole time since
	/// startup, which is over 0.4 s and gives a x1 multiplier.
	/// </summary>
	private float lastGenerateTime;
	/// <summary>
	/// score is the value on the label; newScore is the target the label animation counts toward.
	/// UpdateScore snaps score to newScore before applying a new change.
	/// </summary>
	private int score;
	private int newScore;

	private int lives;

	private Coroutine _updateScoreLabelCoroutine;

	/// <summary>
	/// MoveTOn takes one walking step every 1/30 s.
	/// </summary>
	private float tonMoveFPS = 30f;

	private bool gameOver;
	private bool gameStarted;
	/// <summary>
	/// True while a special brick is queued, so GenerateBrick's special branch adds at most one at
	/// a time; DestroyCurrentBrick clears it when that brick leaves the front.
	/// </summary>
	private bool specialBrickActive;

	private Vector3 tonStartPosition;
    private Vector3 containerStartPosition;

    private Coroutine adCounterCoroutine;

	private float gameStartTime;

	private float pitch = 1f;

	private bool isJetpackModeActive = false;
	/// <summary>
	/// Tells the next MoveTOn to recenter the character and run the idle countdown instead of
	/// walking.
	/// </summary>
	private bool wasInJetpackMode = false;

	private float _scoreMultiplyer = 1;
    private int _speedIndex = 0;
    /// <summary>
    /// Ring buffer of the last five tap intervals, averaged for the speed label and speed bar.
    /// RestartGame zeroes it, and the zeros pull the average down until five taps have filled it.
    /// </summary>
    private float[] _speedAverageArray = new float[5];
	private float _speedBarScale = 0;
	private TOnMessages _tonMessages;
	/// <summary>
	/// Bricks generated outside jetpack mode since the last jetpack brick; a new jetpack brick
	/// needs more than 150.
	/// </summary>
	private int _bricksSinceLastJetpack = 0;

	private bool _isInitialized;

	/// <summary>
	/// Raised by every countdown and zeroed when a video ad finishes; StartAdColonyAd shows an ad
	/// only once this exceeds 3.
	/// </summary>
	private int _sessionPlayedTimesBeforeAd = 0;

    private string _adColonyZoneIdKey = "Zone1";
	private string _adColonyZoneId;

	private Coroutine _tonMovement;
	private Coroutine _jetpackMode;

	/// <summary>
	/// Side of the front brick when the walk was last started. StartTOnMovement restarts the walk
	/// only when the front brick's side differs from this, and NOT_SETTED forces a restart.
	/// </summary>
	private Brick.Side _lastBrickSide = Brick.Side.NOT_SETTED;

    /// <summary>
    /// Unity runs Start as a coroutine. It wires the UI and ad events and resets the display, then
    /// waits 0.2 s before filling the pool and 0.2 s more before InitGame, which borrows a brick
    /// from that pool.
    /// </summary>
    IEnumerator Start()
	{
		gameStarted = false;
		containerStartPosition = transform.localPosition;
		// One life per heart toggle; the list length is also the cap used by RestoreHeart.
		lives = hearts.Count;
		_tonMessages = ton.GetComponentInChildren<TOnMessages>();
		tonStartPosition = ton.transform.localPosition;
		jetPack.SetActive(false);
		startGameCounterLabel.text = string.Empty;
		canvasGroup = gameObject.GetComponent<CanvasGroup>();
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		scoreLabel.text = 0.ToString();
		_scoreMultiplyer = 1;
		multiplyerLabel.text = ("x" + _scoreMultiplyer.ToString());
		speedLabel.text = "stopped";

		_speedBarScale = 0;
		speedScaleBar.rectTransform.DOScaleY(_speedBarScale, 0.5f);

		bricks = new List<Brick>();

		OnLeftPressed += HandleOnLeftPressed;
		OnRightPressed += HandleOnRightPressed;

		leftButton.onClick.AddListener(HandleOnLeftPressed);
		rightButton.onClick.AddListener(HandleOnRightPressed);

		leftButton.interactable = false;
		rightButton.interactable = false;

		playAgainButton.onClick.AddListener(RestartGame);

		// Every handler subscribed here is removed again in OnDestroy.
		adBenefitButton.OnAdBenefitCompleted += OnAdBenefitComplete;
		adBenefitButton.OnAdStarted += OnAdStarted;
		AdColony.OnAdAvailabilityChange += OnAvailabilityChange;

		adBenefitButton.gameObject.SetActive(false);
		playAgainButton.gameObject.SetActive(false);

		screenRectTransform = GetComponent<RectTransform>();

		yield return new WaitForSeconds(0.2f);

		SetupPool();

		yield return new WaitForSeconds(0.2f);

		InitGame();
	}

	/// <summary>
	/// Runs once per component. It starts the first countdown, then borrows one normal brick only
	/// to read its rect size, which all placement math uses, and returns it to the pool. The
	/// countdown coroutine yields before it places any brick, so the sizes are set by then.
	/// </summary>
	void InitGame()
	{
		if (_isInitialized)
		{
			return;
		}

		_isInitialized = true;

		StartGameCounting();

		var firstBrick = pool.GetBrick(Brick.Type.NORMAL, Brick.Side.LEFT);
		brickHeight = firstBrick.GetComponent<RectTransform>().rect.height;
		brickWidth = firstBrick.GetComponent<RectTransform>().rect.width;
		pool.DisableBrick(firstBrick);
	}

    /// <summary>
    /// Called on every restart. The finish handler is removed before it is added, so repeated
    /// restarts keep a single subscription, and the zone id is looked up once and cached. The
    /// counter is 1 after the first game and rises once per countdown, so the ad plays on the
    /// fourth restart after the first game or the last ad (4 &gt; 3). Otherwise the countdown
    /// starts at once. When the ad plays, the countdown waits for OnAdColonyVideoFinished.
    /// </summary>
    void StartAdColonyAd()
	{
		ADCAdManager.RemoveOnVideoFinishedMethod(OnAdColonyVideoFinished);
		ADCAdManager.AddOnVideoFinishedMethod(OnAdColonyVideoFinished);

		if (string.IsNullOrEmpty(_adColonyZoneId))
		{
			_adColonyZoneId = ADCAdManager.GetZoneIdByKey(_adColonyZoneIdKey);
		}

		if (AdColony.IsVideoAvailable(_adColonyZoneId) && _sessionPlayedTimesBeforeAd > 3)
		{
			ADCAdManager.ShowVideoAdByZoneKey(_adColonyZoneIdKey);
		}
		else
		{
			StartGameCounting();
		}
    }

    /// <summary>
    /// Starts the countdown whether or not the ad was shown, and zeroes the spacing counter, which
    /// the countdown then raises to 1.
    /// </summary>
    void OnAdColonyVideoFinished(bool adShown)
	{
		_sessionPlayedTimesBeforeAd = 0;
		StartGameCounting();
	}

	public void OnAvailabilityChange(bool availability, string zone)
	{
		// Only between games, and without the finish handler, which would start a second countdown.
		if (availability && _adColonyZoneId == zone && playAgainButton.gameObject.activeSelf)
		{
			ADCAdManager.RemoveOnVideoFinishedMethod(OnAdColonyVideoFinished);
			ADCAdManager.ShowVideoAdByZoneKey(_adColonyZoneIdKey);
		}
	}

	/// <summary>
	/// Takes the pool from the same GameObject on first use and sizes it to bricksAmount.
	/// </summary>
	void SetupPool()
	{
		if (pool == null)
		{
			pool = GetComponent<BrickPoolManager>();
		}

		pool.Init(bricksAmount);
	}

	/// <summary>
	/// Wired to the play-again button. It logs the finished match, zeroes the counters, restores
	/// full lives, clears the speed display, stops the walk and returns bricks, character and
	/// container to their start state, then hands off to StartAdColonyAd for the next countdown.
	/// The score is animated toward zero here, and the countdown's ResetScore later stops that
	/// animation and sets zero outright.
	/// </summary>
	public void RestartGame()
	{
        UnityEngine.Analytics.Analytics.CustomEvent("RestartGame",  new Dictionary<string, object>{
            { "correctBricks", correctBricks },
            { "maxCorrectBricksWithoutErrorsOnThisMatch", maxCorrectBricksWithoutErrorsOnThisMatch },
		});

        correctBricks = 0;
        correctBricksWithoutErrors = 0;
        maxCorrectBricksWithoutErrorsOnThisMatch = 0;
		pitch = 1f;

		gameStarted = false;
		gameOver = false;
		specialBrickActive = false;
		_lastBrickSide = Brick.Side.NOT_SETTED;

		lives = hearts.Count;
		UpdateHearts();

		UpdateScore(-score, false);
		_scoreMultiplyer = 1;

		multiplyerLabel.text = ("x" + _scoreMultiplyer.ToString());
		speedLabel.text = "stopped";
		_speedIndex = 0;
        for (int i=0; i<_speedAverageArray.Length; i++)
        {
			_speedAverageArray[i] = 0;
        }

		_speedBarScale = 0;
		speedScaleBar.rectTransform.DOScaleY(_speedBarScale, 0.5f);

		adBenefitButton.Reset();
		adBenefitButton.gameObject.SetActive(false);

		_bricksSinceLastJetpack = 0;

		// The walk must stop before bricks are cleared, because a running walk or idle countdown
		// ends by destroying the front brick.
		StopTOnMovement();

		RemoveAllBricks();
		RemoveAllItems();

		// Kills tweens still moving the character, such as the fall or the jetpack sway, so they
		// cannot override the reset position.
		ton.transform.DOKill();
		ton.transform.localPosition = tonStartPosition;
        transform.localPosition = containerStartPosition;

		jetPack.SetActive(false);
		StartTOnIddleAnimation();

		StartAdColonyAd();
    }

	/// <summary>
	/// Each countdown counts as one played session for ad spacing.
	/// </summary>
	public void StartGameCounting()
	{
		_sessionPlayedTimesBeforeAd++;

		playAgainButton.gameObject.SetActive(false);
		StartCoroutine(DoGameCounting());
	}

	/// <summary>
	/// Waits for the end of the frame, zeroes the score and shows READY for 1 s. It then shows 3,
	/// 2, 1 for one second each, switching the label to red and changing the character's lines
	/// after the 3 and 2 ticks, so StartGame follows about four seconds later.
	/// </summary>
	IEnumerator DoGameCounting()
	{
		yield return new WaitForEndOfFrame();

		ResetScore();

		startGameCounterLabel.gameObject.SetActive(true);
		startGameCounterLabel.color = yellowColor;
		startGameCounterLabel.text = "READY";

		_tonMessages.SetMessage("here we go");
		yield return new WaitForSeconds(1);

		int seconds = 3;
		while (seconds > 0)
		{
			startGameCounterLabel.text = seconds.ToString();
			yield return new WaitForSeconds(1);

			if (seconds == 3)
			{
				startGameCounterLabel.color = redColor;
				_tonMessages.SetMessage("*Don't* let me");
			}
			else if (seconds == 2)
			{
				_tonMessages.SetMessage("FALL!");
			}

			seconds--;
		}

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Records the start time for the GameCompleted event and adds bricksAmount bricks 0.1 s apart
	/// so they slide in one after another. Only then does it enable the buttons and set
	/// gameStarted, so taps made while the column fills are ignored.
	/// </summary>
	IEnumerator StartGame()
	{
		gameStartTime = Time.time;

        UnityEngine.Analytics.Analytics.CustomEvent("StartGame");

        for (int i = 0; i < bricksAmount; i++)
		{
			GenerateBrick();
			yield return new WaitForSeconds(0.1f);
		}

		_tonMessages.SetMessage("OK: " + bricks[0].side.ToString());
		startGameCounterLabel.text = ("TAP " + bricks[0].side.ToString());
		leftButton.interactable = true;
		rightButton.interactable = true;
		gameStarted = true;
	}

	/// <summary>
	/// When the rewarded ad begins during the game-over countdown, this stops that countdown so it
	/// cannot show GAME OVER and the play-again button while the ad runs.
	/// </summary>
	void OnAdStarted()
    {
        if (adCounterCoroutine != null)
        {
            StopCoroutine(adCounterCoroutine);
            startGameCounterLabel.text = string.Empty;
            startGameCounterLabel.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Runs when the ad benefit has been earned; play resumes only after the player accepts the
    /// confirmation.
    /// </summary>
    void OnAdBenefitComplete() 
	{
        InterfaceStateMachine.Instance.ShowConfirmationState(
					"<color=#FF6655FF>Extra Life</color>",
					"You received an <color=#FF6655FF>Extra Life</color> and one more chance to play!\nEnjoy and ... \ndon't let <color=#FFCC33FF>TOn</color> fall!", null,
					OnAdBenefitCompleteAccepted);
	}

	void OnAdBenefitCompleteAccepted()
    {
		StartCoroutine(DoResumeGameAfterAdBenefit());
    }

    /// <summary>
    /// Revives the match. GenerateBonusHeart(0) restores one heart through RestoreHeart, which also
    /// clears gameOver, so the tap handlers accept input again because gameStarted was never
    /// cleared. The character returns to center and idles. DoDamage left _lastBrickSide unset, so
    /// the next correct tap starts a fresh walk.
    /// </summary>
    IEnumerator DoResumeGameAfterAdBenefit()
	{
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementIllNotGiveUp, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}

		yield return new WaitForSeconds(0.3f);

		// restore the heart and generate some reward for this feat
		GenerateBonusHeart(0);

		adBenefitButton.interactable = false;
		adBenefitButton.gameObject.SetActive(false);

		leftButton.interactable = true;
		rightButton.interactable = true;

		// put back ton on center
        ton.transform.DOKill();
        ton.transform.localPosition = tonStartPosition;
		_tonMessages.SetMessage("Close one!");

		StartTOnIddleAnimation();
	}

	/// <summary>
	/// Spawns the effect beside the container at x = ±brickWidth/2 on the side opposite the brick,
	/// which is the side that was pressed. With brickWidth 200 and a left brick, it appears at x =
	/// 100.
	/// </summary>
	private void ExplodeBrick(Brick brick)
	{
		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("Explosion", Vector3.zero, 0.7f, false, UnityEngine.Random.Range(1f, 2f));
		var explosion = GameObject.Instantiate(ExplosionPrefab);
		explosion.transform.SetParent(transform.parent);
		var position = Vector3.zero;
		position.x = (brick.IsLeft ? 1f : -1f) * brickWidth * 0.5f;
		explosion.transform.localPosition = position;
		explosion.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Ignored unless a match is running and jetpack mode is off. A press counts as correct for a
	/// left brick or for any special or jetpack brick. SPECIAL gives a heart when pressed left and
	/// BIG_BONUS_POINTS when pressed right, and SPECIAL_INVERTED does the reverse, matching
	/// HandleOnRightPressed.
	/// </summary>
	void HandleOnLeftPressed()
	{
		if (gameOver || !gameStarted || isJetpackModeActive)
		{
			return;
		}

		if (bricks[0].IsLeft || bricks[0].IsSpecial || bricks[0].IsJetpack)
		{
			if (bricks[0].IsJetpack)
			{
				StartJetpackMode();
			}
			else if (bricks[0].type == Brick.Type.SPECIAL)
			{
				GenerateBonusHeart(-1);
			}
			else if (bricks[0].type == Brick.Type.SPECIAL_INVERTED)
			{
				GenerateBonusPoint(BIG_BONUS_POINTS, bricks[0]);
			}

			DoComputeCorrectBrick();
        }
        else
		{
			// A wrong press normally costs one life and leaves the brick in place. A bomb instead
			// explodes and is removed, and lives set to 0 make the following DoDamage end the
			// game.
			if (bricks[0].IsBomb)
			{
				ExplodeBrick(bricks[0]);
				lives = 0;
				DestroyCurrentBrick();
			}

			DoDamage();
        }
	}

	/// <summary>
	/// Mirrors HandleOnLeftPressed. A press counts as correct for any brick that is not left-sided,
	/// and for special and jetpack bricks.
	/// </summary>
	void HandleOnRightPressed()
	{
		if (gameOver || !gameStarted || isJetpackModeActive)
		{
			return;
		}

		if (!bricks[0].IsLeft || bricks[0].IsSpecial || bricks[0].IsJetpack)
		{
			if (bricks[0].IsJetpack)
			{
				StartJetpackMode();
			}
			else if (bricks[0].type == Brick.Type.SPECIAL)
			{
				GenerateBonusPoint(BIG_BONUS_POINTS, bricks[0]);
			}
			else if (bricks[0].type == Brick.Type.SPECIAL_INVERTED)
			{
				GenerateBonusHeart(1);
			}

			DoComputeCorrectBrick();
        }
        else
		{
			if (bricks[0].IsBomb)
			{
                ExplodeBrick(bricks[0]);
                lives = 0;
				DestroyCurrentBrick();
			}

            DoDamage();
        }
	}

	/// <summary>
	/// Called once per correct brick, before that brick is removed. time is the interval since the
	/// previous correct brick. It updates the speed label, the multiplier and the speed bar, and
	/// may award a coin bonus.
	/// </summary>
	void CheckTimeBonus(Brick brick)
	{
		var time = Time.time - lastGenerateTime;
		lastGenerateTime = Time.time;

        // Writes the interval into the five-slot ring buffer, wrapping the index from 5 back to 0.
        _speedAverageArray[_speedIndex] = time;
        _speedIndex++;
        _speedIndex = _speedIndex >= _speedAverageArray.Length ? 0 : _speedIndex;

		var averageTime = 0f;
        for (int i=0; i<_speedAverageArray.Length; i++)
        {
			averageTime += _speedAverageArray[i];
        }
		averageTime /= _speedAverageArray.Length;

		speedLabel.text = averageTime.ToString("N2") + " sec";

        speedLabel.color = Color.cyan;

		// Any interval over 0.4 s drops the multiplier back to x1 and empties the speed bar.
		if (time > 0.4f)
		{
			_scoreMultiplyer = 1;
			multiplyerLabel.text = ("x" + _scoreMultiplyer.ToString());
			speedLabel.color = Color.red;

			_speedBarScale = 0f;
			speedScaleBar.rectTransform.DOScaleY(_speedBarScale, 0.5f);
		}
		else
		{
			// A 0.1 s tap gives factor (0.4 − 0.1)/0.4 = 0.75 and a multiplier of x7.5. The bar
			// uses the five-sample average instead, so one fast tap moves it less.
			var factor = (0.4f - time) / 0.4f;
			var factor2 = (0.4f - averageTime) / 0.4f;
			_speedBarScale = Mathf.Max(0f, factor2);
			speedScaleBar.rectTransform.DOScaleY(_speedBarScale, 0.3f);
			_scoreMultiplyer = FTools.Round(factor * 10f, 2);

			multiplyerLabel.text = ("x" + _scoreMultiplyer.ToString("N1"));
			// Coins pay only when factor ≥ 0.1, meaning an interval of at most 0.36 s. At 0.1 s
			// that is ceil(3 × 0.75) = 3 points, which GenerateBonusPoint turns into ceil(7.5 × 3)
			// = 23 score.
			if (brick.HasCoin && factor >= 0.1f)
			{
				var points = Mathf.CeilToInt(MAX_BONUS_POINTS * factor);
				GenerateBonusPoint(points, brick);
			}
        }

		// if authenticated, report achievements
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			// The checks are else-if, so only the fastest tier reached is reported for this tap.
			if (time <= 0.05f)
			{
				Social.ReportProgress(LeaderboardsAndAchievements.achievementThumbsOnFire, 100f, (bool success) =>
				{
					// handle success or failure
				});
			}
			else if (time <= 0.1f)
			{
				Social.ReportProgress(LeaderboardsAndAchievements.achievementReallyFastThumbs, 100f, (bool success) =>
				{
					// handle success or failure
				});
			}
			else if (time <= 0.2f)
			{
				Social.ReportProgress(LeaderboardsAndAchievements.achievementFastThumbs, 100f, (bool success) =>
				{
					// handle success or failure
				});
			}
		}
	}

	/// <summary>
	/// Bombs give nothing. The score gain is the shown points times the current multiplier, rounded
	/// up, while the floating label shows only the base points. A special bonus floats over the
	/// pressed side, and a coin near the brick's x with ±50 jitter; both start 200 units above the
	/// score label.
	/// </summary>
	void GenerateBonusPoint(int points, Brick brick)
	{
		if (brick.IsBomb)
		{
			return;
		}

        if (brick.IsSpecial)
		{
			GlobalGameManager.Instance.soundFx.PlayOneShotAudio("PowerUp", Vector3.zero, 0.5f, false, UnityEngine.Random.Range(1f, 2f));
		}
		else
		{
			GlobalGameManager.Instance.soundFx.PlayOneShotAudio(isJetpackModeActive ? "JetpackCoin" : "Coin", Vector3.zero, 0.5f, false, pitch, (brick.IsLeft ? 1f : -1f));
		}
		UpdateScore(Mathf.CeilToInt(_scoreMultiplyer * points));

		var bonus = GameObject.Instantiate(BonusPointPrefab);
        bonus.transform.SetParent(transform.parent);
		bonus.transform.localPosition = new Vector3(brick.IsSpecial ? (brick.type == Brick.Type.SPECIAL ? 1 : -1) * brickWidth * 0.5f : brick.transform.localPosition.x + UnityEngine.Random.Range(-50f, 50f), scoreLabel.transform.localPosition.y + 200, scoreLabel.transform.localPosition.z);
		bonus.transform.localScale = Vector3.one;
		StartCoroutine(AnimateBonusPoint(bonus, points));
		bonus.GetComponent<Text>().text = points.ToString();
	}

	/// <summary>
	/// posX is a side factor: −1 for left, 1 for right and 0 for center, scaled by half a brick
	/// width. It restores one heart, capped at the heart count.
	/// </summary>
	void GenerateBonusHeart(float posX)
	{
		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("PowerUp", Vector3.zero, 0.5f, false, UnityEngine.Random.Range(1f, 2f));
		RestoreHeart();
		var bonus = GameObject.Instantiate(BonusHeartPrefab);
        bonus.transform.SetParent(transform.parent);
        bonus.transform.localPosition = new Vector3(posX*brickWidth*0.5f, scoreLabel.transform.localPosition.y + 200, scoreLabel.transform.localPosition.z);
        bonus.transform.localScale = Vector3.one;
        StartCoroutine(AnimateBonusHeart(bonus));
	}

	/// <summary>
	/// Bonuses above MAX_BONUS_POINTS, such as the 10-point special bonus, are doubled in size and
	/// drift 150 units down over 4 s instead of 1 s. The object is then destroyed.
	/// </summary>
	IEnumerator AnimateBonusPoint(GameObject bonusPointGO, int points)
	{
		var duration = points > MAX_BONUS_POINTS ? 4 : 1;
		if (points > MAX_BONUS_POINTS)
		{
			bonusPointGO.transform.localScale = new Vector3(2, 2, 2);
		}
		yield return bonusPointGO.transform.DOLocalMoveY(bonusPointGO.transform.localPosition.y - 150, duration).WaitForCompletion();

		Destroy(bonusPointGO);
		yield return null;
	}

	/// <summary>
	/// Hearts always use the large, four-second drift.
	/// </summary>
	IEnumerator AnimateBonusHeart(GameObject bonusHeartGO)
	{
		var duration = 4;
		bonusHeartGO.transform.localScale = new Vector3(2, 2, 2);
		yield return bonusHeartGO.transform.DOLocalMoveY(bonusHeartGO.transform.localPosition.y - 150, duration).WaitForCompletion();

		Destroy(bonusHeartGO);
		yield return null;
	}

	/// <summary>
	/// Zeroes the score at once and stops any running label animation so it cannot later overwrite
	/// the zero. The label is always padded to seven digits.
	/// </summary>
	void ResetScore()
	{
		if (_updateScoreLabelCoroutine != null)
		{
			StopCoroutine(_updateScoreLabelCoroutine);
		}
		newScore = score = 0;
		scoreLabel.text = score.ToString().PadLeft(7, '0');
	}

	/// <summary>
	/// Changes are relative. If an animation is running, it is stopped and score jumps to its
	/// pending target first, so rapid gains add up: at 14 on the way to 20, adding 5 gives a target
	/// of 25 counted from 20. Changes of zero or less count down.
	/// </summary>
	void UpdateScore(int scoreToUpdate, bool immediate = false)
	{
		if (_updateScoreLabelCoroutine != null)
		{
			StopCoroutine(_updateScoreLabelCoroutine);
			score = newScore;
		}

		var increase = (scoreToUpdate > 0);

		newScore = score + scoreToUpdate;

		if (immediate)
		{
			score = newScore;
			scoreLabel.text = score.ToString().PadLeft(7, '0');
		}
		else
		{
			_updateScoreLabelCoroutine = StartCoroutine(UpdateScoreLabel(increase));
		}
	}

	/// <summary>
	/// Each step is a tenth of the gap, at least 1, so most changes take about ten ticks of 0.05 s.
	/// Rising from 0 to 23 uses step 2 and clamps to 23 on the last tick. Falling uses a tenth of
	/// the current score and floors at zero, so 57 goes 52, 47 … 2, 0.
	/// </summary>
	IEnumerator UpdateScoreLabel(bool increase)
	{
        var step = Mathf.Max(1, increase ? (newScore - score) / 10 : score / 10);

		while (score != newScore)
		{
			score += increase ? step : -step;
            if (!increase && score < 0)
			{
				score = 0;
            }
			else if (increase && score > newScore)
			{
				score = newScore;
			}
			scoreLabel.text = score.ToString().PadLeft(7, '0');
			yield return new WaitForSeconds(0.05f);
		}

        score = newScore;
        scoreLabel.text = score.ToString().PadLeft(7, '0');
	}

	/// <summary>
	/// Adds one life, capped at the heart count, and clears gameOver, which is what lets an ad
	/// revival resume play.
	/// </summary>
	void RestoreHeart()
	{
		lives++;
		lives = lives > hearts.Count ? hearts.Count : lives;
		gameOver = false;
		
		UpdateHearts();
	}

	/// <summary>
	/// Every error path ends here. It empties the speed bar, resets the streak (and so the pitch to
	/// 1), removes floating bonus items, shakes the view and takes one life. Callers that set lives
	/// to 0 first, such as bombs and falls, end at −1, which is clamped back to 0.
	/// </summary>
	void DoDamage()
	{
		_speedBarScale = 0f;
		speedScaleBar.rectTransform.DOScaleY(_speedBarScale, 0.5f);

        correctBricksWithoutErrors = 0;
		UpdatePitch();

		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("Wrong", Vector3.zero, 0.3f, false, UnityEngine.Random.Range(1f, 2f));
		RemoveAllItems();
		ShakeCameraEffect();
		lives--;
		UpdateHearts();

		if (lives <= 0)
		{
			lives = 0;
			gameOver = true;
			leftButton.interactable = false;
			rightButton.interactable = false;
			// Also ends an idle countdown, which would otherwise end the game a second time.
			StopTOnMovement();
			StartCoroutine(DoGameOver());
		}
	}

	/// <summary>
	/// Turns on the first `lives` toggles: with 3 hearts and 2 lives, they show on, on, off.
	/// </summary>
	void UpdateHearts()
	{
		for (int i = 0; i < hearts.Count; i++)
		{
			hearts[i].isOn = i < lives;
		}
	}

	/// <summary>
	/// Resets brickIndex so new bricks start at height 0 again, matching the container reset in
	/// RestartGame.
	/// </summary>
	void RemoveAllBricks()
	{
        brickIndex = 0;
        pool.DisableAll();
        bricks.Clear();
	}

	void RemoveAllItems()
	{
 		FTools.DestroyItemsIn(GameObject.FindGameObjectsWithTag("BonusItem"));
	}

	/// <summary>
	/// pitch = 1 + streak/100, clamped to 1–2: a streak of 50 gives 1.5, and 100 or more gives 2.
	/// In jetpack mode the loop sets pitch itself, so it is left alone here.
	/// </summary>
	void UpdatePitch()
	{
        if (isJetpackModeActive)
		{
			return;
        }

		pitch = (1 + (correctBricksWithoutErrors / 100f));
		pitch = Mathf.Clamp(pitch, 1, 2);
    }

	/// <summary>
	/// Shared by both tap handlers and the jetpack loop; every correct brick adds 1 to the score
	/// before any bonus. The order matters: CheckTimeBonus reads bricks[0] before
	/// DestroyCurrentBrick removes it, and StartTOnMovement runs afterward so the walk follows the
	/// new front brick.
	/// </summary>
	void DoComputeCorrectBrick()
	{
		correctBricks++;
		correctBricksWithoutErrors++;

		if (correctBricksWithoutErrors > maxCorrectBricksWithoutErrorsOnThisMatch)
		{
			maxCorrectBricksWithoutErrorsOnThisMatch = correctBricksWithoutErrors;
		}

		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("Brick", Vector3.zero, 0.5f, false, UnityEngine.Random.Range(1f, 2f));
		
		UpdatePitch();

		UpdateScore(1);

		CheckTimeBonus(bricks[0]);
        DestroyCurrentBrick();

        StartTOnMovement();
	}

	/// <summary>
	/// Returns the front brick to the pool, adds a replacement on top and lowers the container by
	/// one step, so the new front brick takes the old one's place. With brickHeight 80 and a margin
	/// of 1, each call lowers the container by 81.
	/// </summary>
	void DestroyCurrentBrick()
	{
		// unpool current brick
		if (bricks[0].IsSpecial)
		{
			specialBrickActive = false;
		}
		pool.DisableBrick(bricks[0]);
		bricks.RemoveAt(0);

		// generate next brick
		GenerateBrick();

        // reposition brick container
        transform.localPosition = new Vector3(0, transform.localPosition.y - brickHeight - brickMargin, 0);
	}

	/// <summary>
	/// Picks the next brick with two rolls: chance chooses the type and side chooses left or right
	/// below 0.5. The brick is placed on top of the column and slides in from the side.
	/// </summary>
	void GenerateBrick()
	{
		Random.seed = (int)System.DateTime.Now.Ticks;
		float chance = FTools.RandomInt(0, 100) / 100f;
		float side = FTools.RandomInt(0, 100) / 100f;
		Brick brick = null;

		// While lives are two or fewer and no special is queued, only special bricks (chance below
		// 0.2, either kind equally likely) or normal bricks come out.
		if (lives <= 2 && !specialBrickActive)
        {
			if (chance < 0.2f)
			{
				brick = pool.GetBrick(UnityEngine.Random.value > 0.5f ? Brick.Type.SPECIAL : Brick.Type.SPECIAL_INVERTED, Brick.Side.BOTH);
				specialBrickActive = true;
			}
            else
            {
				brick = pool.GetBrick(Brick.Type.NORMAL, side < 0.5 ? Brick.Side.LEFT : Brick.Side.RIGHT);
			}
        }
        else if (correctBricksWithoutErrors > 50 && chance < 0.01f && !isJetpackModeActive && _bricksSinceLastJetpack > 150)
        {
            // Jetpack bricks need a streak over 50, chance below 0.01, jetpack mode off and more
            // than 150 bricks since the last one; the counter restarts here.
            brick = pool.GetBrick(Brick.Type.JETPACK, side < 0.5 ? Brick.Side.LEFT : Brick.Side.RIGHT);
			_bricksSinceLastJetpack = 0;
        }
        else if (correctBricksWithoutErrors > 100 && chance < 0.1f)
        {
            // Bombs appear only on streaks over 100, when chance is below 0.1.
            brick = pool.GetBrick(Brick.Type.BOMB, side < 0.5 ? Brick.Side.LEFT : Brick.Side.RIGHT);
        }
        else
        {
			brick = pool.GetBrick(Brick.Type.NORMAL, side < 0.5 ? Brick.Side.LEFT : Brick.Side.RIGHT);
		}

		if (!isJetpackModeActive)
		{
			_bricksSinceLastJetpack++;
		}

        // Normal bricks go to sibling index 0 and special ones to a later index, so in the UI
        // hierarchy the special ones draw over the normal ones.
        if (brick.IsSpecial || brick.IsBomb ||  brick.IsJetpack)
        {
			brick.transform.SetSiblingIndex(BIG_BONUS_POINTS);
        }
		else
		{
			brick.transform.SetSiblingIndex(0);
		}

		// Height is brickIndex steps up, so the eighth brick (index 7) with height 80 and margin 1
		// sits at y = 567. Special, bomb and jetpack bricks are centered; others sit half a width
		// to their side.
		brick.transform.localPosition = new Vector3((brick.IsSpecial || brick.IsBomb || brick.IsJetpack) ? 0 : (brick.IsLeft ? -brickWidth : brickWidth) * 0.5f, brickIndex * (brickHeight + brickMargin), 0);
		brick.transform.localScale = Vector3.one;
		brick.name = "brick" + brick.type.ToString() + brickIndex.ToString();

		// From() tweens from this x to the position just set: left bricks slide in from −2 widths
		// and all others from +3 widths.
		brick.transform.DOLocalMoveX(brick.IsLeft ? -brickWidth * 2 : brickWidth *3 , 0.6f).From().SetEase(Ease.OutExpo);

		if (brick.type == Brick.Type.NORMAL)
		{
            // Only normal bricks carry coins, on about half of them.
            brick.HasCoin = (Random.value > 0.5f);

			if (gameStarted) // change start message if applicable
            {
				// During the first three correct bricks the hint names the front brick's side;
				// after that it is hidden.
				if (correctBricks < 3)
				{
					startGameCounterLabel.text = ("TAP " + bricks[0].side.ToString());
				}
				else
				{
					startGameCounterLabel.gameObject.SetActive(false);
				}
            }
		}

		bricks.Add(brick);
		// brickIndex advances after use, so the next brick sits one step higher.
		brickIndex++;

		// set deadline color
		deadline.color = bricks[0].IsSpecial || bricks[0].IsBomb || bricks[0].IsJetpack ? Color.gray : (bricks[0].IsLeft ? brickLeftColor : brickRightColor);
	}

	/// <summary>
	/// The arrow and A/D keys mirror the two buttons under the same guards the handlers check.
	/// </summary>
	void Update()
	{
		if (!gameOver && gameStarted && !isJetpackModeActive)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				HandleOnLeftPressed();
			}

			if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				HandleOnRightPressed();
			}
		}
    }

	public void ShakeCameraEffect()
	{
		StopCoroutine(DoShakeCameraEffect());
		StartCoroutine(DoShakeCameraEffect());
	}

    /// <summary>
    /// Flicks the gameplay scale between 1 and 0.98 three times at 0.03 s intervals, about 0.18 s
    /// in all, and ends at 1.
    /// </summary>
    IEnumerator DoShakeCameraEffect()
	{
		gameplayRectTransform.localScale = Vector3.one;

		var shakes = 3;
		while (shakes > 0)
		{
			yield return new WaitForSeconds(0.03f);

			gameplayRectTransform.localScale = Vector3.one;

			yield return new WaitForSeconds(0.03f);

			gameplayRectTransform.localScale = new Vector3(0.98f, 0.98f, 0.98f);

			shakes--;
		}

        gameplayRectTransform.localScale = Vector3.one;

        yield return null;
	}
		
	/// <summary>
	/// direction is −1 for a left front brick, 1 for right and 0 for a special. A new walk starts
	/// only when the side changes or was unset. Bricks on the same side in a row leave the current
	/// walk running, so a long run on one side still ends in a fall unless the side changes.
	/// </summary>
	void StartTOnMovement()
	{
        var side = bricks[0].side;
        var direction = side == Brick.Side.BOTH ? 0 : (side == Brick.Side.LEFT ? -1 : 1);

		if (_lastBrickSide == Brick.Side.NOT_SETTED || side != _lastBrickSide)
		{
			StopTOnMovement();
			_tonMovement = StartCoroutine(MoveTOn(direction));
		}

		_lastBrickSide = side;

		onFireParticleSystem.Play();
	}

	/// <summary>
	/// Clearing _lastBrickSide makes the next StartTOnMovement start a fresh walk.
	/// </summary>
	void StopTOnMovement()
	{
		if (_tonMovement != null)
		{
			StopCoroutine(_tonMovement);
		}

		_tonMovement = null;
		_lastBrickSide = Brick.Side.NOT_SETTED;

		onFireParticleSystem.Stop();
	}

	/// <summary>
	/// The character must carry ImageAnimator components with each of the IDs looked up here,
	/// because Find returns null for a missing one. The same holds for the other animation switches
	/// and DoGameOver.
	/// </summary>
	void StartTOnIddleAnimation()
	{
		_tonMessages.StopMessages();
		var animators = new List<ImageAnimator>();

		ton.GetComponents<ImageAnimator>(animators);

		animators.Find(animator => animator.ID == "JetpackMode").StopAnimation();

		animators.Find(animator => animator.ID == "Walking").StopAnimation();
		animators.Find(animator => animator.ID == "Falling").StopAnimation();
		animators.Find(animator => animator.ID == "Iddle").StartAnimation();
	}

	void StartTOnJetpackAnimation()
	{
		jetPack.SetActive(true);
		_tonMessages.StopMessages();

		var animators = new List<ImageAnimator>();

		ton.GetComponents<ImageAnimator>(animators);
		animators.Find(animator => animator.ID == "JetpackMode").StartAnimation();

		animators.Find(animator => animator.ID == "Walking").StopAnimation();
		animators.Find(animator => animator.ID == "Falling").StopAnimation();
		animators.Find(animator => animator.ID == "Iddle").StopAnimation();
	}

	void StartTOnWalkingAnimation()
	{
		_tonMessages.StartMessages();
		var animators = new List<ImageAnimator>();

		ton.GetComponents<ImageAnimator>(animators);

		animators.Find(animator => animator.ID == "Walking").StartAnimation();
		animators.Find(animator => animator.ID == "Falling").StopAnimation();
		animators.Find(animator => animator.ID == "Iddle").StopAnimation();
		animators.Find(animator => animator.ID == "JetpackMode").StopAnimation();
	}

	/// <summary>
	/// Plays the falling animation and drops the character to y = −500 over 1.5 s after a 0.3 s
	/// delay. If no ad benefit is ready, it shows GAME OVER, then after 0.5 s shows play again and
	/// reports the match. Otherwise it runs the ad countdown.
	/// </summary>
	IEnumerator DoGameOver()
	{
		startGameCounterLabel.gameObject.SetActive(true);
		startGameCounterLabel.text = string.Empty;

		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("Fall", Vector3.zero, 0.5f, false, UnityEngine.Random.Range(1f, 2f));
		_tonMessages.StopMessages();
		_tonMessages.SetMessage("OH BOY");
		var animators = new List<ImageAnimator>();

		ton.GetComponents<ImageAnimator>(animators);

		animators.Find(animator => animator.ID == "Walking").StopAnimation();
		animators.Find(animator => animator.ID == "Falling").StartAnimation();
		animators.Find(animator => animator.ID == "Iddle").StopAnimation();
		animators.Find(animator => animator.ID == "JetpackMode").StopAnimation();

		yield return ton.transform.DOLocalMoveY(-500, 1.5f).SetDelay(0.3f).SetEase(Ease.InQuint).WaitForCompletion();

		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("Smash", Vector3.zero, 1f, false, UnityEngine.Random.Range(1f, 2f));

		if (!adBenefitButton.IsReady())
		{
			startGameCounterLabel.text = "GAME OVER";

			yield return new WaitForSeconds(0.5f);

			playAgainButton.gameObject.SetActive(true);

            ReportAchievementsAndScoreProgressAfterDeath();
		}
		else // give an ad benefit to continue playing
		{
			// Yielding on the started coroutine waits for it to finish. Keeping its handle lets
			// OnAdStarted and OnDestroy stop it early.
			yield return adCounterCoroutine = StartCoroutine(DoAdCounterStart());
		}
	}

	/// <summary>
	/// Shows the benefit button while counting 3, 2, 1, one second each. If no ad starts, it hides
	/// the button, shows GAME OVER and after 0.5 s offers play again and reports the match.
	/// </summary>
	IEnumerator DoAdCounterStart()
	{
		adBenefitButton.gameObject.SetActive(true);
		adBenefitButton.interactable = true;
		startGameCounterLabel.color = redColor;

		int count = 3;

		while (count > 0)
		{
           	startGameCounterLabel.text = count.ToString();
            
			count--;

			yield return new WaitForSeconds(1f);
		}

		startGameCounterLabel.text = "GAME OVER";
        adBenefitButton.gameObject.SetActive(false);
        adBenefitButton.interactable = false;

		yield return new WaitForSeconds(0.5f);

		playAgainButton.gameObject.SetActive(true);

		ReportAchievementsAndScoreProgressAfterDeath();
	}

	/// <summary>
	/// Hides the jetpack and stops all four animations, leaving the character without a running
	/// animation until another one is started.
	/// </summary>
	void StopTOnAnimations()
	{
		jetPack.SetActive(false);
		_tonMessages.StopMessages();

		var animators = new List<ImageAnimator>();

		ton.GetComponents<ImageAnimator>(animators);

		animators.Find(animator => animator.ID == "Walking").StopAnimation();
		animators.Find(animator => animator.ID == "Falling").StopAnimation();
		animators.Find(animator => animator.ID == "Iddle").StopAnimation();
		animators.Find(animator => animator.ID == "JetpackMode").StopAnimation();
	}

	/// <summary>
	/// Has three modes. In jetpack mode it makes one 0.5 s sway to cos(Time.time) × brickWidth and
	/// ends. With direction 0 it runs a five-second idle countdown, then a fall. Otherwise it
	/// starts at brickWidth × direction and steps toward the other side every 1/30 s, falling once
	/// it passes 30 units beyond center.
	/// </summary>
	IEnumerator MoveTOn(float direction)
	{
		if (isJetpackModeActive)
		{
			ton.transform.DOLocalMoveX(Mathf.Cos(Time.time) * brickWidth, 0.5f).SetEase(Ease.OutExpo);
			yield break;
		}

		if (wasInJetpackMode)
		{
			direction = 0;
			wasInJetpackMode = false;
            ton.transform.DOLocalMoveX(tonStartPosition.x, 0.5f).SetEase(Ease.OutExpo);
		}

		float tonSpeed = Mathf.Clamp01(correctBricks / 100f); // max speed is obtained after 100 correct bricks
        // (1000/30)/1000 = 1/30 ≈ 0.0333 s per step.
        var interval = (1000 / tonMoveFPS) / 1000;
		// With brickWidth 300 and 50 correct bricks (tonSpeed 0.5), a step is 1 + 300 × 0.0333 ×
		// 0.5 = 6 units, about 180 per second, so covering 330 units to the fall point takes about
		// 1.8 s. At zero correct bricks a step is 1 unit.
		var pixelsPerFrame = 1 + brickWidth * interval * tonSpeed;
		var tonPosition = tonStartPosition;

		// Particles scale with speed: 50 correct bricks allow ceil(0.5 × 30) = 15.
		onFireParticleSystem.maxParticles = Mathf.CeilToInt(tonSpeed * 30);

        tonPosition.x = brickWidth * direction;

		if (direction == 0)
		{
			_tonMessages.transform.localScale = new Vector3(ton.transform.localScale.x, 1, 1);
			StartTOnIddleAnimation();

			// Shows 5 and 4 as plain numbers, then the three texts for 3, 2 and 1, one second
			// each.
			int seconds = 5;

			while (seconds > 0)
			{
				if (seconds == 3)
				{
                    _tonMessages.SetMessage("3 - Let's go");
				}
				else if (seconds == 2)
				{
					_tonMessages.SetMessage("2 - HUH?");
				}
				else if (seconds == 1)
				{
                    _tonMessages.SetMessage("1 - ...");
				}
                else
				{
					_tonMessages.SetMessage(seconds.ToString());
				}

				yield return new WaitForSeconds(1f);
				seconds--;
			}

			// Running out the idle countdown ends the match: lives set to 0 make DoDamage call
			// game over, and the front brick is removed.
			lives = 0;
			_lastBrickSide = Brick.Side.NOT_SETTED;
			DoDamage();
			DestroyCurrentBrick();
			yield break;
		}

		// Flips the sprite horizontally to face the way it walks, and flips the message bubble to
		// match.
		ton.transform.localScale = new Vector3(-1 * direction, 1, 1);
        _tonMessages.transform.localScale = new Vector3(ton.transform.localScale.x, 1, 1);
		StartTOnWalkingAnimation();

		while (lives > 0)
		{
			tonPosition.x -= direction * pixelsPerFrame;
			ton.transform.localPosition = tonPosition;

			yield return new WaitForSeconds(interval);

			// A walk from the right (direction 1) moves left and falls at x ≤ −30, and a walk from
			// the left falls at x ≥ 30.
			if ((direction == 1 && tonPosition.x <= -30) || (direction == -1 && tonPosition.x >= 30))
			{
				lives = 0;
				_lastBrickSide = Brick.Side.NOT_SETTED;
				DoDamage();
				DestroyCurrentBrick();
				yield break;
			}
		}
	}

    private void FBReportScoreCallback(Facebook.Unity.IGraphResult result)
    {
        Debug.Log(result.RawResult);
    }

    /// <summary>
    /// Posts the current score to the /me/scores endpoint of the Graph API and logs the raw
    /// response.
    /// </summary>
    private void FBPostScore()
    {
        Facebook.Unity.FB.API("/me/scores",
              Facebook.Unity.HttpMethod.POST,
              FBReportScoreCallback,
              new Dictionary<string, string>()
        {
            { "score", score.ToString() }
        });
    }

    /// <summary>
    /// Closes the overlay opened by OnConfirmPermissionLogin, then posts the score if publish
    /// permission was granted or logs out if it was not.
    /// </summary>
    private void OnPermissionLoginCallback(Facebook.Unity.ILoginResult result)
    {
        if (InterfaceStateMachine.Instance)
        {
            InterfaceStateMachine.Instance.CloseState(StructureNames.FACEBOOK_OVERLAY_STATE);
        }
        if (Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
        {
            // granted; post, share, whatever
            FBPostScore();
        }
        else
        {
            // denied, do whatever's appropriate
            Facebook.Unity.FB.LogOut();
        }
    }

    /// <summary>
    /// Shows the overlay while the publish-permission login is pending; the callback closes it.
    /// </summary>
    private void OnConfirmPermissionLogin()
    {
        InterfaceStateMachine.Instance.ShowFacebookOverlayState();
        // Request the new permissions
        Facebook.Unity.FB.LogInWithPublishPermissions(
          new List<string>() { "publish_actions" },
          OnPermissionLoginCallback
        );
    }

    private void OnDenyPermissionLogin() { }

    /// <summary>
    /// Called once per finished match from the game-over path. A logged-in player with publish
    /// permission has the score posted, and one without it is asked first. Analytics are always
    /// sent; leaderboards and achievements only when signed in to Play Games.
    /// </summary>
    void ReportAchievementsAndScoreProgressAfterDeath()
    {
		if (Facebook.Unity.FB.IsLoggedIn)
        {
			if (Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				FBPostScore();
			}
			else if (InterfaceStateMachine.Instance)
			{
				InterfaceStateMachine.Instance.ShowConfirmationState(
					"Facebook",
					"Do you want to include this score to your facebook account?", OnConfirmPermissionLogin, OnDenyPermissionLogin);
			}
		}

        UnityEngine.Analytics.Analytics.CustomEvent("GameCompleted",  new Dictionary<string, object>{
            { "totalTime", (Time.time - gameStartTime).ToString() },
            { "correctBricks", correctBricks.ToString() },
            { "maxCorrectBricksWithoutErrorsOnThisMatch", maxCorrectBricksWithoutErrorsOnThisMatch.ToString() },
		});

        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            return;
        }

        ReportCorrectBricksAmountAchievements();

        Social.ReportScore(maxCorrectBricksWithoutErrorsOnThisMatch, LeaderboardsAndAchievements.leaderboardBricksWithoutErrors, (bool success) => {
            // handle success or failure
        });

	    Social.ReportScore(score, LeaderboardsAndAchievements.leaderboardPoints, (bool success) => {
            // handle success or failure
        });

	    // brickIndex is the number of bricks generated this match, reported as the all-bricks
	    // score.
	    Social.ReportScore(brickIndex, LeaderboardsAndAchievements.leaderboardAllBricks, (bool success) => {
            // handle success or failure
        });

        // achievement im just starting: died before 10 bricks
        if (correctBricks < 10)
        {
            Social.ReportProgress(LeaderboardsAndAchievements.achievementImJustStarting, 100f, (bool success) =>
            {
            // handle success or failure
            });
        }
    }

    /// <summary>
    /// Each threshold is checked on its own, so reaching one also reports every lower one: a best
    /// streak of 250 reports the 200 and 100 achievements, and 70 correct bricks report the 65 and
    /// 50 ones.
    /// </summary>
    void ReportCorrectBricksAmountAchievements()
    {
        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            return;
        }
        if (maxCorrectBricksWithoutErrorsOnThisMatch >= 300)
        {
			Social.ReportProgress(LeaderboardsAndAchievements.achievement_ok_ill_stop_counting, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
        if (maxCorrectBricksWithoutErrorsOnThisMatch >= 200)
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementTonShouldBeOnThatMovieDoingImpossibleThings, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
		if (maxCorrectBricksWithoutErrorsOnThisMatch >= 100)
        {
			Social.ReportProgress(LeaderboardsAndAchievements.achievementTonMakesNoMistakes, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
  		if (correctBricks >= 300)
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementImOnFire, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
 		if (correctBricks >= 80)
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementImInvencible, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
 		if (correctBricks >= 65)
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementImAwesome, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
 		if (correctBricks >= 50)
		{
			Social.ReportProgress(LeaderboardsAndAchievements.achievementImGood, 100f, (bool success) =>
			{
				// handle success or failure
			});
		}
    }

	/// <summary>
	/// Does nothing if jetpack mode is already active; otherwise it replaces any stored run with a
	/// new one.
	/// </summary>
	public void StartJetpackMode()
	{
		if (isJetpackModeActive)
		{
			return;
		}

		if (_jetpackMode != null)
		{
			StopCoroutine(_jetpackMode);
        }
        
        _jetpackMode = StartCoroutine(DoJetpackMode());
    }

    /// <summary>
    /// Taps bricks automatically while tap handlers and Update ignore input. The delay falls 0.002
    /// s per brick from 0.15 s to 0.07 s (about 40 bricks), then rises 0.001 s per brick back to
    /// 0.15 s (about 80), so roughly 120 bricks are scored. The pitch is 1 + (0.15 − delay)/0.15,
    /// rising from 1 to about 1.53 at the fastest.
    /// </summary>
    IEnumerator DoJetpackMode()
    {
		GlobalGameManager.Instance.soundFx.PlayOneShotAudio("JetpackMode", Vector3.zero, 0.5f, false);

        isJetpackModeActive = true;
		StartTOnJetpackAnimation();
		var maxDelay = 0.15f;
        var minDelay = 0.07f;
		var delay = maxDelay;
		var goingUp = true;
		bool completed = false;

        _tonMessages.SetMessage("JETPACK MODE");

        while (!completed)
		{
			// Each automatic brick takes the normal path, so streak, score, multiplier and coins
			// all grow; the interval CheckTimeBonus sees is the delay, well under 0.4 s.
			DoComputeCorrectBrick();

			pitch = 1 + ((maxDelay - delay) / maxDelay);
            pitch = Mathf.Clamp(pitch, 1, 3);

            yield return new WaitForSeconds(delay);

			if (goingUp)
			{
				delay = delay - 0.002f;
				delay = Mathf.Clamp(delay, minDelay, maxDelay);

				goingUp = delay > minDelay;
            }
			else
			{
                delay = (delay + 0.001f);
                delay = Mathf.Clamp(delay, minDelay, maxDelay);

                completed = delay >= maxDelay;
            }
        }

		isJetpackModeActive = false;
		// wasInJetpackMode makes the restarted walk a recentering idle countdown, which the next
		// correct tap replaces.
		wasInJetpackMode = true;
		StopTOnAnimations();
		StopTOnMovement();
        StartTOnMovement();
		// The walk started is the idle countdown, not one toward this side, so the next correct tap
		// must start a new one.
		_lastBrickSide = Brick.Side.NOT_SETTED;
    }

    /// <summary>
    /// Unhooks every button, ad and event handler wired in Start and stops a pending ad countdown.
    /// </summary>
    void OnDestroy()
	{
        if (adCounterCoroutine != null)
		{
			StopCoroutine(adCounterCoroutine);
		}

		bricks.Clear();

		OnLeftPressed -= HandleOnLeftPressed;
		OnRightPressed -= HandleOnRightPressed;

		leftButton.onClick.RemoveAllListeners();
		rightButton.onClick.RemoveAllListeners();

        playAgainButton.onClick.RemoveAllListeners();


        adBenefitButton.OnAdBenefitCompleted -= OnAdBenefitComplete;
        adBenefitButton.OnAdStarted -= OnAdStarted;
        AdColony.OnAdAvailabilityChange -= OnAvailabilityChange;
        ADCAdManager.RemoveOnVideoFinishedMethod(OnAdColonyVideoFinished);
	}
}
