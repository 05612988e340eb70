/*
 * Four settable side values with value equality: two instances are equal when all four doubles
 * match exactly, and the hash code combines the same four values.
 */
namespace GalnoRas.Watermark.Watermarks
{
    public class Thickness
    {
        private double left;
        private double top;
        private double right;
        private double bottom;

        /// <summary>
        /// Arguments come in left, right, top, bottom order, not the order in which the properties
        /// are declared, so callers must pass Top third.
        /// </summary>
        public Thickness(double left, double right, double top, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left  
        { 
            get => left;
            set => left = value;
        }

        public double Top
        {
            get => top;
            set => top = value;
        }

        public double Right
        {
            get => right;
            set => right = value;
        }

        public double Bottom
        {
            get => bottom;
            set => bottom = value;
        }

        public override string ToString()
        {
            // Returns object's default text, the type name, not the side values.
            return base.ToString();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Thickness thickness))
            {
                return false;
            }

            return thickness.Left == Left
                   && thickness.Top == Top
                   && thickness.Right == Right
                   && thickness.Bottom == Bottom;
        }

        public override int GetHashCode()
        {
            // Every side is settable, so changing one after the instance is used as a hash key
            // changes its hash code.
            return ((((391 + Left.GetHashCode()) * 23 + Top.GetHashCode()) * 23 + Right.GetHashCode()) * 23) + Bottom.GetHashCode();
        }
    }
}
