/*
 * Converts between LockModeKind and ImageLockMode by a plain cast of the underlying integer, so
 * values pass unchecked, including unnamed ones.
 */
#nullable disable
internal static class ImageLockExtensions
{
  internal static System.Drawing.Imaging.ImageLockMode ToLockMode(this LockModeKind a)
  {
    LockModeKind theValue = a;
    return (System.Drawing.Imaging.ImageLockMode) theValue;
  }

  internal static LockModeKind ToImageFlags(this System.Drawing.Imaging.ImageLockMode a)
  {
    System.Drawing.Imaging.ImageLockMode mode = a;
    return (LockModeKind) mode;
  }
}
