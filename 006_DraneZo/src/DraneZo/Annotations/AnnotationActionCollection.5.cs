/*
 * Maps named annotation trigger events to PdfAction values, each stored under its own short key
 * through the inherited GetAction and SetAction.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Keeps no state of its own; every value lives in the base collection, so reads and writes go
    /// straight through to it.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Each getter and setter share one key, so a set action reads back from the same slot, and
        /// a null result stays null after the cast. AnnotationCollection.RunWidgetActions reads all
        /// fourteen and applies each non-null one to the page.
        /// </summary>
        public PdfAction OnEnter{get{return (PdfAction)GetAction("E");}set{SetAction("E", value);}}public PdfAction OnExit{get{return (PdfAction)GetAction("X");}set{SetAction("X", value);}}public PdfAction OnPressMouseBtn{get{return (PdfAction)GetAction("D");}set{SetAction("D", value);}}public PdfAction OnReleaseMouseBtn{get{return (PdfAction)GetAction("U");}set{SetAction("U", value);}}public PdfAction OnReceiveFocus{get{return (PdfAction)GetAction("Fo");}set{SetAction("Fo", value);}}public PdfAction OnOpenPage{get{return (PdfAction)GetAction("PO");}set{SetAction("PO", value);}}public PdfAction OnClosePage{get{return (PdfAction)GetAction("PC");}set{SetAction("PC", value);}}public PdfAction OnShowPage{get{return (PdfAction)GetAction("PV");}set{SetAction("PV", value);}}public PdfAction OnHidePage{get{return (PdfAction)GetAction("PI");}set{SetAction("PI", value);}}public PdfAction OnLostFocus{get{return (PdfAction)GetAction("Bl");}set{SetAction("Bl", value);}}public PdfAction OnModifyCharacter{get{return (PdfAction)GetAction("K");}set{SetAction("K", value);}}public PdfAction OnValidate{get{return (PdfAction)GetAction("V");}set{SetAction("V", value);}}public PdfAction OnFormat{get{return (PdfAction)GetAction("F");}set{SetAction("F", value);}}public PdfAction OnCalculate{get{return (PdfAction)GetAction("C");}set{SetAction("C", value);}}
    }
}
