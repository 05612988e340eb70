/*
 * Data connection kinds 0 to 2, with Unknown pinned explicitly to 3.
 */
namespace Aspose.Diagram.Manipulation {
    public enum DataConnectionType {
        SQL,
        QLEDB,
        ODBC,
        Unknown = 3,
    }
}
