using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace KHDocFolderTree
{
    public enum DocFolderMaintenanceMode
    {
        View = 0
    }

    /// <summary>One folder of a case's document-folder tree.</summary>
    public class DocFolder
    {
        public int id { get; set; }
        public int parentid { get; set; }
        public string name { get; set; }
        public string path { get; set; }
    }

    /// <summary>
    /// The KH document-folder tree of a case. The folders come from the host through GetTreeView as
    /// a DataSet whose first table has the columns id (int), parentid (int, 0 for a top folder) and
    /// name. In single-select mode picking a folder raises SelectedFolderChanged; with check boxes
    /// (FileSharingEnabled) the ticked folders are kept in MultiSelect as
    /// &lt;folders&gt;&lt;folder id=".." name=".."/&gt;&lt;/folders&gt; and MultiSelectChanged is raised.
    /// </summary>
    public class DocFolderControl : UserControl
    {
        public delegate void GetTreeViewEventHandler(DocFolderMaintenanceMode MaintenanceMode, string sKey, int iFolderID, ref DataSet oDS);
        public delegate void SelectedFolderChangedEventHandler(int FolderID, string FolderName, string FolderPath);
        public delegate void MultiSelectChangedEventHandler();

        public event GetTreeViewEventHandler GetTreeView;
        public event SelectedFolderChangedEventHandler SelectedFolderChanged;
        public event MultiSelectChangedEventHandler MultiSelectChanged;

        private readonly TreeView moTree = new TreeView();
        private readonly Dictionary<int, TreeViewItem> moItems = new Dictionary<int, TreeViewItem>();
        private readonly HashSet<int> moTicked = new HashSet<int>();

        public DocFolderControl()
        {
            Content = moTree;
            moTree.SelectedItemChanged += Tree_SelectedItemChanged;
        }

        /// <summary>The case whose folders are shown.</summary>
        public string KeyValue { get; set; }

        /// <summary>The folder the tree is asked for (0 for the whole tree).</summary>
        public int FolderID { get; set; }

        /// <summary>Shows a check box on each folder so several can be chosen.</summary>
        public bool FileSharingEnabled { get; set; }

        public DocFolder SelectedFolder
        {
            get { return (moTree.SelectedItem as TreeViewItem)?.Tag as DocFolder; }
        }

        public XmlDocument MultiSelect
        {
            get
            {
                var oXml = new XmlDocument();
                XmlElement oRoot = oXml.CreateElement("folders");
                oXml.AppendChild(oRoot);
                foreach (int nId in moTicked)
                {
                    DocFolder oFolder = (DocFolder)moItems[nId].Tag;
                    XmlElement oItem = oXml.CreateElement("folder");
                    oItem.SetAttribute("id", oFolder.id.ToString());
                    oItem.SetAttribute("name", oFolder.name);
                    oRoot.AppendChild(oItem);
                }
                return oXml;
            }
        }

        public void ReloadTreeview()
        {
            DataSet oDS = null;
            GetTreeView?.Invoke(DocFolderMaintenanceMode.View, KeyValue, FolderID, ref oDS);
            moTree.Items.Clear();
            moItems.Clear();
            moTicked.Clear();
            if (oDS == null || oDS.Tables.Count == 0)
                return;
            var oPending = new List<DocFolder>();
            foreach (DataRow oRow in oDS.Tables[0].Rows)
            {
                oPending.Add(new DocFolder
                {
                    id = System.Convert.ToInt32(oRow["id"]),
                    parentid = oRow["parentid"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(oRow["parentid"]),
                    name = System.Convert.ToString(oRow["name"])
                });
            }
            // Parents are placed before their children; a folder whose parent is missing goes to the top.
            bool bPlaced = true;
            while (oPending.Count > 0 && bPlaced)
            {
                bPlaced = false;
                foreach (DocFolder oFolder in oPending.ToArray())
                {
                    TreeViewItem oParent = null;
                    if (oFolder.parentid != 0 && !moItems.TryGetValue(oFolder.parentid, out oParent) && oPending.Exists(f => f.id == oFolder.parentid))
                        continue;
                    oFolder.path = oParent == null ? oFolder.name : ((DocFolder)oParent.Tag).path + "\\" + oFolder.name;
                    TreeViewItem oItem = NewItem(oFolder);
                    if (oParent == null)
                        moTree.Items.Add(oItem);
                    else
                        oParent.Items.Add(oItem);
                    moItems[oFolder.id] = oItem;
                    oPending.Remove(oFolder);
                    bPlaced = true;
                }
            }
        }

        public void SelectFolderId(int nFolderID)
        {
            TreeViewItem oItem;
            if (!moItems.TryGetValue(nFolderID, out oItem))
                return;
            for (var oParent = oItem.Parent as TreeViewItem; oParent != null; oParent = oParent.Parent as TreeViewItem)
                oParent.IsExpanded = true;
            oItem.IsSelected = true;
        }

        private TreeViewItem NewItem(DocFolder oFolder)
        {
            var oItem = new TreeViewItem { Tag = oFolder };
            if (FileSharingEnabled)
            {
                var oCheck = new CheckBox { Content = oFolder.name };
                oCheck.Checked += (s, e) => Tick(oFolder.id, true);
                oCheck.Unchecked += (s, e) => Tick(oFolder.id, false);
                oItem.Header = oCheck;
            }
            else
                oItem.Header = oFolder.name;
            return oItem;
        }

        private void Tick(int nId, bool bOn)
        {
            if (bOn)
                moTicked.Add(nId);
            else
                moTicked.Remove(nId);
            MultiSelectChanged?.Invoke();
        }

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DocFolder oFolder = SelectedFolder;
            if (oFolder != null)
                SelectedFolderChanged?.Invoke(oFolder.id, oFolder.name, oFolder.path);
        }
    }
}
