/// <summary>
/// Exposes one shared instance, created when the class is initialized.
/// </summary>
internal sealed class MfySingleton : ValueWrapperFactory<PointStyleSet> {
    private static readonly MfySingleton instance = new MfySingleton();
    internal static MfySingleton GetInstance() {
        return instance;
    }
}
