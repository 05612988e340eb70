/*
 * Wraps one run of text and maps its font settings to read-write properties, passing underline as
 * the name of an Underline member. SetStyle copies every font setting from another run style onto
 * this run, so one run can take on another's formatting.
 */
using ZenbeMex;
using System;
using System.Drawing;

namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonRunStyle : IRunStyle, ComparisonStyleBase
    {
        private readonly Run _run;

        internal ComparisonRunStyle(Run run)
        {
            _run = run;
        }

        public bool Bold { get => _run.Font.Bold; set => _run.Font.Bold = value; }

        public Color Color { get => _run.Font.Color; set => _run.Font.Color = value; }

        public string FontName { get => _run.Font.Name; set => _run.Font.Name = value; }

        public Color HighlightColor { get => _run.Font.HighlightColor; set => _run.Font.HighlightColor = value; }

        public bool Italic { get => _run.Font.Italic; set => _run.Font.Italic = value; }

        /// <summary>
        /// Enum.Parse needs a valid Underline member name or a numeric string here; the getter's
        /// output can be fed back unchanged.
        /// </summary>
        public string Underline { get => _run.Font.Underline.ToString(); set => _run.Font.Underline = (ZenbeMex.Underline)Enum.Parse(typeof(ZenbeMex.Underline), value); }

        public bool SmallCaps { get => _run.Font.SmallCaps; set => _run.Font.SmallCaps = value; }

        public double Size { get => _run.Font.Size; set => _run.Font.Size = value; }

        public bool Subscript { get => _run.Font.Subscript; set => _run.Font.Subscript = value; }

        public bool Superscript { get => _run.Font.Superscript; set => _run.Font.Superscript = value; }

        public Color UnderlineColor { get => _run.Font.UnderlineColor; set => _run.Font.UnderlineColor = value; }
        public bool StrikeThrough { get => _run.Font.StrikeThrough; set => _run.Font.StrikeThrough = value; }
        public bool DoubleStrikeThrough { get => _run.Font.DoubleStrikeThrough; set => _run.Font.DoubleStrikeThrough = value; }

        public void SetStyle(IRunStyle iStyle)
        {
            // Only another ComparisonRunStyle is copied; any other IRunStyle, or null, leaves this
            // run unchanged.
            if (iStyle is ComparisonRunStyle run)
            {
                // Each assignment writes to this run's font immediately, and Underline travels as
                // a string that this run's own setter parses again.
                Size = run.Size;
                Bold = run.Bold;
                Color = run.Color;
                FontName = run.FontName;
                Italic = run.Italic;
                SmallCaps = run.SmallCaps;
                Underline = run.Underline;
                UnderlineColor = run.UnderlineColor;
                HighlightColor = run.HighlightColor;
                Subscript = run.Subscript;
                Superscript = run.Superscript;
                StrikeThrough = run.StrikeThrough;
                DoubleStrikeThrough = run.DoubleStrikeThrough;
            }
        }
    }
}
