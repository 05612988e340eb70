namespace Galnoras.Common
{
#region ArchiveType

    /// <summary>
    /// Archive type
    /// </summary>
    internal enum ArchiveType
    {
        /// <summary>
        /// Zip is the only member and also the default zero value.
        /// </summary>
        Zip = 0x0000
    }

#endregion
}
