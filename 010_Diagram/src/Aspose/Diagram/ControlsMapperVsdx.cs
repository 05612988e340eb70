/*
 * Loads a VSDX Controls section into a ControlCollection through path-keyed handlers. Each
 * "Control" element creates a new Control, reads its name and adds it to the collection. Child
 * handlers then fill the cells of that current control, so they rely on NewControl having run
 * first.
 */
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Diagram
{
    /// <summary>
    /// Describes mapper for Controls element.
    /// </summary>
    internal class ControlsMapperVsdx : SectionMapperVsdx
    {
        private ControlCollection m_Controls;
        /// <summary>
        /// The control being filled; NewControl replaces it and every Load method writes into it.
        /// </summary>
        private Control m_Control;

        #region Constructors
        public ControlsMapperVsdx(XmlElement parentNode, ControlCollection controls, XmlHelper xmlHelper) :
            base(parentNode, xmlHelper)
        {
            m_Controls = controls;

            FillKeyFunc();
        }
        #endregion

        #region MapperTreeNodeVsdx

        protected void FillKeyFunc()
        {
            m_KeyFunc
                .Add("Control", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, NewControl))
                .Add("Control/X", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadX))
                .Add("Control/Y", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadY))
                .Add("Control/XDyn", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadXDyn))
                .Add("Control/YDyn", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadYDyn))
                .Add("Control/XCon", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadXCon))
                .Add("Control/YCon", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadYCon))
                .Add("Control/CanGlue", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadCanGlue))
                .Add("Control/Prompt", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadPrompt));
        }

        #endregion

        // = = = = = = = = = = Definitions of key functions for Control element = = = = = = = = = =
        #region

        public void NewControl()
        {
            // Unlike connections, there is no lookup by index, so every Control element adds a new
            // entry.
            m_Control = new Control(GetMother());

            m_Control.Name = XmlHelperVsdx.GetAttributeStr("N", m_Control.Name);
            // Name and NameU both come from the "N" attribute, and the current value is passed as
            // the fallback.
            m_Control.NameU = XmlHelperVsdx.GetAttributeStr("N", m_Control.NameU);

            // ID is whatever Add returns plus one; for example, a return of 0 gives ID 1.
            m_Control.ID = m_Controls.Add(m_Control) + 1;
        }

        public void LoadX()
        {
            LoadU(m_Control.X);
        }

        public void LoadY()
        {
            LoadU(m_Control.Y);
        }

        public void LoadXDyn()
        {
            LoadU(m_Control.XDyn);
        }

        public void LoadYDyn()
        {
            LoadU(m_Control.YDyn);
        }

        public void LoadXCon()
        {
            // The Ufe part is loaded first, and the numeric value is then taken from the node as a
            // double.
            LoadU(m_Control.XCon.Ufe);
            // Casting a double to the enum truncates toward zero, so 1.7 becomes value 1.
            m_Control.XCon.Value = (ConValue)XmlHelperVsdx.GetNodeDouble();
        }

        public void LoadYCon()
        {
            LoadU(m_Control.YCon.Ufe);
            // Same handling as XCon: Ufe first, then the node's double is truncated into ConValue.
            m_Control.YCon.Value = (ConValue)XmlHelperVsdx.GetNodeDouble();
        }

        public void LoadCanGlue()
        {
            LoadU(m_Control.CanGlue);
        }

        public void LoadPrompt()
        {
            LoadU(m_Control.Prompt);
        }

        #endregion
    }
}
