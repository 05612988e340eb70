/*
 * Fills a Misc object one cell at a time from the XML children that the shared XmlHelper reads.
 * The constructor registers one DelegateHandle for each cell name in the base mapper's key table;
 * each entry is keyed by a literal string, while the handle gets the matching tag constant. Each
 * Load method passes either the target cell or, for enum-valued cells, its Ufe part to
 * SetUfeValue. The enum-valued cells and LangID then read the v attribute themselves and store it
 * as a typed value.
 */
using com.aspose.visio.system.xmldom;
using Aspose.Diagram;

namespace Aspose.Diagram
{
    using global::Aspose.Diagram;
    using com.aspose.visio.system;

    internal class MiscMapperVsdx : XmlMapper
    {
        #region Fields

        private Misc m_Misc; 

        #endregion

        #region Constructor

        public MiscMapperVsdx(Misc misc, XmlHelper xmlHelper)
            : base(misc.MyElement, xmlHelper)
        {
            this.m_Misc = misc;
            this.FillKeyFunc();
        } 

        #endregion

        #region Methods

        protected void FillKeyFunc()
        {
            // The string keys and the tag constants given to the handles are separate values; the
            // Comment entry uses the same literal string for both.
            GetKeyFunc().Add("NoObjHandles", new DelegateHandle(this, VisXmlTags.NoObjHandles));
            GetKeyFunc().Add("NonPrinting", new DelegateHandle(this, VisXmlTags.NonPrinting));
            GetKeyFunc().Add("NoCtlHandles", new DelegateHandle(this, VisXmlTags.NoCtlHandles));
            GetKeyFunc().Add("NoAlignBox", new DelegateHandle(this, VisXmlTags.NoAlignBox));
            GetKeyFunc().Add("UpdateAlignBox", new DelegateHandle(this, VisXmlTags.UpdateAlignBox));
            GetKeyFunc().Add("HideText", new DelegateHandle(this, VisXmlTags.HideText));
            GetKeyFunc().Add("DynFeedback", new DelegateHandle(this, VisXmlTags.DynFeedback));
            GetKeyFunc().Add("GlueType", new DelegateHandle(this, VisXmlTags.GlueType));
            GetKeyFunc().Add("WalkPreference", new DelegateHandle(this, VisXmlTags.WalkPreference));
            GetKeyFunc().Add("BegTrigger", new DelegateHandle(this, VisXmlTags.BegTrigger));
            GetKeyFunc().Add("EndTrigger", new DelegateHandle(this, VisXmlTags.EndTrigger));
            GetKeyFunc().Add("ObjType", new DelegateHandle(this, VisXmlTags.ObjType));
            GetKeyFunc().Add("IsReplaceLockShapeData", new DelegateHandle(this, OleXmlTags.ReplaceLockShapeData));
            GetKeyFunc().Add("Comment", new DelegateHandle(this, "Comment"));
            GetKeyFunc().Add("IsDropSource", new DelegateHandle(this, VisXmlTags.DropSource));
            GetKeyFunc().Add("NoLiveDynamics", new DelegateHandle(this, VisXmlTags.NoLiveDynamics));
            GetKeyFunc().Add("LocalizeMerge", new DelegateHandle(this, VisXmlTags.LocalizeMerge));
            GetKeyFunc().Add("Calendar", new DelegateHandle(this, VisXmlTags.Calendar));
            GetKeyFunc().Add("LangID", new DelegateHandle(this, VisXmlTags.LangID));
            GetKeyFunc().Add("ShapeKeywords", new DelegateHandle(this, OleXmlTags.ShapeKeywords));
            GetKeyFunc().Add("DropOnPageScale", new DelegateHandle(this, VisXmlTags.DropOnPageScale));
        }

        public void LoadNoObjHandles()
        {
            // Plain cells such as this one are filled entirely by SetUfeValue, and nothing else is
            // read here.
            this.SetUfeValue(this.m_Misc.NoObjHandles);
        }

        public void LoadNonPrinting()
        {
            this.SetUfeValue(this.m_Misc.NonPrinting);
        }

        public void LoadNoCtlHandles()
        {
            this.SetUfeValue(this.m_Misc.NoCtlHandles);
        }

        public void LoadNoAlignBox()
        {
            this.SetUfeValue(this.m_Misc.NoAlignBox);
        }

        public void LoadUpdateAlignBox()
        {
            this.SetUfeValue(this.m_Misc.UpdateAlignBox);
        }

        public void LoadHideText()
        {
            this.SetUfeValue(this.m_Misc.HideText);
        }

        public void LoadDynFeedback()
        {
            // SetUfeValue gets only the Ufe part. The typed Value is set from v, which is read as
            // an int with int.MinValue as the fallback and then cast to DynFeedbackValue. A C#
            // enum cast accepts any int, so whatever number comes back, including int.MinValue, is
            // stored without checking that it names a member.
            this.SetUfeValue(this.m_Misc.DynFeedback.Ufe);
            this.m_Misc.DynFeedback.Value = (DynFeedbackValue)this.GetXmlHelper().GetAttribute(OleXmlTags.v, int.MinValue);
        }

        public void LoadGlueType()
        {
            this.SetUfeValue(this.m_Misc.GlueType.Ufe);
            // Same pattern as LoadDynFeedback: the Ufe is filled first, then v is read as an int
            // and cast to GlueTypeValue.
            this.m_Misc.GlueType.Value = (GlueTypeValue)this.GetXmlHelper().GetAttribute(OleXmlTags.v, int.MinValue);
        }

        public void LoadWalkPreference()
        {
            this.SetUfeValue(this.m_Misc.WalkPreference.Ufe);
            this.m_Misc.WalkPreference.Value = (WalkPreferenceValue)this.GetXmlHelper().GetAttribute(OleXmlTags.v, int.MinValue);
        }

        public void LoadBegTrigger()
        {
            this.SetUfeValue(this.m_Misc.BegTrigger);
        }

        public void LoadEndTrigger()
        {
            this.SetUfeValue(this.m_Misc.EndTrigger);
        }

        public void LoadIsReplaceLockShapeData()
        {
            this.SetUfeValue(this.m_Misc.IsReplaceLockShapeData);
        }

        public void LoadObjType()
        {
            this.SetUfeValue(this.m_Misc.ObjType.Ufe);
            this.m_Misc.ObjType.Value = (ObjTypeValue)this.GetXmlHelper().GetAttribute(OleXmlTags.v, int.MinValue);
        }

        public void LoadComment()
        {
            // Comment is filled by SetUfeValue like the flag cells, even though its registration
            // uses a plain string instead of a tag constant.
            this.SetUfeValue(this.m_Misc.Comment);
        }

        public void LoadIsDropSource()
        {
            this.SetUfeValue(this.m_Misc.IsDropSource);
        }

        public void LoadNoLiveDynamics()
        {
            this.SetUfeValue(this.m_Misc.NoLiveDynamics);
        }

        public void LoadLocalizeMerge()
        {
            this.SetUfeValue(this.m_Misc.LocalizeMerge);
        }

        public void LoadCalendar()
        {
            this.SetUfeValue(this.m_Misc.Calendar.Ufe);
            // Same pattern as LoadDynFeedback, with v cast to CalendarValue.
            this.m_Misc.Calendar.Value = (CalendarValue)this.GetXmlHelper().GetAttribute(OleXmlTags.v, int.MinValue);
        }

        public void LoadLangID()
        {
            this.SetUfeValue(this.m_Misc.LangID.Ufe);
            // Here v is read as a string with an empty fallback and parsed with int.Parse, which
            // uses the current culture. int.Parse throws unless the text is an integer, so the
            // cell needs a usable v; there is no int.MinValue placeholder as in the enum cells.
            string idString = this.GetXmlHelper().GetAttribute(OleXmlTags.v, string.Empty);
            this.m_Misc.LangID.Value = int.Parse(idString);
        }

        public void LoadShapeKeywords()
        {
            this.SetUfeValue(this.m_Misc.ShapeKeywords);
        }

        public void LoadDropOnPageScale()
        {
            this.SetUfeValue(this.m_Misc.DropOnPageScale);
        } 
        #endregion
    }
}
