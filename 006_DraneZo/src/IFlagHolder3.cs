/// <summary>
/// Holds an enabled flag that can be read and set, along with its owning GraphicsContext and a
/// StateValue.
/// </summary>
internal interface IFlagHolder3
{
    GraphicsContext GetOwner();

    StateValue GetState();

    bool IsEnabled();

    void SetEnabled(bool value);
}
