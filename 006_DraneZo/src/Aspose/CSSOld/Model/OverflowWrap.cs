/*
 * Chooses whether long words may break: Normal is 0, BreakWord 1.
 */
namespace Aspose.CSSOld.Model
{
    internal enum OverflowWrap
    {
        Normal,
        BreakWord,
    }
}
