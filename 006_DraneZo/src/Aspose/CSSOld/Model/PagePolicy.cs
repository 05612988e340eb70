/*
 * Lists page selection policies Start, First and Last, valued 0 to 2.
 */
namespace Aspose.CSSOld.Model
{
    internal enum PagePolicy
    {
        Start,
        First,
        Last,
    }
}
