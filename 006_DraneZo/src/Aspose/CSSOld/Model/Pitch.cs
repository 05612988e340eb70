/*
 * Orders voice pitch levels upward from XLow at 0 to XHigh at 4.
 */
namespace Aspose.CSSOld.Model
{
    internal enum Pitch
    {
        XLow,
        Low,
        Medium,
        High,
        XHigh,
    }
}
