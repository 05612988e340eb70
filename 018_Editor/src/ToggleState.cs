/// <summary>
/// A style node with two flags, enabled and explicit, both starting false.
/// </summary>
internal sealed class ToggleState : BaseStyleNode
{
    bool isEnabled = false;
    bool isExplicit = false;

}
