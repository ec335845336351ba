/// <summary>
/// Gathers fixed string names and one enum in a single place, so callers refer to constants instead
/// of repeating literals. The folder constants end in a slash, so a file name can be joined to them
/// directly. CLONE holds the suffix Unity appends to the names of instantiated objects. The scene,
/// state and object names are plain strings, and SPLASH_SCENE's value ends in "Screen" rather than
/// "Scene". Because they are const, their values are compiled into each caller.
/// </summary>
public class StructureNames
{
	public enum GAME_MODES { SINGLE_PLAYER, MULTI_PLAYER, NOT_SETTED }

    public const string KEY_REWARD_COOLDOWN_TIME = "RewardCooldownTime";

    public const string CLONE = "(Clone)";

    public const string PREFABS_FOLDER = "Prefabs/";
    public const string STATES_FOLDER = "States/";
    public const string TEXTURES_FOLDER = "Textures/";
    public const string TEXTS_FOLDER = "Texts/";

    public const string CONFIG_STATE = "ConfigState";
    public const string PAUSE_STATE = "PauseState";
    public const string CONFIRMATION_STATE = "ConfirmationState";
    public const string FACEBOOK_OVERLAY_STATE = "FacebookOverlayState";
    public const string GOOGLE_PLAY_OVERLAY_STATE = "GooglePlayOverlayState";

    public const string STRUCTURE_SCENE = "StructureScene";
    public const string LOADER_SCENE = "LoaderScene";
    public const string GAME_SCENE = "GameScene";
    public const string HOME_SCENE = "HomeScene";
    public const string HELP_SCENE = "HelpScene";
    public const string SCORE_SCENE = "ScoreScene";
    public const string VICTORY_SCENE = "VictoryScene";

    public const string SPLASH_SCENE = "SplashScreen";

    public const string SCENE_MANAGER = "SceneManager";
    public const string INTERFACE_STATE_MACHINE = "InterfaceStateMachine";
    public const string PAUSE_BUTTON = "PauseButton";
}
