namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the cap style that is used at both ends of each dash.
    /// </summary>
    internal enum XpsDashCap
    {
        /// <summary>
        /// A flat cap.
        /// </summary>
        Flat,

        /// <summary>
        /// A round cap.
        /// </summary>
        Round,

        /// <summary>
        /// A square cap.
        /// </summary>
        Square,

        /// <summary>
        /// A triangle cap.
        /// </summary>
        Triangle,
    }
}
