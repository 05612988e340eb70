/*
 * Override modes with sequential codes 0 to 3; Override, at zero, is the default value.
 */
namespace Galnoras.Common
{
#region OverrideMode

    /// <summary>
    /// Override mode
    /// </summary>
    internal enum OverrideMode
    {
        Override = 0x0000,
        Rename = 0x0001,
        Break = 0x0002,
        Skip = 0x0003
    }

#endregion
}
