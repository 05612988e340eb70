/*
 * Exposes one section's page setup (footer distance, page height, margins, orientation, and
 * page-border width and color) as properties that read and write the section's PageSetup directly.
 */
using ZenbeMex;
using System;
using System.Drawing;

namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonSectionStyle : ComparisonStyleBase
    {
        private readonly Section _section;

        internal ComparisonSectionStyle(Section section)
        {
            _section = section;
        }

        public double FooterDistance { get => _section.PageSetup.FooterDistance; set => _section.PageSetup.FooterDistance = value; }

        public double PageHeight { get => _section.PageSetup.PageHeight; set => _section.PageSetup.PageHeight = value; }

        /// <summary>
        /// Orientation is passed as the name of a ZenbeMex.Orientation member; any other string
        /// makes Enum.Parse throw.
        /// </summary>
        public string Orientation { get => _section.PageSetup.Orientation.ToString(); set => _section.PageSetup.Orientation = (ZenbeMex.Orientation)Enum.Parse(typeof(ZenbeMex.Orientation), value); }

        public double LeftMargin { get => _section.PageSetup.LeftMargin; set => _section.PageSetup.LeftMargin = value; }

        public double RightMargin { get => _section.PageSetup.RightMargin; set => _section.PageSetup.RightMargin = value; }

        public double TopMargin { get => _section.PageSetup.TopMargin; set => _section.PageSetup.TopMargin = value; }

        public double BottomMargin { get => _section.PageSetup.BottomMargin; set => _section.PageSetup.BottomMargin = value; }

        /// <summary>
        /// These border settings address the page borders as a whole, not a single side.
        /// </summary>
        public double BorderLineWidth { get => _section.PageSetup.Borders.LineWidth; set => _section.PageSetup.Borders.LineWidth = value; }

        public Color BorderColor { get => _section.PageSetup.Borders.Color; set => _section.PageSetup.Borders.Color = value; }
    }
}
