/*
 * Bit flags for an access control list; None (0) sets no flag.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    [Flags]
    public enum AclFlags
    {
        None = 0x00,
        Protected = 0x01,
        MustInherit = 0x02,
        Inherited = 0x04
    }
}
