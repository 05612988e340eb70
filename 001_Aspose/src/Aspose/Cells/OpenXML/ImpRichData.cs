/*
 * Reads the rich-value parts of a spreadsheet package into one shared RichDataSetting. These parts
 * are structures (lists of typed keys), rich values that point at a structure by index, supporting
 * property bags, array data, image relationships, web images and type definitions. Each reader
 * enters the root with MoveToContent and Read, then loops over child elements with
 * MoveToNextElement and skips unknown ones whole. ReadRv sizes each value from the structure it
 * names, so the structure list it is given (_Structures or _SpbStructures) must be filled before
 * values or property bags are read. ReadArrayData and ReadValueRels open their own zip entries and
 * record them in ProcessedEntries.
 */
using Aspose.Cells.RichDatas;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXML
{
    internal class ImpRichData
    {
        /// <summary>
        /// Load context shared with the other importers; it supplies the Workbook and the
        /// ProcessedEntries table that marks entries as already read.
        /// </summary>
        DataImpWhole _impData;
        /// <summary>
        /// Target that every method fills; its lists are appended in document order, so an index
        /// found in the file equals a list position.
        /// </summary>
        RichDataSetting _richData;

        internal ImpRichData(DataImpWhole dataImpWhole, RichDataSetting richData)
        {
            this._impData = dataImpWhole;
            this._richData = richData;
        }

        /// <summary>
        /// For each "s" child, one structure is appended to the list passed in; any other child is
        /// skipped with its content.
        /// </summary>
        internal void ReadRdrichvaluestructures(XmlTextReader rdr, List<RichValueStructure> structures)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "s")
                {
                    ReadRdrichvaluestructure(rdr, structures);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// The structure is added before its keys are read, so its list position matches its order
        /// in the file even when it has no "k" children.
        /// </summary>
        internal void ReadRdrichvaluestructure(XmlTextReader rdr, List<RichValueStructure> structures)
        {
            string t = rdr.GetAttribute("t");
            RichValueStructure s = new RichValueStructure(t);
            structures.Add(s);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();

                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "k")
                    {
                        RichValueKey rvk = ReadRichValueKey(rdr);
                        s.Keys.Add(rvk);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Name and type come only from attributes; Skip then moves past the element and anything
        /// inside it.
        /// </summary>
        RichValueKey ReadRichValueKey(XmlTextReader rdr)
        {
            string n = rdr.GetAttribute("n");
            string t = rdr.GetAttribute("t");
            RichValueKey rvk = new RichValueKey(n, RichValueKey.ToValueType(t));
            rdr.Skip();
            return rvk;
        }

        /// <summary>
        /// Each "rv" becomes a RichValue appended to Values and resolved against _Structures; if
        /// those structures are not loaded yet, every value is left without ReadValues.
        /// </summary>
        internal void ReadRdrichvalues(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "rv")
                {
                    ReadRv(rdr, _richData.Values, _richData._Structures);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// spbArrays children fill _SpbArrayDatas and spbData children fill _SpbValues; both are
        /// optional.
        /// </summary>
        internal void ReadSupportingPropertyBags(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "spbArrays")
                {
                    ReadSpbArrays(rdr);
                }
                else if (rdr.LocalName == "spbData")
                {
                    ReadSpbData(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// An empty spbArrays element leaves _SpbArrayDatas as it was; a non-empty one replaces the
        /// list.
        /// </summary>
        void ReadSpbArrays(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                _richData._SpbArrayDatas = new List<RichSimpleData[]>();

                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "a")
                    {
                        // count defaults to 1 when absent, and a negative count is clamped to 0,
                        // which gives an array that stores no values.
                        int c = rdr.GetAttributeIntValue("count", null, 1);
                        if (c < 0)
                        {
                            c = 0;
                        }
                        RichSimpleData[] arr = new RichSimpleData[c];
                        _richData._SpbArrayDatas.Add(arr);

                        ReadSpbArray(rdr, arr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Values are stored by position. Extras beyond arr.Length are read but dropped, and
        /// missing ones leave null slots; for example, count="2" with three v children keeps only
        /// the first two.
        /// </summary>
        void ReadSpbArray(XmlTextReader rdr, RichSimpleData[] arr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                int i = 0;
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "v")
                    {
                        string space = rdr.GetAttribute("space");
                        string t = "d";
                        t = rdr.GetAttribute("t");
                        // Preserve is switched on only while this value is read and reset right
                        // after, so whitespace handling does not carry over to later elements.
                        rdr.Preserve = (space == "preserve");
                        string v = rdr.ReadStringElement();
                        rdr.Preserve = false;
                        RichValueValueType vt = RichValueKey.ToValueType(t);
                        RichSimpleData data = new RichSimpleData(vt, v);
                        if (i < arr.Length)
                        {
                            arr[i] = data;
                        }
                        i++;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Works like ReadSpbArrays, but each "spb" is parsed with ReadRv against _SpbStructures
        /// and appended to a fresh _SpbValues.
        /// </summary>
        void ReadSpbData(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                _richData._SpbValues = new List<RichValue>();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "spb")
                    {
                        ReadRv(rdr, _richData._SpbValues, _richData._SpbStructures);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Shared by rich values and property bags. The value is added with its raw structure index
        /// before that index is checked, so list positions stay aligned with file order even for
        /// bad entries.
        /// </summary>
        void ReadRv(XmlTextReader rdr, List<RichValue> values, List<RichValueStructure> _Structures)
        {
            RichValue value = new RichValue();
            int s = rdr.GetAttributeIntValue("s", null, 0);
            value.IndexOfStructure = s;
            values.Add(value);
            // s defaults to 0 when absent. If the element is empty or s is outside the structure
            // list, the content is skipped and ReadValues stays null.
            if (rdr.IsEmptyElement || s < 0 || s >= _Structures.Count)
            {
                rdr.Skip();
            }
            else
            {
                RichValueStructure vs = _Structures[s];
                // There is one slot per key of the structure, and v children fill the slots in
                // order, so the i-th v belongs to the i-th key; any extra v is dropped.
                value.ReadValues = new string[vs.Keys.Count];
                int i = 0;

                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "v")
                    {
                        string space = rdr.GetAttribute("space");
                        rdr.Preserve = (space == "preserve");
                        string v = rdr.ReadStringElement();
                        if (i < value.ReadValues.Length)
                        {
                            value.ReadValues[i] = v;
                        }
                        i++;
                        rdr.Preserve = false;
                    }
                    else if (rdr.LocalName == "fb")
                    {
                        // Slot 0 holds the t attribute and slot 1 the element text; a later fb
                        // replaces an earlier one.
                        string[] fb = new string[2];
                        fb[0] = rdr.GetAttribute("t");
                        fb[1] = rdr.ReadStringElement();
                        value.fb = fb;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the part named by fn relative to the workbook path, marks it processed, and
        /// replaces _arrayDatas with one array per "a" child.
        /// </summary>
        internal void ReadArrayData(ZipFile _zFile, string baseBookPath, string fn, int type)
        {
            string[] fns = OpenXMLUtil.GetXlEntryName(baseBookPath, fn, true);
            string refEN = fns[0];
            string relEN = fns[1];
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(_zFile, refEN, true);
            _impData.ProcessedEntries[refEN] = "";
            rdr.MoveToContent();
            rdr.Read();
            _richData._arrayDatas = new RichArrayDataCollection();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "a")
                {
                    ReadOneArrayData(rdr);

                }
                else rdr.Skip();
            }
            rdr.Close();
        }

        internal void ReadOneArrayData(XmlTextReader rdr)
        {
            // r and c default to 1, and negative values are clamped to 0. The array is added
            // before its content is read.
            int rows = rdr.GetAttributeIntValue("r", null, 1);
            int columns = rdr.GetAttributeIntValue("c", null, 1);
            if (rows < 0)
            {
                rows = 0;
            }
            if (columns < 0)
            {
                columns = 0;
            }
            RichSimpleData[,] arr = new RichSimpleData[rows, columns];
            _richData._arrayDatas.Add(arr);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                int row = 0;
                int column = 0;
                rdr.Read();

                // Cells fill row by row. column advances after every child, v or not, and wraps to
                // the next row at columns; with r=2 and c=2, four v children land at [0,0], [0,1],
                // [1,0] and [1,1].
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "v")
                    {
                        string t = "d";
                        t = rdr.GetAttribute("t");
                        RichValueValueType vt = RichValueKey.ToValueType(t);
                        string v = rdr.ReadString();
                        RichSimpleData data = new RichSimpleData(vt, v);
                        if (row < rows && column < columns)
                        {
                            arr[row, column] = data;
                        }
                    }
                    else
                    {
                        rdr.Skip();
                    }
                    column++;
                    if (column >= columns)
                    {
                        column = 0;
                        row++;
                    }
                    rdr.Skip();

                }
            }
        }

        /// <summary>
        /// Reads the part's relationships first, building a map from id to DataRelationship, then
        /// parses the part itself: type 0 as image relationships, type 1 as web images. Any other
        /// type reads nothing but still marks the part processed.
        /// </summary>
        internal void ReadValueRels(ZipFile _zFile, string baseBookPath, string fn, int type)
        {
            string[] fns = OpenXMLUtil.GetXlEntryName(baseBookPath, fn, true);
            string refEN = fns[0];
            string relEN = fns[1];
            XmlTextReader rdr = PalXmlStreamUtil.CreateXmlReader(_zFile, relEN, true);
            Hashtable map = new Hashtable();
            // If there is no relationships entry, map stays empty.
            if (rdr != null)
            {
                map = ImpRelationships.Read(rdr, _impData, _impData.Workbook, _zFile, fns[2], relEN);
                rdr.Close();
                _impData.ProcessedEntries[relEN] = "";
            }
            rdr = PalXmlStreamUtil.CreateXmlReader(_zFile, refEN, true);
            _impData.ProcessedEntries[refEN] = "";
            if (rdr != null)
            {
                switch (type)
                {
                    case 0:
                        ReadRichValueRel(rdr, map);
                        break;
                    case 1:
                        ReadRdRichValueWebImage(rdr, map);
                        break;
                }
                rdr.Close();
            }
        }

        /// <summary>
        /// Each "rel" appends its relationship's image index to LocalImagePool, so pool position
        /// equals rel order.
        /// </summary>
        internal void ReadRichValueRel(XmlTextReader rdr, Hashtable map)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "rel")
                {
                    var id = rdr.GetAttribute("id", "r");
                    var dr = (DataRelationship)map[id];
                    int imageIndex = dr.GetRefImageIndex(true);
                    _richData.LocalImagePool.Add(imageIndex);

                }
                rdr.Skip();
            }
        }

        /// <summary>
        /// A "global" child is stored as an unnamed definition holding its inner XML; "types" holds
        /// named definitions. Both append to TypeDefinitions.
        /// </summary>
        internal void ReadRdRichValueTypes(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                switch (rdr.LocalName)
                {
                    case "global":
                        var gt = new RichValueTypeDefinition();
                        // No Skip follows here; the loop relies on ReadInnerXml to move past the
                        // element.
                        gt.Data = rdr.ReadInnerXml();
                        _richData.TypeDefinitions.Add(gt);
                        break;
                    case "types":
                        ReadRdRichValueType(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        internal void ReadRdRichValueType(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "type")
                {
                    string n = rdr.GetAttribute("name");
                    var t = new RichValueTypeDefinition();
                    t.Name = n;
                    t.Data = rdr.ReadInnerXml();
                    _richData.TypeDefinitions.Add(t);
                }
                else rdr.Skip();
            }
        }

        internal void ReadRdRichValueWebImage(XmlTextReader rdr, Hashtable map)
        {
            rdr.MoveToContent();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "webImageSrd")
                {
                    ReadWebImageSrd(rdr, map);
                }
                else rdr.Skip();
            }
        }

        void ReadWebImageSrd(XmlTextReader rdr, Hashtable map)
        {
            // The image is added before its content is read, so WebImagePool index matches file
            // order even for empty elements.
            RichWebImage wi = new RichWebImage();
            _richData.WebImagePool.Add(wi);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                // address and moreImagesAddress take relationship targets, while blip becomes an
                // image index. Each child is then skipped.
                switch (rdr.LocalName)
                {
                    case "address":
                        wi.address = ((DataRelationship)map[rdr.GetAttribute("id", "r")]).Target;
                        break;
                    case "moreImagesAddress":
                        wi.moreImagesAddress = ((DataRelationship)map[rdr.GetAttribute("id", "r")]).Target;
                        break;
                    case "blip":
                        wi._RefImageIndex = ((DataRelationship)map[rdr.GetAttribute("id", "r")]).GetRefImageIndex(true);
                        break;
                }
                rdr.Skip();
            }
        }
    }
}
