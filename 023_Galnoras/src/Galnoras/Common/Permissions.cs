/*
 * Permission bit flags from ManageUsers 0x1 to ManageSessionDocuments 0x80; None is 0, and
 * ManageUsers | ManageOwnJobs, for example, makes 0x11.
 */
namespace Galnoras.Common
{
    using System;

    [Flags]
    public enum Permissions
    {
        None = 0x0,

        ManageUsers = 0x0001,

        ManageJobs = 0x0002,

        ManageDocuments = 0x0004,

        ManageOwnUsers = 0x0008,

        ManageOwnJobs = 0x0010,

        ManageOwnDocuments = 0x0020,

        ManageSessionJobs = 0x0040,

        ManageSessionDocuments = 0x0080
    }
}
