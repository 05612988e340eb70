/*
 * Maps the ruler and grid settings of a RulerGrid to and from Visio XML. FillKeyFunc pairs each of
 * ten element names with a load handler and a save handler, and this class supplies all twenty as
 * public methods. Origin and spacing values go straight through the base XMLLoad and XMLSave
 * overloads. Density values carry a separate enum beside their Ufe, so their handlers also read or
 * write an integer. The Del flag is handled as an attribute by ReadAttributes and SaveAttributes,
 * apart from the element handlers.
 */
namespace Aspose.Diagram
{
    internal class RulerGridMapperXML : SettableDataMapperXML
    {
        private RulerGrid m_RulerGrid;

        /// <summary>
        /// The base is built from rulerGrid.Parent before the field is set, so a null rulerGrid
        /// throws here rather than later in a handler.
        /// </summary>
        public RulerGridMapperXML(RulerGrid rulerGrid, ASTONXMLElement xmlHelper)
            : base(rulerGrid.Parent, xmlHelper)
        {
            m_RulerGrid = rulerGrid;
        }

        protected override void FillKeyFunc()
        {
            // Handlers are given as method-name strings, so each string must match a public method
            // below exactly. Renaming a method without its string leaves that element unmapped.
            // Each array holds the loader first and the saver second.
            GetKeyFuncs().Add("XRulerDensity", new KeyHandler[] { new KeyHandler(this, "LoadXRulerDensity"), new KeyHandler(this, "SaveXRulerDensity") });
            GetKeyFuncs().Add("YRulerDensity", new KeyHandler[] { new KeyHandler(this, "LoadYRulerDensity"), new KeyHandler(this, "SaveYRulerDensity") });
            GetKeyFuncs().Add("XRulerOrigin", new KeyHandler[] { new KeyHandler(this, "LoadXRulerOrigin"), new KeyHandler(this, "SaveXRulerOrigin") });
            GetKeyFuncs().Add("YRulerOrigin", new KeyHandler[] { new KeyHandler(this, "LoadYRulerOrigin"), new KeyHandler(this, "SaveYRulerOrigin") });
            GetKeyFuncs().Add("XGridDensity", new KeyHandler[] { new KeyHandler(this, "LoadXGridDensity"), new KeyHandler(this, "SaveXGridDensity") });
            GetKeyFuncs().Add("YGridDensity", new KeyHandler[] { new KeyHandler(this, "LoadYGridDensity"), new KeyHandler(this, "SaveYGridDensity") });
            GetKeyFuncs().Add("XGridSpacing", new KeyHandler[] { new KeyHandler(this, "LoadXGridSpacing"), new KeyHandler(this, "SaveXGridSpacing") });
            GetKeyFuncs().Add("YGridSpacing", new KeyHandler[] { new KeyHandler(this, "LoadYGridSpacing"), new KeyHandler(this, "SaveYGridSpacing") });
            GetKeyFuncs().Add("XGridOrigin", new KeyHandler[] { new KeyHandler(this, "LoadXGridOrigin"), new KeyHandler(this, "SaveXGridOrigin") });
            GetKeyFuncs().Add("YGridOrigin", new KeyHandler[] { new KeyHandler(this, "LoadYGridOrigin"), new KeyHandler(this, "SaveYGridOrigin") });
        }

        protected override void ReadAttributes()
        {
            // The current Del is passed along with the tag, so a value set before loading goes
            // into the read.
            m_RulerGrid.Del = XmlHelper.GetBoolAttribute(VisioXMLTags.RulerGrid_Del, m_RulerGrid.Del);
        }

        protected override void SaveAttributes()
        {
            // Writes Del as an attribute whatever its value.
            XmlSaveHelper.SetAttribute(VisioXMLTags.RulerGrid_Del, m_RulerGrid.Del);
        }

        public void LoadXRulerDensity()
        {
            // The Ufe is filled first, then the node's integer is cast to RulerDensityValue. The
            // cast does not check the number, so an integer with no named member is stored as is.
            XMLLoad(m_RulerGrid.XRulerDensity.Ufe);
            m_RulerGrid.XRulerDensity.Value = (RulerDensityValue)XmlHelper.CurrentNodeValueInt32;
        }

        public void LoadYRulerDensity()
        {
            XMLLoad(m_RulerGrid.YRulerDensity.Ufe);
            // Same two steps as the X density, for the Y axis.
            m_RulerGrid.YRulerDensity.Value = (RulerDensityValue)XmlHelper.CurrentNodeValueInt32;
        }

        public void LoadXRulerOrigin()
        {
            // The origin needs no extra step, since it has no separate enum value.
            XMLLoad(m_RulerGrid.XRulerOrigin);
        }

        public void LoadYRulerOrigin()
        {
            XMLLoad(m_RulerGrid.YRulerOrigin);
        }

        public void LoadXGridDensity()
        {
            XMLLoad(m_RulerGrid.XGridDensity.Ufe);
            // Same as the ruler density, but the integer is cast to GridDensityValue.
            m_RulerGrid.XGridDensity.Value = (GridDensityValue)XmlHelper.CurrentNodeValueInt32;
        }

        public void LoadYGridDensity()
        {
            XMLLoad(m_RulerGrid.YGridDensity.Ufe);
            m_RulerGrid.YGridDensity.Value = (GridDensityValue)XmlHelper.CurrentNodeValueInt32;
        }

        public void LoadXGridSpacing()
        {
            // Spacing loads through the same overload as the origins.
            XMLLoad(m_RulerGrid.XGridSpacing);
        }

        public void LoadYGridSpacing()
        {
            XMLLoad(m_RulerGrid.YGridSpacing);
        }

        public void LoadXGridOrigin()
        {
            XMLLoad(m_RulerGrid.XGridOrigin);
        }

        public void LoadYGridOrigin()
        {
            XMLLoad(m_RulerGrid.YGridOrigin);
        }

        public void SaveXRulerDensity(string element)
        {
            // The enum is written as its underlying integer, the form the matching loader casts
            // back from.
            XMLSave(element, m_RulerGrid.XRulerDensity.Ufe, (int)m_RulerGrid.XRulerDensity.Value);
        }

        public void SaveYRulerDensity(string element)
        {
            XMLSave(element, m_RulerGrid.YRulerDensity.Ufe, (int)m_RulerGrid.YRulerDensity.Value);
        }

        public void SaveXRulerOrigin(string element)
        {
            XMLSave(element, m_RulerGrid.XRulerOrigin);
        }

        public void SaveYRulerOrigin(string element)
        {
            XMLSave(element, m_RulerGrid.YRulerOrigin);
        }

        public void SaveXGridDensity(string element)
        {
            // Writes the grid density as an integer, as the ruler density saver does.
            XMLSave(element, m_RulerGrid.XGridDensity.Ufe, (int)m_RulerGrid.XGridDensity.Value);
        }

        public void SaveYGridDensity(string element)
        {
            XMLSave(element, m_RulerGrid.YGridDensity.Ufe, (int)m_RulerGrid.YGridDensity.Value);
        }

        public void SaveXGridSpacing(string element)
        {
            // Spacing and origin savers pass only the element name and the value.
            XMLSave(element, m_RulerGrid.XGridSpacing);
        }

        public void SaveYGridSpacing(string element)
        {
            XMLSave(element, m_RulerGrid.YGridSpacing);
        }

        public void SaveXGridOrigin(string element)
        {
            XMLSave(element, m_RulerGrid.XGridOrigin);
        }

        public void SaveYGridOrigin(string element)
        {
            XMLSave(element, m_RulerGrid.YGridOrigin);
        }
    }
}
