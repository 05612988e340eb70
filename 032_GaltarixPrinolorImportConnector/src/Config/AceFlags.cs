/*
 * Bit flags on an access control entry; None is zero, so combinations are built with OR and tested
 * with AND.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    [Flags]
    public enum AceFlags
    {
        None = 0x00,
        ContainerInherit = 0x01,
        ObjectInherit = 0x02,
        NoPropogate = 0x04,
        InheritOnly = 0x08,
        Inherited = 0x10,
        AuditSuccess = 0x20,
        AuditFailure = 0x40
    }
}
