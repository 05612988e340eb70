namespace Galnoras.Common
{
#region ContactProvider

    /// <summary>
    /// Available contact providers
    /// </summary>
    internal enum ContactProvider : byte
    {
        Local = 0,
        /// <summary>
        /// Galnoras shares 0 with Local, so the two compare equal and are interchangeable.
        /// </summary>
        Galnoras = 0,
        Google = 1
    }

#endregion
}
