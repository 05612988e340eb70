/*
 * Lists page mark choices Crop, Cross and None, valued 0 to 2.
 */
namespace Aspose.CSSOld.Model
{
    internal enum Marks
    {
        Crop,
        Cross,
        None,
    }
}
