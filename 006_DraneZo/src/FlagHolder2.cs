/*
 * Holds a single static on/off switch, false until SetEnabled changes it, plus a fixed name.
 */
using System.Text;

internal sealed class FlagHolder2
{
    private static bool enabled;
    public static string GetName() { return StringDecoder2.GetString(1581158335); }
    internal static void SetEnabled(bool enable) { enabled = enable; }
    internal static bool IsEnabled() { return enabled; }
}
