using GalnoRas.Watermark.Watermarks;
namespace GalnoRas.Watermark.Options.Image
{
    /// <summary>
    /// <para>
    /// Holds various parameters to alter watermark appearance
    /// inside a single frame of multiframe image document.
    /// </para>
    /// <para>
    /// Place <paramref name="frameIndex"/> set to -1 to place
    /// provided watermark into all the image frames.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The complete example of applying MultiframeImageWatermarkOptions
    /// may look as follows.
    /// <code language="cshtml"><![CDATA[
    /// 
    ///class Program
    ///{
    ///    static void Main(string[] args)
    ///    {
    ///        // specify placement options
    ///        var options = new MultiframeImageWatermarkOptions
    ///        {
    ///            FrameIndex = -1
    ///        };
    ///        // create instance of the Watermarker class
    ///        using (var watermarker = new Watermarker(@"c:\path\to\input-image.gif"))
    ///        {
    ///            var watermark = new TextWatermark("first line" + Environment.NewLine + "second line", new Font("Times New Roman", 25));
    ///            // do the job with specified options
    ///            watermarker.Add(watermark, options);
    ///        }
    ///    }
    ///}
    /// 
    /// ]]></code>
    /// </example>
    public class MultiframeImageWatermarkOptions : WatermarkOptions
    {
        /// <summary>
        /// <para>
        /// Initializes the instance of <see cref="MultiframeImageWatermarkOptions"/>.
        /// </para>
        /// <para>
        /// Value of <see cref="MultiframeImageWatermarkOptions.FrameIndex"/> is set by default to -1,
        /// which places provided watermark into all the image frames.
        /// </para>
        /// </summary>
        public MultiframeImageWatermarkOptions()
        {
            // -1 means all frames, and it is the default.
            FrameIndex = -1;
        }

        /// <summary>
        /// <para>
        /// Initializes the instance of <see cref="MultiframeImageWatermarkOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="frameIndex">The index of the image frame to place provided watermark  or -1 to place
        /// provided watermark into all the image frames.</param>
        public MultiframeImageWatermarkOptions(int frameIndex)
        {
            // The value is stored as given. -1 means all frames, and no other value is
            // range-checked here.
            FrameIndex = frameIndex;
        }

        /// <summary>
        /// <para>
        /// Gets or sets the index of the image frame to place provided watermark.
        /// </para>
        /// <para>
        /// Set to -1 to place provided watermark into all the image frames.
        /// </para>
        /// </summary>
        public int FrameIndex { get; set; }
    }
}
