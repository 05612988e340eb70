/// <summary>
/// Applies an enabled or disabled state and reports whether it is currently enabled.
/// </summary>
internal interface IToggle
{
    qhp Apply(bool enabled);
    bool IsEnabled();
}
