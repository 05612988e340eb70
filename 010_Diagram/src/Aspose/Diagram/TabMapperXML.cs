/*
 * Maps a Tab's XML element to and from its Tab object. FillKeyFunc pairs each child tag with a
 * loader and a saver, and ReadAttributes and SaveAttributes handle the IX and Del attributes. The
 * Load and Save methods move each cell between the XML helper and the Tab given to the
 * constructor, which is the only state they share.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class TabMapperXML : StorageMapperXML
    {
        #region Fields

        private Tab m_Tab;

        #endregion

        #region Constructors

        /// <summary>
        /// The base is built from tab.Element, so a null tab throws before the field is set.
        /// </summary>
        public TabMapperXML(Tab tab, XmlHelper xmlHelper)
            : base(tab.Element, xmlHelper)
        {
            m_Tab = tab;
        }

        #endregion

        #region Methods

        protected override void FillKeyFunc()
        {
            // Slot 0 of each array is the loader and slot 1 the saver, which is the index
            // TextMapperXML uses to call a loader; the strings must match the public method names
            // below exactly.
            PropKeyMapperXML.Add(VisioConstants.TAG_POSITION, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadPosition"),
                new StorageMapperXML.KeyFunc(this, "SavePosition") });

            PropKeyMapperXML.Add(VisioConstants.TAG_ALIGNMENT, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadAlignment"),
                new StorageMapperXML.KeyFunc(this, "SaveAlignment") });

            PropKeyMapperXML.Add(VisioConstants.TAG_LEADER, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadLeader"),
                new StorageMapperXML.KeyFunc(this, "SaveLeader") });
        }


        protected override void ReadAttributes()
        {
            // The current value is passed as the fallback, so a missing IX or Del attribute leaves
            // the Tab as it was.
            m_Tab.IX = this.XmlHelper.GetInt(VisioConstants.TAG_IX, m_Tab.IX);
            m_Tab.Del = this.XmlHelper.GetBool(VisioConstants.TAG_DEL, m_Tab.Del);
        }

        protected override void SaveAttributes()
        {
            XmlPIWriter.WriteAttributeString(VisioConstants.TAG_IX, m_Tab.IX);
            XmlPIWriter.WriteAttributeString(VisioConstants.TAG_DEL, m_Tab.Del);
        }

        #region Loads

        public void LoadPosition()
        {
            Load(m_Tab.Position);
        }


        public void LoadAlignment()
        {
            // The ISet part is loaded first, then the integer is read and cast to AlignmentValue
            // with no range check, so an undefined number such as 99 is kept as is.
            Load(m_Tab.Alignment.ISet);
            m_Tab.Alignment.Value = (AlignmentValue)this.XmlHelper.GetInt();
        }


        public void LoadLeader()
        {
            Load(m_Tab.Leader);
        }


        #endregion


        #region Write

        public void SavePosition(string element)
        {
            Save(element, m_Tab.Position);
        }


        public void SaveAlignment(string element)
        {
            // Writes the same two parts back: the ISet part, then the enum as its underlying int.
            Save(element, m_Tab.Alignment.ISet, (int)m_Tab.Alignment.Value);
        }


        public void SaveLeader(string element)
        {
            Save(element, m_Tab.Leader);
        }

        #endregion

        #endregion  //Methods

    }
}
