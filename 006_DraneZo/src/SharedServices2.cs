/// <summary>
/// Creates one ColorResolver2 in the static constructor and returns it as an IPathFactory.
/// </summary>
class SharedServices2
{
    static ColorResolver2 sharedService;
    static SharedServices2()
    {
        sharedService=new ColorResolver2();
    }

    public static IPathFactory GetSharedService()
    {
        return sharedService;
    }
}
