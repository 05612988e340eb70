/// <summary>
/// Keeps runtime state in static fields reached through get and set methods. One of these is a
/// thread-static int, so each thread sees its own copy. The static constructor and
/// LoadEncodedResource each pass the loader's resource stream and a key string to acoj.
/// ReadResourceValue casts the result of acrm with the same stream to int.
/// </summary>
internal sealed class RuntimeState {
    /// <summary>
    /// Each thread starts with zero here, and a value set on one thread is not visible on another.
    /// </summary>
    [System.ThreadStatic]
    private static int threadLocalValue;
    /// <summary>
    /// These three fields are shared by all threads and are read and written without any locking.
    /// </summary>
    private static int sharedValue;
    private static bool primaryFlag;
    private static bool secondaryFlag;
    /// <summary>
    /// Runs once, before the first use of any member of this class.
    /// </summary>
    static RuntimeState() {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), ")lBC)V51\"n", null);
    }
    internal static void LoadEncodedResource() {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "KVkN=V51\"k", null);
    }
    internal static int ReadResourceValue() {
        return (int) EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "bbh/0V51\"k", null);
    }
    internal static int GetThreadLocalValue() {
        return threadLocalValue;
    }
    internal static void SetThreadLocalValue(int value) {
        threadLocalValue = value;
    }
    internal static int GetSharedValue() {
        return sharedValue;
    }
    internal static void SetSharedValue(int value) {
        sharedValue = value;
    }
    internal static bool GetPrimaryFlag() {
        return primaryFlag;
    }
    internal static void SetPrimaryFlag(bool value) {
        primaryFlag = value;
    }
    internal static bool GetSecondaryFlag() {
        return secondaryFlag;
    }
    internal static void SetSecondaryFlag(bool value) {
        secondaryFlag = value;
    }
}
