/// <summary>
/// Holds string constants for sorting layers, a UI root, a states container, a transition canvas
/// and a one-shot audio tag. SCENE_MANAGER repeats the value of the same-named constant in
/// StructureNames.
/// </summary>
public class StructureTags
{
	public const string BACKGROUND_SORTING_LAYER = "Background";
	public const string MIDDLEGROUND_SORTING_LAYER = "Middleground";
	public const string FOREGROUND_SORTING_LAYER = "Foreground";
	public const string EFFECTS_SORTING_LAYER = "Effects";

	public const string UI_ROOT = "UIRoot";

	public const string STATES_CONTAINER = "StatesContainer";
	public const string TRANSITION_CANVAS = "TransitionCanvas";

	public const string CUSTOM_ONE_SHOT_AUDIO_TAG = "CustomOneShotAudio";

    public const string SCENE_MANAGER = "SceneManager";
}
