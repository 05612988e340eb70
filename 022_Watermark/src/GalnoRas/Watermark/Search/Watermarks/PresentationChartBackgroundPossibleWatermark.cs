/*
 * Represents a chart's background image as a possible image watermark, taking size and position
 * from the chart itself and reporting the chart's presentation as its parent.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Contents.Presentation;

    /// <summary>
    /// Provides information about possible watermark in presentation chart background.
    /// </summary>
    public class PresentationChartBackgroundPossibleWatermark : TwoDObjectPossibleWatermark
    {
        private readonly PresentationChart chart;

        internal PresentationChartBackgroundPossibleWatermark(PresentationChart chart)
            : base(chart)
        {
            this.chart = chart;
        }

        public override ContentPart Parent => this.chart.Presentation;

        /// <summary>
        /// Charts report no angle, the same as the base default.
        /// </summary>
        public override double RotateAngle => 0d;

        public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Point;

        internal override WatermarkableImage GetWatermarkableImage() => this.chart.ImageFillFormat.BackgroundImage;

        /// <summary>
        /// Works like the slide background: null bytes clear the image as removal does, and other
        /// bytes are wrapped in a new PresentationWatermarkableImage.
        /// </summary>
        internal override void SetImageBytes(byte[] image) => this.chart.ImageFillFormat.BackgroundImage = image == null ? null : new PresentationWatermarkableImage(image);

        internal override void RemoveFromContent() => this.chart.ImageFillFormat.BackgroundImage = null;
    }
}
