/*
 * Serializes web extension data into Office webextension XML parts. ExpWebExtension writes one
 * we:webextension document for a single WebExtension: its primary reference, alternate references,
 * properties, bindings and snapshot, in that order. ExpWebExtensionTaskPane writes one
 * wetp:taskpanes document with an entry per task pane from the workbook's worksheet collection.
 * Both take the relationships namespace URI from the DataExpWhole's SchemasHelper. Relationship
 * ids come from outside these writers: the snapshot id through the constructor and each pane's id
 * from the pane itself.
 */
#pragma warning disable CS8618, CS8603, CS8602, CS8600, CS8625, CS8618, CS8604, CS8622, CS8619, CS0105, CS0168, CS0162, CS0109, CS0472, CS0200, CS0464, CS0219, CS0169, CS0135
#region Namespaces

using System;

using Aspose.Cells.Xml;
using Aspose.Cells.WebExtensions;
#endregion

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Writes the part for one web extension, reading everything from the WebExtension and snapshot
    /// id it was given.
    /// </summary>
    internal class ExpWebExtension : EntryWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] private DataExpWhole _expData;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] private WebExtension _webExtension;
        /// <summary>
        /// Relationship id of the snapshot part; when null the snapshot element is still written,
        /// but without r:embed.
        /// </summary>
        private string _snapshotRid;

        internal ExpWebExtension(DataExpWhole dataExpWhole, WebExtension webExtension, string snapshotRid)
        {
            this._expData = dataExpWhole;
            this._webExtension = webExtension;
            this._snapshotRid = snapshotRid;
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("we:webextension");
            writer.WriteAttributeString("xmlns:we", "http://schemas.microsoft.com/office/webextensions/webextension/2010/11");
            // The Id is wrapped in braces, so an Id of ABC is written as {ABC}, and an Id that
            // already has braces ends up with doubled braces.
            writer.WriteAttributeString("id", "{" + _webExtension.Id + "}");
            // Declares the r prefix that the snapshot's r:embed attribute relies on.
            writer.WriteAttributeString("xmlns:r", _expData.SchemasHelper.Relationships);
            // These calls emit the children in the order of the webextension schema sequence, so
            // reordering them would put elements out of sequence.
            WriteReference(writer, _webExtension.Reference);
            WriteAlterReference(writer);
            WriteProperties(writer);
            WriteBindings(writer);
            WriteSnapShot(writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Shared by the primary reference and every alternate reference; all four attributes are
        /// written each time.
        /// </summary>
        private void WriteReference(XmlTextWriter writer, WebExtensionReference r)
        {
            writer.WriteStartElement("we:reference");
            writer.WriteAttributeString("id", r.Id);
            writer.WriteAttributeString("version", r.Version);
            writer.WriteAttributeString("store", r.StoreName);
            writer.WriteAttributeString("storeType", ToStoreType(r.StoreType));
            writer.WriteEndElement();
        }

        /// <summary>
        /// FileSystem is written with a lower-case s as Filesystem, and any value not listed falls
        /// back to SPCatalog instead of throwing.
        /// </summary>
        private static string ToStoreType(WebExtensionStoreType storeType)
        {
            switch (storeType)
            {
                case WebExtensionStoreType.OMEX:
                    return "OMEX";
                case WebExtensionStoreType.SPCatalog:
                    return "SPCatalog";
                case WebExtensionStoreType.SPApp:
                    return "SPApp";
                case WebExtensionStoreType.Exchange:
                    return "Exchange";
                case WebExtensionStoreType.FileSystem:
                    return "Filesystem";
                case WebExtensionStoreType.Registry:
                    return "Registry";
                case WebExtensionStoreType.ExCatalog:
                    return "ExCatalog";
                default:
                    return "SPCatalog";
            }
        }

        /// <summary>
        /// The container element is written even when the list is null or empty, giving an empty
        /// we:alternateReferences element.
        /// </summary>
        private void WriteAlterReference(XmlTextWriter writer)
        {
            writer.WriteStartElement("we:alternateReferences");
            if (_webExtension._alterReferences != null)
            {
                foreach (WebExtensionReference r in _webExtension._alterReferences)
                {
                    WriteReference(writer, r);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// As with alternate references, a null or empty list still yields an empty we:properties
        /// element.
        /// </summary>
        private void WriteProperties(XmlTextWriter writer)
        {
            writer.WriteStartElement("we:properties");
            if (_webExtension._properties != null)
            {
                foreach (WebExtensionProperty p in _webExtension._properties)
                {
                    writer.WriteStartElement("we:property");
                    writer.WriteAttributeString("name", p.Name);
                    writer.WriteAttributeString("value", p.Value);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each binding is written with id, type and appref; a null list yields an empty
        /// we:bindings element.
        /// </summary>
        private void WriteBindings(XmlTextWriter writer)
        {
            writer.WriteStartElement("we:bindings");
            if (_webExtension._bindings != null)
            {
                foreach (WebExtensionBinding b in _webExtension._bindings)
                {
                    writer.WriteStartElement("we:binding");
                    writer.WriteAttributeString("id", b.Id);
                    writer.WriteAttributeString("type", b.Type);
                    writer.WriteAttributeString("appref", b._appref);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        private void WriteSnapShot(XmlTextWriter writer)
        {
            // The snapshot element is always present; it only gets an r:embed when a relationship id
            // was supplied.
            writer.WriteStartElement("we:snapshot");
            if(_snapshotRid != null)
            {
                writer.WriteAttributeString("r:embed", _snapshotRid);
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes the single task panes part that lists every task pane of the workbook.
    /// </summary>
    internal class ExpWebExtensionTaskPane : EntryWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] private DataExpWhole expData;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember] private WebExtensionTaskPaneCollection _taskPanes;

        internal ExpWebExtensionTaskPane(DataExpWhole expData)
        {
            this.expData = expData;
            // Keeps the worksheet collection's task pane list itself, so Write enumerates whatever
            // panes it holds at that time.
            _taskPanes = expData.Workbook.Worksheets._TaskPanes;
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("wetp:taskpanes");
            writer.WriteAttributeString("xmlns:wetp", "http://schemas.microsoft.com/office/webextensions/taskpanes/2010/11");
            writer.WriteAttributeString("xmlns:r", expData.SchemasHelper.Relationships);
            // An empty collection produces a taskpanes root with no children.
            foreach (WebExtensionTaskPane webExtensionTaskPane in _taskPanes)
            {
                WriteTaskPane(webExtensionTaskPane, writer);
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Only this writer flushes after ending the document; ExpWebExtension leaves flushing
            // to its caller.
            writer.Flush();
        }

        private void WriteTaskPane(WebExtensionTaskPane taskPane, XmlTextWriter writer) 
        {
            writer.WriteStartElement("wetp:taskpane");
            writer.WriteAttributeString("dockstate", taskPane.DockState);
            // Visibility is written as 1 or 0 instead of true or false.
            writer.WriteAttributeString("visibility", taskPane.IsVisible ? "1" : "0");
            // Width and row are converted through OpenXMLUtil.CvtToString instead of the default
            // ToString.
            writer.WriteAttributeString("width", OpenXMLUtil.CvtToString(taskPane.Width));
            writer.WriteAttributeString("row", OpenXMLUtil.CvtToString(taskPane.Row));
            // The locked attribute is left out when the pane is unlocked rather than written as 0.
            if (taskPane.IsLocked) 
            {
                writer.WriteAttributeString("locked", "1");
            }
            // A pane with no relationship id is written without a webextensionref child, so it is
            // not linked to any web extension part.
            if (taskPane._webExtRelId != null) 
            {
                writer.WriteStartElement("wetp:webextensionref");
                writer.WriteAttributeString("r:id", taskPane._webExtRelId);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

    }
}
