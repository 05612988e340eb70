/*
 * Holds a TileType and two MeasureValue spacing settings as plain properties. Nothing initializes
 * the two MeasureValue fields, so they stay null until assigned.
 */
namespace GalnoRas.Watermark.Watermarks
{
    public class TileOptions
    {
        private TileType tileType;
        private MeasureValue lineSpacing;
        private MeasureValue watermarkSpacing;

        public TileType TileType
        {
            get => tileType;
            set => tileType = value;
        }

        public MeasureValue LineSpacing
        {
            get => lineSpacing;
            set => lineSpacing = value;
        }

        public MeasureValue WatermarkSpacing
        {
            get => watermarkSpacing;
            set => watermarkSpacing = value;
        }
    }
}
