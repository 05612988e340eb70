using DraneZo;

using DraneZo.Text;





using DraneZo.Annotations;

using DraneZo.Facades;

using DraneZo.LogicalStructure;

/// <summary>
/// Events are identified by number, not name. The meaning of the integer result is left to
/// implementers.
/// </summary>
internal interface IEventDispatcher {
    int Dispatch(int eventId, EventOptions options);
}
