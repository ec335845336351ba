/// <summary>
/// An empty subclass of BaseState that declares no members of its own.
/// </summary>
public class PauseState: BaseState
{
}
