/// <summary>
/// Holds one slq value that callers read with GetContext and replace with SetContext.
/// </summary>
internal sealed class ContextHolder11
{
    private slq context;

    public slq GetContext()
    {
        return context;
    }
    public void SetContext(slq A_0)
    {
        context = A_0;
    }
}
