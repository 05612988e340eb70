/// <summary>
/// Value-wrapper factory for StrokeStyle4 whose GetInstance always returns one shared static
/// instance.
/// </summary>
internal sealed class StrokeStyleWrapperFactory : ValueWrapperFactory<StrokeStyle4> {
    static readonly StrokeStyleWrapperFactory instance = new StrokeStyleWrapperFactory();
    internal static StrokeStyleWrapperFactory GetInstance() => instance;
}
