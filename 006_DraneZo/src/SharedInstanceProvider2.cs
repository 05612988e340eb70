/// <summary>
/// Provides one eagerly created, process-wide instance of this RenderKey wrapper factory.
/// </summary>
internal sealed class SharedInstanceProvider2 : ValueWrapperFactory<RenderKey>
{
    private static readonly SharedInstanceProvider2 instance = new SharedInstanceProvider2();

    internal static SharedInstanceProvider2 GetInstance()
    {
      return instance;
    }
}
