/// <summary>
/// Holds one instance of this ChartOptions singleton, created when the type initializes and
/// returned by GetInstance.
/// </summary>
internal sealed class SingletonProvider : SingletonBase<ChartOptions>
{
    private static readonly SingletonProvider instance = new SingletonProvider();

    public static SingletonProvider GetInstance()
    {
        return instance;
    }
}
