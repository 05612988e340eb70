/*
 * Fills a Master object from the XML element that the shared XmlHelper is positioned on. The
 * constructor stores the diagram and the master, then registers handlers for the PageSheet, Icon
 * and Rel tags in the base mapper's key table, so that table is ready before Load runs.
 * ReadAttributes copies the element's attributes onto the master. The Load methods fill the page
 * sheet, the icon text and the relationship id; the page sheet goes through a nested mapper that
 * shares the same XmlHelper.
 */
using com.aspose.visio.system.xmldom;
using com.aspose.visio;
using Aspose.Diagram;

namespace Aspose.Diagram
{
    using global::Aspose.Diagram;

    internal class MasterMapperVsdx : XmlMapper
    {
        #region Fields

        Master m_Master;

        Diagram m_diagram;

        #endregion

        #region Constructor

        public MasterMapperVsdx(Diagram diagram, Master master, XmlHelper xmlHelper)
            : base(master.MyElement, xmlHelper)
        {
            this.m_Master = master;
            this.m_diagram = diagram;
            this.FillKeyFunc();
        }
        #endregion

        #region Methods

        protected override void ReadAttributes()
        {
            // Each read passes the master's current value to GetAttribute as the fallback.
            this.m_Master.ID = this.GetXmlHelper().GetAttribute(VisXmlTags.Id, this.m_Master.ID);
            this.m_Master.BaseID = this.GetXmlHelper().GetAttribute(OleXmlTags.BaseId, this.m_Master.BaseID);
            this.m_Master.UniqueID = this.GetXmlHelper().GetAttribute(OleXmlTags.UniqueId, this.m_Master.UniqueID);
            this.m_Master.MatchByName = this.GetXmlHelper().GetAttribute(OleXmlTags.MatchByName, this.m_Master.MatchByName);
            this.m_Master.Name = this.GetXmlHelper().GetAttribute(VisXmlTags.Name, this.m_Master.Name);
            this.m_Master.NameU = this.GetXmlHelper().GetAttribute(OleXmlTags.nameu, this.m_Master.NameU);
            // IconSize and AlignName are enums, so they pass through GetAttribute as int and are
            // cast back to their enum types.
            this.m_Master.IconSize = (IconSizeValue)this.GetXmlHelper().GetAttribute(VisXmlTags.IconSize, (int)this.m_Master.IconSize);
            this.m_Master.PatternFlags = this.GetXmlHelper().GetAttribute(VisXmlTags.PatternFlags, this.m_Master.PatternFlags);
            this.m_Master.Prompt = this.GetXmlHelper().GetAttribute(VisXmlTags.Prompt, this.m_Master.Prompt);
            this.m_Master.Hidden = this.GetXmlHelper().GetAttribute(VisXmlTags.Hidden, this.m_Master.Hidden);
            this.m_Master.IconUpdate = this.GetXmlHelper().GetAttribute(VisXmlTags.IconUpdate, this.m_Master.IconUpdate);
            this.m_Master.AlignName = (AlignNameValue)this.GetXmlHelper().GetAttribute(VisXmlTags.AlignName, (int)this.m_Master.AlignName);
            this.m_Master.RelID = this.GetXmlHelper().GetAttribute(VisXmlTags.RelId, this.m_Master.RelID);
        }

        protected void FillKeyFunc()
        {
            this.GetKeyFunc().Add(VisXmlTags.PageSheet, new DelegateHandle(this, VisXmlTags.PageSheet));
            this.GetKeyFunc().Add(VisXmlTags.Icon, new DelegateHandle(this, VisXmlTags.Icon));
            this.GetKeyFunc().Add(VisXmlTags.Rel, new DelegateHandle(this, VisXmlTags.Rel));
        }

        public void LoadPageSheet()
        {
            // The nested mapper writes into the master's own PageSheet object and reads from the
            // same XmlHelper.
            PageSheetMapperVsdx mapper = new PageSheetMapperVsdx(this.m_diagram, this.m_Master.PageSheet, this.GetXmlHelper());
            mapper.Load();
        }
        public void LoadIcon()
        {
            this.m_Master.Icon = this.GetXmlHelper().ReadNodeText();
        }

        public void LoadRelId()
        {
            // The fallback here is an empty string rather than the current RelID, so this call
            // overwrites RelID whatever ReadAttributes stored.
            this.m_Master.RelID = this.GetXmlHelper().GetAttribute(OleXmlTags.r_id, string.Empty);
        }
        #endregion
    }
}
