/// <summary>
/// Re-abstracts OnValidate and OnEvent from Literals, so every concrete subclass must supply both.
/// </summary>
internal abstract class EventHandlerBase : Literals
{
    public abstract override int OnValidate(string value);
    public abstract override void OnEvent(CodeWriter writer);
}
