namespace Galnoras.Common
{
#region ServiceCommand

    /// <summary>
    /// Service commands
    /// </summary>
    internal enum ServiceCommand
    {
        /// <summary>
        /// Synchronize is 0x81 and no member is 0, so a default names no command.
        /// </summary>
        Synchronize = 0x81
    }

#endregion
}
