/// <summary>
/// Holds one shared instance created during static initialization, and every GetInstance call
/// returns that same object.
/// </summary>
internal sealed class ContentSingleton : SingletonBase<ContentItem> {
    private static readonly ContentSingleton instance = new ContentSingleton();

    internal static ContentSingleton GetInstance() {
        return instance;
    }
}
