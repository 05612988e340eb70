/// <summary>
/// Declares dispatching with a form element and a target.
/// </summary>
internal interface IDispatchable {
    void Dispatch(DomElement form, Target radioElement);
}
