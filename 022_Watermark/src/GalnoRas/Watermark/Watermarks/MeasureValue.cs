/*
 * Holds a double value and its TileMeasureType as plain settable properties with no validation;
 * TileOptions uses it for its spacing settings.
 */
namespace GalnoRas.Watermark.Watermarks
{
    public class MeasureValue
    {
        private TileMeasureType measureType;
        private double value;

        public TileMeasureType MeasureType
        {
            get => measureType;
            set => measureType = value;
        }

        public double Value
        {
            get => this.value;
            set => this.value = value;
        }
    }
}
