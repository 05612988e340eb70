/// <summary>
/// Provides one shared instance of this BorderSet value wrapper factory, created when the type
/// initialises.
/// </summary>
internal sealed class VecSingletonProvider : ValueWrapperFactory<BorderSet> {

    private static readonly VecSingletonProvider instance = new VecSingletonProvider();

    internal static VecSingletonProvider GetInstance() {
        return instance;
    }
}
