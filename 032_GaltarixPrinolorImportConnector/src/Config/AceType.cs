/*
 * Kinds of access control entry with explicit codes 0 to 7; the object variants sit at 2, 3, 6 and
 * 7.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public enum AceType
    {
        AccessAllowed = 0,
        AccessDenied = 1,
        ObjectAccessAllowed = 2,
        ObjectAccessDenied = 3,
        Audit = 4,
        Alarm = 5,
        ObjectAudit = 6,
        ObjectAlarm = 7
    }
}
