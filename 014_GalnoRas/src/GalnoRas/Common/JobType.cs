namespace Galnoras.Common
{
#region JobType

    /// <summary>
    /// Job type
    /// </summary>
    internal enum JobType : byte
    {
        /// <summary>
        /// User is 0x00, so a default JobType is User.
        /// </summary>
        User = 0x00,
        System = 0x01
    }

#endregion
}
