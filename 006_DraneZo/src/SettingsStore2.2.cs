/// <summary>
/// Process-wide values shared by every caller; the setters do no locking or range checks.
/// </summary>
internal class SettingsStore2 {
    protected internal static int PrimaryValue;

    protected internal static int SecondaryValue;

    public static void SetPrimaryValue(int a) {
        PrimaryValue = a;
    }

    public static void SetSecondaryValue(int a) {
        SecondaryValue = a;
    }
}
