using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Class describes the coordinates pair (xIndent, YIndent) to be used
    /// in the <see cref="MarkupParagraph">MarkupParagraph</see> class.
    /// </summary>
    public sealed class Position
    {
        /// <summary>
        /// Variable x coordinate.
        /// </summary>
        private double xIndent;

        /// <summary>
        /// Variable y coordinate.
        /// </summary>
        private double yIndent;

        /// <summary>
        /// Constructor of class Position.
        /// </summary>
        /// <param name="xIndent">x coordinate</param>
        /// <param name="yIndent">y coordinate</param>
        public Position(double xIndent, double yIndent)
        {
            this.xIndent = xIndent;
            this.yIndent = yIndent;
        }

        /// <summary>
        /// Get/set x coordinate.
        /// </summary>
        public double XIndent 
        { 
            get { return this.xIndent; } 
            set { xIndent = value; } 
        }

        /// <summary>
        /// Get/set y coordinate.
        /// </summary>
        public double YIndent 
        { 
            get { return this.yIndent; } 
            set { yIndent = value; } 
        }

		/// <summary>
		/// Class override to provide a quick way to print the vital X and Y data
		/// </summary>
		/// <returns>String description of the Position object</returns>
        public override string ToString()
        {
            string text = string.Format(StringDecoder2.GetString(1580903353), xIndent, yIndent);
            return text;
        }

        /// <summary>
        /// Determine object equality using an acceptable tolerance (1e-4)
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>Returns true if the positions are within 1e-4 distance of each other, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            Position pos = obj as Position;
            if (pos != null)
            {
                if ((Math.Abs(pos.XIndent - XIndent) < 0.0001) && (Math.Abs(pos.YIndent - YIndent) < 0.0001))
                    return true;
                else
                    return false;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
