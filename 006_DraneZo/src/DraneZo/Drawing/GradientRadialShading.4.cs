/*
 * Stores the settings of a two-color gradient given by two points, each with its own radius, plus
 * flags for extending beyond either end. Nothing here draws or validates the values.
 */
using System.Xml.Serialization;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    public class GradientRadialShading : PatternColorSpace
    {
        private Point _start;
        private Point _end;

        private Color _startColor;
        private Color _endColor;

        /// <summary>
        /// Both radii start at 0 and are not checked, so negative values are stored as given.
        /// </summary>
        private double _startingRadius;
        private double _endingRadius;

        private bool _extendStart;
        private bool _extendEnd;

        /// <summary>
        /// The colors are set on the fields directly, which has the same effect as going through
        /// the plain property setters. The radii, points and extend flags keep their defaults.
        /// </summary>
        public GradientRadialShading()
        {
            _startColor = Color.White;
            _endColor = Color.Black;
        }

        public GradientRadialShading(Color startColor, Color endColor)
        {
            this._startColor = startColor;
            this._endColor = endColor;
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

        public double StartingRadius
        {
            get
            {
                return _startingRadius;
            }

            set
            {
                _startingRadius = value;
            }
        }

        public double EndingRadius
        {
            get
            {
                return _endingRadius;
            }

            set
            {
                _endingRadius = value;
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
        /// The extend flags are reachable only from internal code through these get/set pairs, not
        /// through public properties.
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
            _extendEnd = value;
        }
    }
}
