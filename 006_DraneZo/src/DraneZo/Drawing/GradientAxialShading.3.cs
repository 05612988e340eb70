/*
 * Holds the settings of a two-color gradient between a start and an end point, plus two flags for
 * extending it past either end. It computes nothing itself and only stores what callers set.
 */
using System.Xml.Serialization;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    public class GradientAxialShading : PatternColorSpace
    {
        private Point _start;
        private Point _end;

        private Color _startColor;
        private Color _endColor;

        private bool _extendStart;
        private bool _extendEnd;

        /// <summary>
        /// Without arguments the gradient runs from white to black. Both constructors leave Start
        /// and End at their default values and both extend flags false.
        /// </summary>
        public GradientAxialShading()
        {
            StartColor = Color.White;
            EndColor = Color.Black;
        }

        public GradientAxialShading(Color startColor, Color endColor)
        {
            StartColor = startColor;
            EndColor = endColor;
        }

        public Point Start
        {
            get
            {
                return _start;
            }

            set
            {
                _start = value;
            }
        }

        public Point End
        {
            get
            {
                return _end;
            }

            set
            {
                _end = value;
            }
        }
        public Color StartColor
        {
            get
            {
                return _startColor;
            }

            set
            {
                _startColor = value;
            }
        }

        public Color EndColor
        {
            get
            {
                return _endColor;
            }

            set
            {
                _endColor = value;
            }
        }

        /// <summary>
        /// The extend flags have no public property; only internal code can read or change them,
        /// through these method pairs.
        /// </summary>
        internal bool GetExtendStart()
        {
            return _extendStart;
        }

        internal void SetExtendStart(bool value)
        {
            this._extendStart = value;
        }

        internal bool GetExtendEnd()
        {
            return _extendEnd;
        }

        internal void SetExtendEnd(bool value)
        {
            this._extendEnd = value;
        }
    }
}
