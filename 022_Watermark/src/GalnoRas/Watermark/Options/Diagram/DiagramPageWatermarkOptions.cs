using GalnoRas.Watermark.Watermarks;
namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// <para>
    /// Holds various parameters to alter watermark appearance
    /// inside a single page of a diagram document.
    /// </para>
    /// <para>
    /// Place <paramref name="pageIndex"/> set to -1 to place
    /// provided watermark into all the diagram pages.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The complete example of applying DiagramPageWatermarkOptions
    /// may look as follows.
    /// <code language="cshtml"><![CDATA[
    /// 
    ///class Program
    ///{
    ///    static void Main(string[] args)
    ///    {
    ///        // specify placement options
    ///        var options = new DiagramPageWatermarkOptions
    ///        {
    ///            PageIndex = -1
    ///        };
    ///        // create instance of the Watermarker class
    ///        using (var watermarker = new Watermarker(@"c:\path\to\input-egg.vdx"))
    ///        {
    ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
    ///            // do the job with specified options
    ///            watermarker.Add(watermark, options);
    ///        }
    ///    }
    ///}
    ///]]></code>
    /// </example>
    public sealed class DiagramPageWatermarkOptions : DiagramWatermarkOptions
    {
        /// <summary>
        /// Initializes the instance of <see cref="DiagramPageWatermarkOptions"/>.
        /// Value of <see cref="DiagramPageWatermarkOptions.PageIndex"/> is set by default to -1.
        /// </summary>
        public DiagramPageWatermarkOptions()
        {
            // -1 means all pages. Neither the constructor nor the setter checks any other value
            // against the page count.
            PageIndex = -1;
        }

        /// <summary>
        /// Gets or sets the index of the diagram page the watermark should be placed into.
        /// Set to -1 to place provided watermark into all the diagram pages.
        /// </summary>
        public int PageIndex { get; set; }
    }
}
