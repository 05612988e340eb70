namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the cap style that is used at the beginning and end of a <see cref="Documents.DashStroke"/>.
    /// </summary>
    internal enum XpsLineCap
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
