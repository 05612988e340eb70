namespace Galnoras.Web.UI
{
#region EditionType

    /// <summary>
    /// Edition types enumeration.
    /// </summary>
    internal enum EditionType
    {
        /// <summary>
        /// Members carry implicit values: Professional is 0, Enterprise is 1.
        /// </summary>
        Professional,
        Enterprise
    }
    
#endregion
}
