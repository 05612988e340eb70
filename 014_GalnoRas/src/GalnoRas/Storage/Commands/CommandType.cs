namespace Galnoras.Storage.Commands
{
#region CommandType

    /// <summary>
    /// Command types available
    /// </summary>
    internal enum CommandType
    {
        /// <summary>
        /// Get is 0x00, so a default CommandType is Get.
        /// </summary>
        Get = 0x00,
        Add = 0x01,
        Delete = 0x02,
        Rename = 0x03
    }

#endregion
}
