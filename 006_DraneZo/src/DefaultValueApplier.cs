/// <summary>
/// Замыкает переданный контур.
/// </summary>
internal sealed class DefaultValueApplier : IRenderBinder
{
    public void Bind(IPaintState state, ClosedPath path)
    {
        // Always closes the path; the paint state is not used.
        path.SetClosed(true);
    }
}
