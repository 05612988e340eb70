/*
 * A mutable pair of horizontal and vertical resolution values that the image devices pass on to
 * their renderers.
 */
namespace DraneZo.Devices
{
    // Resolution
    public sealed class Resolution
    {
        // Fields
        private int _x;
        private int _y;

        // Constructor
        public Resolution(int value)
        {
            // A single value sets both axes, so X and Y are equal.
            this._y = this._x = value;
        }

        // Constructor
        public Resolution(int valueX, int valueY)
        {
            this._x = valueX;
            this._y = valueY;
        }
        // Properties
        public int X
        {
            get { return this._x; }
            set { this._x = value; }
        }

        public int Y
        {
            get { return this._y; }
            set { this._y = value; }
        }
    }
}
