/*
 * Loads a VSDX Connections section into a ConnectionCollection by registering one handler per
 * element path. The "Connection" handler picks an existing entry by its IX attribute or creates
 * and adds a new one. That entry becomes the current connection. The child-path handlers fill its
 * cells through LoadU. Every child handler dereferences the current connection, so a "Connection"
 * element must be handled before its children.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Diagram
{
    /// <summary>
    /// Describes mapper for Connections element.
    /// </summary>
    internal class ConnectionsMapperVsdx : SectionMapperVsdx
    {
        private ConnectionCollection m_Connections;
        /// <summary>
        /// The connection being filled; it stays null until NewConnection runs, and each Load
        /// method writes into it.
        /// </summary>
        private Connection m_Connection;

        #region Constructors
        public ConnectionsMapperVsdx(XmlElement parentNode, ConnectionCollection connections, XmlHelper xmlHelper) :
            base(parentNode, xmlHelper)
        {
            m_Connections = connections;

            // The key table is filled in the constructor, so every path is registered before
            // loading starts.
            FillKeyFunc();
        }
        #endregion

        #region MapperTreeNodeVsdx

        protected void FillKeyFunc()
        {
            m_KeyFunc
                .Add("Connection", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, NewConnection))
                .Add("Connection/X", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadX))
                .Add("Connection/Y", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadY))
                .Add("Connection/DirX", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDirX))
                .Add("Connection/DirY", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDirY))
                .Add("Connection/Type", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadType))
                .Add("Connection/AutoGen", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadAutoGen))
                .Add("Connection/Prompt", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadPrompt));
        }

        #endregion

        // = = = = = = = = = = Definitions of key functions for Connections element = = = = = = = = = =

        #region

        public void NewConnection()
        {
            // When IX is absent, int.MinValue is used both for the lookup and as the new
            // connection's IX.
            int id = XmlHelperVsdx.GetAttributeInt("IX", int.MinValue);
            // look for an existing Connection using the ID (zero-based index)
            // several ConnectionsVsdx elements can be with the same ID
            if (m_Connections.IsExist(id))
            {
                // Reusing the stored entry lets later elements with the same IX update one
                // connection instead of adding a duplicate.
                m_Connection = m_Connections[id];
            }
            else
            {
                // create a new Connection
                m_Connection = new Connection(GetMother());
                m_Connection.IX = id;
                m_Connections.Add(m_Connection);
            }

            // Name and NameU are both read from the same "N" attribute, and the current value is
            // passed as the fallback for each.
            m_Connection.Name = XmlHelperVsdx.GetAttributeStr("N", m_Connection.Name);
            m_Connection.NameU = XmlHelperVsdx.GetAttributeStr("N", m_Connection.NameU);
        }

        public void LoadX()
        {
            LoadU(m_Connection.X);
        }

        public void LoadY()
        {
            LoadU(m_Connection.Y);
        }

        public void LoadDirX()
        {
            LoadU(m_Connection.DirX);
        }

        public void LoadDirY()
        {
            LoadU(m_Connection.DirY);
        }

        public void LoadType()
        {
            // Type's Ufe part is filled through LoadU, separately from its enumerated Value read
            // below.
            LoadU(m_Connection.Type.Ufe);
            // The value is read from the "V" attribute and cast without a range
            // check, so an unknown number becomes an undeclared enum value.
            m_Connection.Type.Value = (TypeConnectionValue)XmlHelperVsdx.GetAttributeInt("V", int.MinValue);
        }

        public void LoadAutoGen()
        {
            LoadU(m_Connection.AutoGen);
        }

        public void LoadPrompt()
        {
            LoadU(m_Connection.Prompt);
        }

        #endregion
    }
}
