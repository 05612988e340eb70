/*
 * Bases a possible watermark's geometry, in points, on a two-dimensional object. Width, height, X
 * and Y are read from the object on every access, so the values follow later changes to it.
 */
namespace GalnoRas.Watermark.Search
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Search;

    /// <summary>
    /// Provides information about possible watermark in two-dimensional effective object.
    /// </summary>
    public abstract class TwoDObjectPossibleWatermark : PossibleWatermark
    {
        private readonly ITwoDObject obj;

        internal TwoDObjectPossibleWatermark(ITwoDObject obj)
            : base()
        {
            this.obj = obj;
        }

        public override double Width => this.obj.Width;

        public override double Height => this.obj.Height;

        public override double X => this.obj.X;

        public override double Y => this.obj.Y;

        /// <summary>
        /// Unrotated by default; subclasses that know an angle override this.
        /// </summary>
        public override double RotateAngle => 0;

        public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Point;
    }
}
