/*
 * Presents one paragraph's ParagraphFormat as properties that write straight into the document.
 * Indents and spacing pass through as doubles, while alignment travels as a ParagraphAlignment
 * name.
 */
using ZenbeMex;
using System;
namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonParagraphStyle : ComparisonStyleBase
    {
        private readonly Paragraph _paragraph;

        internal ComparisonParagraphStyle(Paragraph paragraph)
        {
            _paragraph = paragraph;
        }

        public string Alignment
        {
            get => _paragraph.ParagraphFormat.Alignment.ToString();
            // The setter needs an exact ParagraphAlignment member name or a numeric string;
            // Enum.Parse throws for anything else.
            set => _paragraph.ParagraphFormat.Alignment = (ParagraphAlignment)Enum.Parse(typeof(ParagraphAlignment), value);
        }

        public double LeftIndent { get => _paragraph.ParagraphFormat.LeftIndent; set => _paragraph.ParagraphFormat.LeftIndent = value; }

        public double RightIndent { get => _paragraph.ParagraphFormat.RightIndent; set => _paragraph.ParagraphFormat.RightIndent = value; }

        public double SpaceAfter { get => _paragraph.ParagraphFormat.SpaceAfter; set => _paragraph.ParagraphFormat.SpaceAfter = value; }

        public double SpaceBefore { get => _paragraph.ParagraphFormat.SpaceBefore; set => _paragraph.ParagraphFormat.SpaceBefore = value; }

        public double FirstLineIndent { get => _paragraph.ParagraphFormat.FirstLineIndent; set => _paragraph.ParagraphFormat.FirstLineIndent = value; }

        public double LineSpacing { get => _paragraph.ParagraphFormat.LineSpacing; set => _paragraph.ParagraphFormat.LineSpacing = value; }

        /// <summary>
        /// Heading and list-item status are only reported here, not settable.
        /// </summary>
        public bool IsHeading => _paragraph.ParagraphFormat.IsHeading;

        public bool IsListItem => _paragraph.ParagraphFormat.IsListItem;
    }
}
