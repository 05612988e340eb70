/// <summary>
/// Keeps one ResourceFactory3, built in the static constructor, for every caller.
/// </summary>
internal sealed class SharedHolder
{
    private static ResourceFactory3 shared;

    static SharedHolder()
    {
        shared = new ResourceFactory3();
    }

    public static ILayoutBuilder3 GetShared()
    {
        return shared;
    }
}
