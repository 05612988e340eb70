/*
 * Permission bits combined with OR; each Manage right has an Own variant three bits higher, such
 * as ManageUsers 0x01 and ManageOwnUsers 0x08.
 */
using System;

namespace Galnoras.Common
{
#region Permissions

    /// <summary>
    /// Permissions list
    /// </summary>
    [Flags]
    internal enum Permissions
    {
        None = 0x0000,
        ManageUsers = 0x0001,
        ManageJobs = 0x0002,
        ManageDocuments = 0x0004,
        ManageOwnUsers = 0x0008,
        ManageOwnJobs = 0x0010,
        ManageOwnDocuments = 0x0020,
        ManageSessionJobs = 0x0040,
        ManageSessionDocuments = 0x0080
    }

#endregion
}
