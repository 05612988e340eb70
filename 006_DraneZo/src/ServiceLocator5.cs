/// <summary>
/// Offers one shared instance, created eagerly in a static field, that hands out five services.
/// Each getter builds its service on the first call and returns that same object on every later
/// call, so callers share state through it. Nothing is created until its getter is first called,
/// and there is no way here to replace or reset a service once it exists.
/// </summary>
internal sealed class ServiceLocator5
{
    #region Fields

    private static ServiceLocator5 instance = new ServiceLocator5();

    private FirstService firstService;
    private SecondService secondService;
    private ThirdService thirdService;
    private FourthService fourthService;
    private FifthService fifthService;

    #endregion

    public static ServiceLocator5 Instance()
    {
        return instance;
    }

    public FirstService GetYla()
    {
        if (firstService == null)
        {
            firstService = new FirstService();
        }

        return firstService;
    }

    public SecondService GetNuf()
    {
        if (secondService == null)
        {
            secondService = new SecondService();
        }

        return secondService;
    }

    public ThirdService GetFrs()
    {
        if (thirdService == null)
        {
            thirdService = new ThirdService();
        }

        return thirdService;
    }

    public FourthService GetLai()
    {
        if (fourthService == null)
        {
            fourthService = new FourthService();
        }

        return fourthService;
    }

    public FifthService GetZbu()
    {
        if (fifthService == null)
        {
            fifthService = new FifthService();
        }

        return fifthService;
    }
}
