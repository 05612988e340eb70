/// <summary>
/// Abstract base that requires subclasses to implement the parameterless Initialize and Show
/// methods.
/// </summary>
internal abstract class ControlBase {
    public abstract void Initialize();
    public abstract void Show();
}
