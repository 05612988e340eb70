namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes whether to use style simulation when rendering glyphs.
    /// </summary>
    internal enum XpsStyleSimulations
    {
        /// <summary>
        /// Specifies that no style simulations are to be applied when rendering glyphs.
        /// </summary>
        None,

        /// <summary>
        /// Specifies that a slanting transform should be applied to the glyphs to simulate
        /// italics.
        /// </summary>
        ItalicSimulation,

        /// <summary>
        /// Specifies that a synthetic boldface should be performed on the glyphs.
        /// </summary>
        BoldSimulation,

        /// <summary>
        /// Specifies that styles of for both <see cref="F:Aspose.Page.XPS.XpsModel.XpsStyleSimulations.ItalicSimulation"/>
        /// and <see cref="F:Aspose.Page.XPS.XpsModel.XpsStyleSimulations.BoldSimulation"/>
        /// should be applied when rendering glyphs.
        /// </summary>
        BoldItalicSimulation
    }
}
