internal sealed class EmptyHelper
{
    public EmptyHelper()
    {
    }
}
