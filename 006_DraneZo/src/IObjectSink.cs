using DraneZo.Annotations;

/// <summary>
/// Handles any object. Implementations decide which types they act on.
/// </summary>
internal interface IObjectSink
{
    void Handle(object p0);
}
