/*
 * Per-sheet import state: package paths, relationships keyed by id, relationship ids for drawings
 * and backgrounds, and pending drawing and object records. Later lookups match these records and
 * may remove them. GetCompatExt, GetGraphicObject and GetImpObject link a shape found in one part
 * of the sheet to data collected from another, matching by shape id or name.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using Aspose.Cells.Except;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpWorksheet
    {
        
        /// <summary>
        /// Part name, its relationships part and its folder, in that order, when filled by
        /// DataImpWhole.
        /// </summary>
        internal string[] Entries;

        internal int LocalSheetId;

        internal string SheetId;

        internal string RId;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet Worksheet;
        internal Hashtable RelationsMap;

        internal string LegacyDrawingRid;

        internal string LegacyDrawingHFRid;

        internal string DrawingRid;

        internal string BgPictureRid;

        internal string PageSetupRid;

        internal ArrayList SliceRels = null;
        internal ArrayList TimelineRels = null;

        internal Hashtable Timelines = new Hashtable();
        internal Hashtable CustProperties;
        internal LongArrayList _picInCells = new LongArrayList(8);

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal DataImpWhole ImpData = null;

        //compatExt or Drawing
        internal ArrayList CompatExtList = new ArrayList();
        //oleObject
        internal ArrayList GraphicObjectList = new ArrayList();
        //control
        internal Hashtable ImpObjects = new Hashtable();


        internal DataImpWorksheet(DataImpWhole impData, Worksheet sheet)
        {

            ImpData = impData;
            this.Worksheet = sheet;
        }
        /// <summary>
        /// Uses the first comments relationship met while enumerating the Hashtable, whose order is
        /// unspecified. A rooted target is returned as is; otherwise "xl/" is prefixed after
        /// dropping one leading "../", so "../comments1.xml" and "comments1.xml" both become
        /// "xl/comments1.xml".
        /// </summary>
        internal string GetCommentsFilePath()
        {
            if (RelationsMap == null || RelationsMap.Count == 0)
            {
                return null;
            }
            System.Collections.IEnumerator en = RelationsMap.Values.GetEnumerator();
            string target;
            while (en.MoveNext())
            {
                DataRelationship relInfo = (DataRelationship)en.Current;
                switch (relInfo.Type)
                {
                    case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments":
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/comments":
                        target = relInfo.Target;
                        // An empty target ends the search with null instead of trying other
                        // relationships.
                        if (target == null || target == "")
                        {
                            return null;
                        }
                        if (target[0] == '/')
                        {
                            return target;
                        }
                        else
                        {
                            return "xl/" + (target.StartsWith("../") ? target.Substring(3) : target);
                        }
                }
            }
            return null;
        }



        internal string GetRelTarget(string rid)
        {
            // Null for a null id, a missing map or an unknown id.
            if (rid == null || RelationsMap == null || RelationsMap.ContainsKey(rid) == false)
            {
                return null;
            }
            else
            {
                DataRelationship dataRelationship = (DataRelationship)RelationsMap[rid];
                return dataRelationship.Target;
            }
        }

        internal DataRelationship GetRelInfo(string rid)
        {
            // Unlike GetRelTarget, this does not check RelationsMap for null, so the map must be
            // loaded before calling.
            if (rid == null || RelationsMap.ContainsKey(rid) == false)
            {
                return null;
            }
            else
            {
                DataRelationship dataRelationship = (DataRelationship)RelationsMap[rid];
                return dataRelationship;
            }
        }

        internal DataImpOneDrawingShape GetCompatExt(string id, string spid, bool remove)
        {
            for (int i = 0; i < CompatExtList.Count; i++)
            {
                //ign null==null
                DataImpOneDrawingShape item = (DataImpOneDrawingShape)CompatExtList[i];
                // A null id or spid skips its comparison, so a null argument never matches a
                // record whose CompatExtSpId is null. Only the first match is returned or removed.
                if ((id != null && item.CompatExtSpId == id)
                    //ign null==null
                    || (spid != null && item.CompatExtSpId == spid))
                {
                    // An id of the form "_s" plus digits also records the digits as the object's
                    // ShapeId, so "_s1025" sets "1025".
                    if (!string.IsNullOrEmpty(id)
                        && item.ImpObject != null
                        && id[0] == '_' && id[1] == 's')
                    {
                        string shapeId = id.Substring(2);
                        if (NumberHelper.IsSimpleUnsignedInt(shapeId))
                        {
                            item.ImpObject.ShapeId = shapeId;
                        }
                    }

                    if (remove)
                    {
                        CompatExtList.RemoveAt(i);
                    }
                    return item;
                }
            }
            return null;
        }

        internal DataImpOneDrawingShape GetGraphicObject(string id, string spid, bool remove)
        {
            for (int i = 0; i < GraphicObjectList.Count; i++)
            {
                //ign null==null
                DataImpOneDrawingShape item = (DataImpOneDrawingShape)GraphicObjectList[i];
                string tmpOleSpid = item.LegacyDrawingSpId;
                // Matches on LegacyDrawingSpId with the same null rules and first-match behaviour
                // as GetCompatExt.
                if ((id != null && tmpOleSpid == id)
                    //ign null==null
                    || (spid != null && tmpOleSpid == spid))
                {
                    if (remove)
                    {
                        GraphicObjectList.RemoveAt(i);
                    }
                    return item;
                }
            }
            return null;
        }

        internal DataImpObject GetImpObject(string id, string spid)
        {
            DataImpObject impObject = null;
            // The spid key is tried first, then id as a key. Last, for ids not starting with '_',
            // the values are scanned for an object whose Name equals id, and the first hit in the
            // table's unspecified order wins.
            if (spid != null)
            {
                impObject = (DataImpObject)ImpObjects[spid];
            }
            if (impObject == null && id != null)
            {
                impObject = (DataImpObject)ImpObjects[id];
                //the following is the OleObject in Blob Field
                if (impObject == null
                    && id.Length > 0 && id[0] != '_')
                {
                    foreach (DataImpObject obj2 in ImpObjects.Values)
                    {
                        if (obj2.Name == id)
                        {
                            impObject = obj2;
                            break;
                        }
                    }
                }

            }
            return impObject;
        }
    }
}
