/*
 * Keeps one eagerly created JuoSingleton factory, which GetInstance returns on every call.
 */
#nullable disable
internal sealed class JuoSingleton : ValueWrapperFactory<ValueRecord3>
{
    private static readonly JuoSingleton instance = new JuoSingleton();

    internal static JuoSingleton GetInstance()
    {
        return instance;
    }
}
