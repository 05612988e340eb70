/*
 * Byte-backed strikeout tool behavior: Strikeout 0 or Remove 1.
 */
namespace Galnoras.Common
{
    public enum StrikeoutToolMode : byte
    {
        Strikeout,

        Remove
    }
}
