/*
 * Wraps one footnote so that its auto-numbering flag and reference mark can be read and set on the
 * document, while its footnote type is read-only.
 */
using ZenbeMex.Notes;
namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonFootNoteStyle : ComparisonStyleBase
    {
        private readonly Footnote _footnote;

        internal ComparisonFootNoteStyle(Footnote footnote)
        {
            _footnote = footnote;
        }

        public FootnoteType FootnoteType => _footnote.FootnoteType;
        public bool IsAuto { get => _footnote.IsAuto; set => _footnote.IsAuto = value; }
        public string ReferenceMark { get => _footnote.ReferenceMark; set => _footnote.ReferenceMark = value; }
    }
}
