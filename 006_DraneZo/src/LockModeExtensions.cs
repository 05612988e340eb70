/// <summary>
/// Converts between LockMode and ImageLockMode by casting the number, so both enums need matching
/// values.
/// </summary>
static class LockModeExtensions
{
    internal static System.Drawing.Imaging.ImageLockMode ToImageLockMode(this LockMode value)
    {
        return (System.Drawing.Imaging.ImageLockMode)value;
    }

    internal static LockMode FromImageLockMode(this System.Drawing.Imaging.ImageLockMode value)
    {
        return (LockMode)value;
    }
}
