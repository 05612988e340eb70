/// <summary>
/// Holds a StateChangedHandler callback taking a SpanInfo, plus a Mode starting at ChangeMode.Auto.
/// </summary>
internal sealed class ProgressNotifier : TextStyleBase
{
    public StateChangedHandler Callback;

    public delegate void StateChangedHandler(SpanInfo e);

    public ChangeMode Mode =
        ChangeMode.Auto;

    public ProgressNotifier(Owner td) : base(td)
    {
    }
}
