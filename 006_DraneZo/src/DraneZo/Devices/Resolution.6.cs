/*
 * A mutable horizontal and vertical resolution in dots per inch. The devices keep the instance
 * they are given and read X and Y each time they render, so changing it after it has been passed
 * in changes later output.
 */
namespace DraneZo.Devices
{
    public sealed class Resolution
    {
        private int x;

        private int y;

        public int X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public int Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        /// <summary>
        /// Uses the same value for both axes; for example, 150 gives 150 × 150.
        /// </summary>
        public Resolution(int value)
        {
            int x = value;
            int y = value;
            this.x = x;
            this.y = y;
        }

        public Resolution(int valueX, int valueY)
        {
            x = valueX;
            y = valueY;
        }
    }
}
