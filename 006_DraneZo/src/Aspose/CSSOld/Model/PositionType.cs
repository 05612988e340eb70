/*
 * Lists box positioning schemes; Static is 0, so it is the default value.
 */
namespace Aspose.CSSOld.Model
{
    internal enum PositionType
    {
        Static,
        Relative,
        Absolute,
        Fixed,
    }
}
