using GalnoRas.Watermark.Contents.Diagram;
using GalnoRas.Watermark.Watermarks;
namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// <para>
    /// Holds various parameters to alter watermark appearance
    /// inside a single shape of a diagram document.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The complete example of applying DiagramShapeWatermarkOptions
    /// may look as follows.
    /// <code language="cshtml"><![CDATA[
    /// 
    ///class Program
    ///{
    ///    static void Main(string[] args)
    ///    {
    ///        // specify placement options
    ///        var options = new DiagramShapeWatermarkOptions
    ///        {
    ///           PlacementType = DiagramWatermarkPlacementType.ForegroundPages
    ///        };
    ///        // create instance of the Watermarker class
    ///        using (var watermarker = new Watermarker(@"c:\path\to\input-egg.vdx"))
    ///        {
    ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
    ///            // do the job with options specified
    ///            watermarker.Add(watermark, options);
    ///        }
    ///    }
    ///}
    ///]]></code>
    /// </example>
    public sealed class DiagramShapeWatermarkOptions : DiagramWatermarkOptions
    {
        /// <summary>
        /// Initializes the instance of <see cref="DiagramShapeWatermarkOptions"/>.
        /// Value of <see cref="DiagramShapeWatermarkOptions.PlacementType"/> is set by default to value <see cref="DiagramWatermarkPlacementType.ForegroundPages"/>.
        /// </summary>
        public DiagramShapeWatermarkOptions()
        {
            // ForegroundPages is the explicit default. With Auto, the PlacementType option is
            // ignored. IsLocked is already false here, because the base constructor runs first.
            PlacementType = DiagramWatermarkPlacementType.ForegroundPages;
        }

        /// <summary>
        /// <para>
        /// Gets or sets the flag specifying the watermark placement with respect to document content.
        /// Applicable to both page and shape watermarks for the supported formats.
        /// </para>
        /// <para>
        /// The value of <see cref="DiagramWatermarkPlacementType.Auto"/> means that PlacementType option is ignored.
        /// The watermark will be placed in a format-specific way,
        /// to ensure the best visual readability.
        /// </para>
        /// </summary>
        public DiagramWatermarkPlacementType PlacementType { get; set; }
    }
}
