namespace Galnoras.Web.UI
{
#region LicenseState

    /// <summary>
    /// License states enumeration.
    /// </summary>
    internal enum LicenseState
    {
        /// <summary>
        /// Evaluation is implicitly 0, so a default LicenseState is Evaluation.
        /// </summary>
        Evaluation,
        Licensed
    }
    
#endregion
}
