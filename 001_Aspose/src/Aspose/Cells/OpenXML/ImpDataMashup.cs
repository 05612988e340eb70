/*
 * Finds the first custom XML part whose root element is DataMashup, base64-decodes its text and
 * splits the binary result into length-prefixed blocks. The package block is a zip whose
 * /Formulas/Section1.m text is parsed line by line into query, parameter and function formulas.
 * The metadata block is XML whose Item elements attach metadata entries to those formulas and
 * describe a group tree. Read runs the steps in a fixed order, sharing state through the fields:
 * ParseQdeef fills the byte blocks, ParsePackage builds the formula collection,
 * ParseLocalPackageMetadataFile builds rootGroup and groups, and SortFormulasByGroup reorders the
 * collection by group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Cells.QueryTables;
using Aspose.Cells.Zip;
using Aspose.Cells.Markup;
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    internal class ImpDataMashup
    {

        /// <summary>
        /// Workbook whose m_CustomXmlParts are scanned by Read.
        /// </summary>
        [CXXRawPointerMember]
        private Workbook workbook;
        /// <summary>
        /// Result being built. Read creates it for the matching part, and every later step reads or
        /// fills its byte blocks and formula collection.
        /// </summary>
        private Aspose.Cells.QueryTables.DataMashup _MashupData;
        /// <summary>
        /// Points to the same collection that ParsePackage assigns to
        /// _MashupData._PowerQueryFormulas. SortFormulasByGroup later gives _MashupData a new
        /// collection but leaves this field on the old one.
        /// </summary>
        private Aspose.Cells.QueryTables.PowerQueryFormulaCollection _PowerQueryFormulas;

        /// <summary>
        /// Top of the group tree built by InitGroups. Groups without a parent hang directly under
        /// it, and formulas with no group id, or an id not in groups, are collected in its own
        /// formula list.
        /// </summary>
        QueryFormulaGroup rootGroup;
        /// <summary>
        /// Maps "s" followed by a group's GUID string to its QueryFormulaGroup. ReadStableEntries
        /// stores QueryGroupID values that are later looked up here, so a lookup succeeds only when
        /// that value has this same form.
        /// </summary>
        Hashtable groups;
        internal ImpDataMashup(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// Scans the parts in order and returns the first that parses as a data mashup. Parts with
        /// null data, a first character other than '&lt;', or a different root element name are
        /// skipped. Returns null when there are no parts or none match.
        /// </summary>
        internal DataMashup Read()
        {
            Aspose.Cells.Markup.CustomXmlPartCollection parts = workbook.m_CustomXmlParts;
            if (parts == null)
            {
                return null;
            }
            for (int i = 0; i < parts.Count; i++)
            {
                Aspose.Cells.Markup.CustomXmlPart part = parts[i];
                byte[] data = part.Data;
                if (data == null)
                {
                    continue;
                }
                #region MyRegion
                using (MemoryStream ms = new MemoryStream(data))
                {
                    StreamReader sr = new StreamReader(ms);
                    XmlTextReader xmlReader = new XmlTextReader(ms);
                    // Checks the reader's first buffered character so that non-XML payloads are
                    // skipped before any parsing is attempted.
                    if (xmlReader.chars[0] != '<')
                    {
                        continue;
                    }
                    // Moves to the root element so that its LocalName and attributes can be read.
                    xmlReader.MoveToContent();
                    if (xmlReader.LocalName != "DataMashup")
                        continue;
                    _MashupData = new DataMashup();
                    _MashupData.id = xmlReader.GetAttribute("id", null);
                    _MashupData.sqmid = xmlReader.GetAttribute("sqmid", null);
                    // The root element's text is the base64 form of the binary block layout that
                    // ParseQdeef reads.
                    string base64Data = xmlReader.ReadStringElement();
                    // Marks the part as the mashup's source before decoding begins.
                    part.IsDataMashup = true;
                    // The order matters. ParsePackage needs packageData and metadata parsing needs
                    // metadataData, both set by ParseQdeef. ReadItem matches formulas that
                    // ParsePackage created, and SortFormulasByGroup uses the groups built during
                    // metadata parsing.
                    ParseQdeef(System.Convert.FromBase64String(base64Data));
                    ParsePackage();
                    ParseLocalPackageMetadataFile();
                    SortFormulasByGroup();
                    return _MashupData;
                }
                #endregion
            }
            return null;
        }

        /// <summary>
        /// Parses metadataData as XML. After positioning on the root, two Read calls step the
        /// reader forward before the element loop. Each Item element found there goes to ReadItem,
        /// and any other element is skipped whole.
        /// </summary>
        private void ParseLocalPackageMetadataFile()
        {
            using (MemoryStream ms = new MemoryStream(_MashupData.metadataData))
            {
                XmlTextReader xmlReader = new XmlTextReader(ms);
                xmlReader.MoveToContent();
                xmlReader.Read();
                xmlReader.Read();
                while (PalXmlUtil.MoveToNextElement(xmlReader))
                {
                    if (xmlReader.LocalName == "Item")
                    {
                        ReadItem(xmlReader);
                    }
                    else
                    {
                        xmlReader.Skip();
                    }
                }
            }
        }


        /// <summary>
        /// Does nothing when the root has no subgroups, so the file order is kept. Otherwise it
        /// moves every formula into its group's list, setting _group to that group's FullName. It
        /// then rebuilds the collection depth first: each group's subgroups come before the group's
        /// own formulas, and root-level formulas come last.
        /// </summary>
        private void SortFormulasByGroup()
        {
            if (rootGroup.subGroups.Count == 0)
                return;
            Aspose.Cells.QueryTables.PowerQueryFormulaCollection rs = _MashupData.PowerQueryFormulas;
            for (int i = 0; i < rs.Count; i++)
            {
                Aspose.Cells.QueryTables.PowerQueryFormula form = rs[i];
                if (form.queryGroupId == null)
                {
                    rootGroup.formulas.Add(form);
                }
                else
                {
                    QueryFormulaGroup group = (QueryFormulaGroup)groups[form.queryGroupId];
                    if (group != null)
                    {
                        form._group = group.FullName;
                        group.formulas.Add(form);
                    }
                    else
                    {
                        rootGroup.formulas.Add(form);
                    }
                }
                // Removing the current item and stepping back keeps i at 0, so every formula is
                // moved out and the old collection ends empty.
                rs.RemoveAt(i);
                i--;
            }
            // A new collection replaces the emptied one and is filled from the group tree.
            _MashupData._PowerQueryFormulas = new Aspose.Cells.QueryTables.PowerQueryFormulaCollection(_MashupData);
            ConvertGroupToList(rootGroup, _MashupData._PowerQueryFormulas);
        }

        /// <summary>
        /// Recursive walk: it emits every subgroup's formulas, in subGroups order, before this
        /// group's own formulas. It uses InnerAdd to append.
        /// </summary>
        private void ConvertGroupToList(QueryFormulaGroup group, Aspose.Cells.QueryTables.PowerQueryFormulaCollection formulas)
        {
            foreach (QueryFormulaGroup item in group.subGroups)
            {
                ConvertGroupToList(item, formulas);
            }
            foreach (PowerQueryFormula fr in group.formulas)
            {
                formulas.InnerAdd(fr);
            }
        }



        /// <summary>
        /// Rebuilds groups and rootGroup from the value of the QueryGroups entry. If several such
        /// entries exist, the last one wins, and the loop only overwrites. With no such entry, only
        /// an empty root is left.
        /// </summary>
        private void InitGroups(List<QueryMetadataEntry> list)
        {
            groups = new Hashtable();
            rootGroup = new QueryFormulaGroup(null);
            string str = null;
            foreach (QueryMetadataEntry item in list)
            {
                if (item.Name == "QueryGroups")
                {
                    // The first character of the value is dropped before base64 decoding.
                    str = item.Value.Substring(1);
                }
            }
            if (str == null)
                return;
            byte[] data = System.Convert.FromBase64String(str);
            int start = 0;
            // After a 4-byte header, each record holds a 4-byte int, a 16-byte GUID, a length byte
            // with ASCII name, and a length byte with that many bytes skipped. Then come a parent
            // flag byte, a 16-byte parent GUID if the flag is nonzero, and a 4-byte order.
            // Example: a root-level group named "Sales" with zero skipped bytes takes
            // 4+16+1+5+1+1+4 = 32 bytes, and 48 with a parent.
            int one = BitConverter.ToInt32(data, start);
            start += 4;
            while (start < data.Length)
            {
                int data1 = BitConverter.ToInt32(data, start);
                start += 4;
                byte[] id = new byte[16];
                Array.Copy(data, start, id, 0, 16);
                string strid = new Guid(id).ToString();
                start += 16;
                int len = data[start];
                start++;
                string name = Encoding.ASCII.GetString(data, start, len);
                string name2 = name;
                QueryFormulaGroup group = new QueryFormulaGroup(name);
                start += len;
                // The second length-prefixed field is skipped together with its length byte.
                len = data[start];
                start += 1 + len;
                bool hasFather = data[start] != 0;
                start++;
                if (hasFather)
                {
                    id = new byte[16];
                    Array.Copy(data, start, id, 0, 16);
                    string fatherStr = new Guid(id).ToString();
                    start += 16;
                    group.gpid = fatherStr;
                }
                else
                {
                    // Groups without a parent are attached to the root right away. Parented groups
                    // are linked in the second pass.
                    rootGroup.AddGroup(group);
                }
                int order = BitConverter.ToInt32(data, start);
                group.order = order;
                start += 4;
                // Keys use the "s" prefix, so lookups must add the same prefix.
                groups["s" + strid] = group;
            }
            // Linking runs only after every record is read, so a parent may appear after its child
            // in the data.
            foreach (QueryFormulaGroup group in groups.Values)
            {
                if (group.gpid != null)
                {
                    QueryFormulaGroup father = (QueryFormulaGroup)groups["s" + group.gpid];
                    father.AddGroup(group);
                }
            }
            // Computes each group's FullName starting from the unnamed root. SortFormulasByGroup
            // copies these names onto formulas.
            rootGroup.InitFullName(null);
        }

        /// <summary>
        /// Collects the ItemType and ItemPath into ret and the Entry elements into list. An
        /// "AllFormulas" item supplies the mashup-wide entries and group data. Any other item's
        /// path is split on '/', and its second segment is URL-decoded as a formula name. Example:
        /// "Section1/My%20Query" has two segments, so the formula named "My Query" receives the
        /// entries and group id. With a third segment, the entries go to a same-named formula only
        /// if one of its items has that name. The first match ends the search.
        /// </summary>
        private void ReadItem(XmlTextReader rdr)
        {
            // ret[0] holds the item type and ret[1] the item path. Each stays null if its element
            // is absent.
            string[] ret = new string[2];
            List<QueryMetadataEntry> list = new List<QueryMetadataEntry>();
            rdr.Read();
            string newGroupId = null;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "ItemLocation":
                        ReadItemLocation(rdr, ret);
                        break;
                    case "StableEntries":
                        newGroupId = ReadStableEntries(rdr, list);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            if (ret[0] == "AllFormulas")
            {
                _MashupData._StableEntries = list;
                // Groups are built here because this is where the QueryGroups entry, if present,
                // is found.
                InitGroups(list);                
            }
            else
            {
                string[] names = ret[1].Split('/');
                names[1] = Aspose.Cells.Helper.UrlHelper.UrlDecode(names[1]);

                for (int i = 0; i < _MashupData.PowerQueryFormulas.Count; i++)
                {
                    PowerQueryFormula fr = _MashupData.PowerQueryFormulas[i];
                    if (fr.Name == names[1])
                    {
                        if (names.Length == 2)
                        {
                            fr.StableEntries = list;
                            // Only a whole-formula item sets the group id. SortFormulasByGroup
                            // uses it later.
                            fr.queryGroupId = newGroupId;
                            return;
                        }
                        foreach (PowerQueryFormulaItem item in fr.PowerQueryFormulaItems)
                        {
                            if (item.Name == names[2])
                            {
                                fr.StableEntries = list;
                                return;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Appends one QueryMetadataEntry per Entry element, taking Name from the Type attribute
        /// and Value from the Value attribute. An Entry without attributes is still added, with
        /// both left null. Returns the Value of the last QueryGroupID entry, or null. An empty
        /// StableEntries element adds nothing.
        /// </summary>
        private string ReadStableEntries(XmlTextReader rdr, List<QueryMetadataEntry> list)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            rdr.Read();
            string newGroupId = null;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "Entry")
                {
                    QueryMetadataEntry entry = new QueryMetadataEntry();
                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "Type":
                                    entry.Name = rdr.GetStringValue();
                                    break;
                                case "Value":
                                    entry.Value = rdr.GetStringValue();
                                    break;
                            }
                        }
                    }
                    // The group id entry stays in the list as well as being returned.
                    if (entry.Name == "QueryGroupID")
                    {
                        newGroupId = entry.Value;
                    }
                    list.Add(entry);
                }
                else
                {
                    rdr.Skip();
                }
            }
            return newGroupId;
        }

        /// <summary>
        /// Fills ret[0] from ItemType and ret[1] from ItemPath. An empty ItemPath is skipped and
        /// leaves ret[1] unchanged. The continue moves on to the next element of the while loop.
        /// </summary>
        private void ReadItemLocation(XmlTextReader rdr, string[] ret)
        {
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "ItemType":
                        ret[0] = rdr.ReadStringElement();
                        break;
                    case "ItemPath":
                        if (rdr.IsEmptyElement)
                        {
                            rdr.Skip();
                            continue;
                        }
                        ret[1] = rdr.ReadStringElement();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }


        /// <summary>
        /// Opens packageData as a zip. The new formula collection is assigned to both the field and
        /// the mashup before ParseSection1 adds to it. Package.xml is kept only as raw bytes.
        /// </summary>
        private void ParsePackage()
        {
            using (MemoryStream ms = new MemoryStream(_MashupData.packageData))
            {
                Aspose.Cells.Zip.ZipFile zipFile = Aspose.Cells.Zip.ZipFile.Read(ms);
                byte[] sectionData = ZipHelper.ReadEntryToArray(zipFile, "/Formulas/Section1.m", false);
                _PowerQueryFormulas = _MashupData._PowerQueryFormulas = new Aspose.Cells.QueryTables.PowerQueryFormulaCollection(_MashupData);
                ParseSection1(sectionData);
                _PowerQueryFormulas.PackageData = ZipHelper.ReadEntryToArray(zipFile, "/Config/Package.xml", false);
            }
        }

        /// <summary>
        /// Adds one function formula. p is the right side of the defining line. When hasFormula is
        /// false, only the header has been read, so SearchFunctionEnd pulls the body into sb. When
        /// it is true, the caller already read the body, and the alias is taken from the text
        /// before '=' in p. The text kept is sb without its final line break and trailing ';',
        /// prefixed by the note when one exists.
        /// </summary>
        private void InitFunction(StreamReader reader, string name, string p, string noteSb, StringBuilder sb, string desc, bool hasFormula)
        {
            PowerQueryFormulaFunction func = new PowerQueryFormulaFunction(name, desc);
            string alias = null;

            if (!hasFormula)
            {
                alias = ParseFunctionDefine(func, p, false);
                SearchFunctionEnd(reader, sb, p, ";");
            }
            else
            {
                alias = ParseFunctionDefine(func, p, true);
            }

            // The builders here append only "\r\n" pairs, so removing two characters drops exactly
            // one line break.
            if (sb[sb.Length - 1] == '\n')
            {
                sb.Remove(sb.Length - 2, 2);
            }
            if (sb[sb.Length - 1] == ';')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            string form = sb.ToString();
            if (!string.IsNullOrEmpty(noteSb))
            {
                func._Formula = noteSb + "\r\n" + form;
            }
            else
            {
                func._Formula = form;
            }
            _PowerQueryFormulas.InnerAdd(func);
            // Records the alias as an item whose value is the text after "alias = " or "alias=".
            // Example: alias "f" in "let f = (x) => x in f" gives the value "(x) => x in f". If
            // neither form is found, the value is null.
            if (alias != null)
            {//func ref
                string findAlias = alias + " = ";
                int ai = form.IndexOf(alias + " = ");
                if (ai == -1)
                {
                    findAlias = alias + "=";
                    ai = form.IndexOf(findAlias);
                }
                if (ai != -1)
                    func.PowerQueryFormulaItems.Add(alias, form.Substring(ai + findAlias.Length));
                else
                {
                    func.PowerQueryFormulaItems.Add(alias, null);
                }
            }
        }



        /// <summary>
        /// Splits the section text into formulas with a line-driven state machine. fr is the query
        /// currently open. formulaSb gathers its text, formulaNoteSb gathers comment lines written
        /// after "= //", descripe holds a pending Description attribute, and isResultLine is set
        /// once the closing in has been seen. A post pass then turns single-step queries whose
        /// Source is a lambda into functions.
        /// </summary>
        internal void ParseSection1(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                StreamReader reader = new StreamReader(ms);
                // The full text is stored verbatim before any parsing.
                _PowerQueryFormulas.WholeFormulas = reader.ReadToEnd();
                #region MyRegion
                // ReadToEnd consumed the stream, so it is rewound and read again through a new
                // reader.
                ms.Seek(0, SeekOrigin.Begin);
                reader = new StreamReader(ms);
                Aspose.Cells.QueryTables.PowerQueryFormula fr = null;
                StringBuilder formulaSb = new StringBuilder();
                bool isResultLine = false;
                StringBuilder formulaNoteSb = new StringBuilder();
                string descripe = null;
                while (reader.Peek() != -1)
                {
                    string line = reader.ReadLine();
                    string lineNew = line.Trim();
                    // Section header lines are dropped and never become part of any formula text.
                    if (lineNew.StartsWith("section "))
                    {
                        continue;
                    }
                    else if (string.IsNullOrEmpty(lineNew) || lineNew.StartsWith("//"))
                    {
                        // Blank and comment lines are kept unchanged in the current formula's
                        // text.
                        formulaSb.Append(line + "\r\n");
                    }
                    else
                    {
                        // A definition written as "= //..." has its comment moved into the note,
                        // along with any blank or comment lines that follow. The first later code
                        // line is then joined to the head kept through "= ". Example: "shared Q =
                        // // note" followed by "let" becomes "shared Q = let".
                        int index = lineNew.IndexOf("= //");
                        if (index != -1)
                        {
                            formulaNoteSb.Append(lineNew.Substring(index + "=".Length));
                            formulaNoteSb.Append("\r\n");
                            while (reader.Peek() != -1)
                            {
                                string newline = reader.ReadLine();
                                string newLineNew = newline.Trim();
                                if (!string.IsNullOrEmpty(newLineNew)
                                    && !newLineNew.StartsWith("//"))
                                {
                                    lineNew = lineNew.Substring(0, index + 2);
                                    lineNew += newLineNew;//multi line
                                    break;
                                }
                                formulaNoteSb.Append(newline);
                                formulaNoteSb.Append("\r\n");
                            }
                        }
                        // A leading bracketed attribute is removed from the line. When its key is
                        // Description, its value, with surrounding quotes stripped, becomes the
                        // pending description. Example: [ Description = "Sales" ] yields "Sales".
                        // A line holding only the attribute is consumed.
                        if (lineNew.StartsWith("["))
                        {
                            int f = lineNew.IndexOf(']');
                            if (f != -1)
                            {
                                string specification = lineNew.Substring(1, f - 1);
                                string[] des = SplitSectionItem(specification, 0);
                                if (des[0] == "Description")
                                {
                                    if (des[1].StartsWith("\""))
                                    {
                                        des[1] = des[1].Substring(1, des[1].Length - 2);
                                    }
                                    descripe = des[1];
                                }
                                lineNew = lineNew.Substring(f + 1);
                            }
                            if (string.IsNullOrEmpty(lineNew))
                            {
                                continue;
                            }
                        }

                        //shared
                        bool isShared = lineNew.StartsWith("shared ");
                        //query
                        bool isQuary = !isShared && (fr == null)
                            && (lineNew.EndsWith("= let") || lineNew.EndsWith("=let"));
                        //function
                        if (isShared && lineNew.EndsWith("=>"))
                        {
                            //don't trimstart because of concat results
                            isResultLine = false;
                            // In a shared function header, lines gathered so far are stored as the
                            // formula text of any query still open, replacing what it had.
                            if (fr != null && formulaSb.Length != 0)
                            {
                                //app formulas to last sharemain
                                fr._Formula = (formulaSb.ToString());
                            }
                            formulaSb = new StringBuilder();
                            // Example: "shared Add = (a, b) =>" splits into "Add" and "(a, b) =>".
                            // InitFunction then reads the body from the reader and takes "(a, b)"
                            // as the parameters.
                            string[] items = SplitSectionItem(lineNew, "shared ".Length);
                            formulaSb.Append(items[1] + "\r\n");

                            InitFunction(reader, items[0], items[1], formulaNoteSb.ToString()
                                , formulaSb, descripe, false);
                            // Pending description, note and text are reset, and no query is left
                            // open, so the next definition starts clean.
                            descripe = null;
                            formulaNoteSb = new StringBuilder();
                            formulaSb = new StringBuilder();
                            fr = null;
                        }
                        else if (isShared || isQuary)
                        {
                            // A shared definition of any other kind, or an unshared "name = let"
                            // line while no query is open, starts a new definition. The previous
                            // query gets the gathered lines if it still has no text.
                            isResultLine = false;
                            if (fr != null && fr._Formula == null)
                            {
                                fr._Formula = (formulaSb.ToString());
                            }

                            formulaSb = new StringBuilder();
                            string[] items = SplitSectionItem(lineNew, isQuary ? 0 : "shared ".Length);
                            // A right side other than "let" is a parameter value, and it must
                            // contain " meta ". Example: "\"North\" meta [Type=\"Text\"];" gives
                            // the value North, with quotes stripped because Type="Text" is
                            // present. The metadata is the text from " meta " up to, but not
                            // including, the last character.
                            if (items[1] != "let")
                            {//param
                                //&_WESSpecification meta [  IsParameterQuery = true
                                int findmeta = items[1].IndexOf(" meta ");
                                if (findmeta != -1)
                                {
                                    string newref = items[1].Substring(0, findmeta);
                                    string metaValue = items[1].Substring(findmeta, items[1].Length - findmeta - 1);
                                    if (newref[0] == '"' && metaValue.IndexOf("Type=\"Text\"") != -1)
                                    {
                                        newref = newref.Substring(1, newref.Length - 2);
                                    }
                                    _PowerQueryFormulas.AddParamFormula(items[0], newref, metaValue);
                                }
                                else
                                {
                                    throw new CellsException(ExceptionType.InvalidData, "Invalid Power query formula definition.");
                                }
                            }
                            else
                            {
                                // Starts a query whose text begins with "let". It is added now, so
                                // collection order follows file order.
                                formulaSb.Append("let\r\n");
                                fr = new Aspose.Cells.QueryTables.PowerQueryFormula(items[0], descripe);
                                fr._Note = (formulaNoteSb.ToString());
                                descripe = null;
                                formulaNoteSb = new StringBuilder();

                                _PowerQueryFormulas.InnerAdd(fr);
                            }
                        }
                        else if (lineNew == "in")
                        {
                            // Lines after in form the result expression. The line ending in ';'
                            // then closes the query.
                            isResultLine = true;
                            formulaSb.Append(line + "\r\n");
                        }
                        else if (fr == null && lineNew[0] == '[' && lineNew[lineNew.Length - 1] == ']')
                        {
                            // A bracketed line outside any query is kept verbatim, and the list is
                            // created on first use.
                            if (_MashupData._unknown1 == null)
                                _MashupData._unknown1 = new List<string>();
                            _MashupData._unknown1.Add(lineNew);
                        }
                        else if (lineNew.IndexOf('=') != -1
                            && !lineNew.StartsWith("[ Description")
                            )
                        {
                            // A step line. Without a trailing comma it is either a nested
                            // function, read up to ';', or a step that may continue onto later
                            // lines. With a trailing comma, Check0 decides whether more lines
                            // belong to the step. Example: "Step = f(a," has its comma inside
                            // brackets, so later lines are read until a comma at bracket depth
                            // zero.
                            formulaSb.Append(line + "\r\n");
                            string backExtra = null;
                            if (!lineNew.EndsWith(","))
                            {
                                string itemName = lineNew;
                                bool isfunction = lineNew.EndsWith("=>") || lineNew.EndsWith("=> let");
                                if (isfunction)
                                {
                                    // The function takes over the query's name, note and
                                    // description. After InitFunction appends it, the query sits
                                    // second from the end and is removed, so the function replaces
                                    // it.
                                    SearchFunctionEnd(reader, formulaSb, formulaSb.ToString(), ";");
                                    InitFunction(reader, fr.Name, itemName, fr._Note, formulaSb
                                        , fr._Description, true);

                                    formulaNoteSb = new StringBuilder();
                                    descripe = null;
                                    if (fr != null)
                                    {
                                        _PowerQueryFormulas.RemoveAt(_PowerQueryFormulas.Count - 2);
                                    }
                                    fr = null;
                                }
                                else
                                {
                                    StringBuilder lineSb = new StringBuilder();
                                    // SearchTo gathers continuation lines. A non-null result means
                                    // it stopped at an in line, so the following lines form the
                                    // result expression.
                                    backExtra = SearchTo(reader, lineSb, ',', formulaSb, lineNew);
                                    lineNew = lineNew + "\r\n" + lineSb.ToString().TrimEnd();
                                    isResultLine = backExtra != null;
                                }
                            }
                            else if (!Check0(lineNew))
                            {
                                StringBuilder lineSb = new StringBuilder();
                                lineSb.Append(lineNew);
                                lineSb.Append("\r\n");
                                backExtra = SearchTo(reader, lineSb, ',', formulaSb, lineNew);
                                lineNew = lineSb.ToString().TrimEnd();
                                isResultLine = backExtra != null;
                            }
                            // SplitSectionItem drops the trailing comma, so the item holds only
                            // the step's name and expression.
                            if (fr != null)
                            {
                                string[] ss = SplitSectionItem(lineNew, 0);
                                fr.PowerQueryFormulaItems.Add(ss[0], ss[1]);
                            }
                        }
                        else if (lineNew.EndsWith(";") & isResultLine)
                        {
                            // A result line ending in ';' closes the open query, with the
                            // semicolon removed. If the text contains "=>", the result name is
                            // kept in _inName, and a quoted name such as #"Final Step" is
                            // unwrapped to Final Step.
                            string newline = line.TrimEnd();
                            newline = newline.Substring(0, newline.Length - 1);

                            formulaSb.Append(newline + "\r\n");
                            //the last item
                            if (!string.IsNullOrEmpty(newline) && formulaSb.ToString().IndexOf("=>") != -1)
                            {
                                //inname
                                newline = newline.Trim();
                                if (newline[0] == '#')
                                {
                                    newline = newline.Substring(2, newline.Length - 3);
                                }
                                fr._inName = newline.Trim();
                            }
                            fr._Formula = (formulaSb.ToString());
                            fr = null;
                        }
                        else
                        {
                            // Any other line is appended to the current formula text as it is.
                            formulaSb.Append(line + "\r\n");
                        }
                    }
                }
                // Covers input that ends while a query is still open.
                if (fr != null && fr._Formula == null)
                    fr._Formula = (formulaSb.ToString());
            }
            #endregion

            // A query whose only item is Source with a "=>" value becomes a function. Example: "(x
            // as number) => x * 2" gives the parameters "(x as number)". Inserting at i and
            // removing at i + 1 keeps its position in the collection.
            for (int i = 0; i < _PowerQueryFormulas.Count; i++)
            {
                PowerQueryFormula fr = _PowerQueryFormulas[i];
                if (fr.Type == AppQueryFormulaType.PowerQueryFormula
                    && fr.PowerQueryFormulaItems.Count == 1
                    && fr.PowerQueryFormulaItems[0].Name == "Source")
                {
                    string val = fr.PowerQueryFormulaItems[0].Value;
                    int ind = val.IndexOf("=>");
                    if (ind != -1)
                    {
                        PowerQueryFormulaFunction func2 = new PowerQueryFormulaFunction(fr.Name, null);
                        func2._funcParams = val.Substring(0, ind).Trim();
                        func2._Formula = fr.FormulaDefinition;
                        func2.PowerQueryFormulaItems.InnerAdd(fr.PowerQueryFormulaItems[0]);
                        _PowerQueryFormulas.Insert(i, func2);
                        _PowerQueryFormulas.RemoveBy(i + 1);
                    }
                }
            }
        }

        /// <param name="func"></param>
        /// <param name="lineNew"></param>
        /// <returns>return alias</returns>
        private string ParseFunctionDefine(PowerQueryFormulaFunction func, string lineNew, bool isAlias)
        {
            // With a "let " prefix, the let binding's name becomes the alias. With isAlias, the
            // name before '=' does. The parameters are the text before the first " =>". Example:
            // "let f = (x) => x" gives the alias "f" and the parameters "(x)".
            string front = lineNew;
            string alias = null;
            if (front.StartsWith("let "))
            {
                string[] aliasName = SplitSectionItem(front, "let ".Length);
                alias = aliasName[0];
                front = aliasName[1];
            }
            else if (isAlias)
            {
                //ref
                string[] aliasName = SplitSectionItem(front, 0);
                alias = aliasName[0];
                front = aliasName[1];
            }
            int i = front.IndexOf(" =>");
            string p = front.Substring(0, i);
            func._funcParams = p;
            func._alias = alias;
            return alias;
        }


        //find the end,and return remains at reader.
        internal string SearchFunctionEnd(TextReader reader, StringBuilder formulaSction, string curLine, string endChar)
        {//let/ in
            //the last variable is equals the function's endwith var 
            int letNum = (curLine.Trim().EndsWith("let") ? 1 : 0);
            // The depth starts at one for a line ending in let, plus one more if it also starts
            // with let. Each later line starting with let adds one, and each in line removes one.
            if (curLine.StartsWith("let"))
            {
                letNum++;
            }
            while (reader.Peek() != -1)
            {
                string line = reader.ReadLine();
                // Every line read, including the closing in line, is appended to the builder.
                formulaSction.Append(line);
                formulaSction.Append("\r\n");

                string trimLine = line.Trim();
                if (trimLine == "in" || trimLine.StartsWith("in "))//the last
                {
                    letNum--;
                    if (letNum == 0)
                    {
                        // When the closing in line lacks endChar, reading continues with SearchTo
                        // until endChar appears at bracket depth zero, and that call's result is
                        // returned. Otherwise the search stops and returns null.
                        if (!trimLine.EndsWith(endChar))
                        {
                            StringBuilder lineSb = new StringBuilder();
                            return SearchTo(reader, lineSb, endChar[0], formulaSction, null);
                        }
                        else
                            break;
                    }
                }
                else if (trimLine.StartsWith("let"))
                {
                    letNum++;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when the line has a comma at bracket depth zero. Text inside double quotes
        /// and everything after "//" are ignored. Example: "Step = x," returns true, while "Step =
        /// f(a," returns false.
        /// </summary>
        private bool Check0(string curLine)
        {
            int bracket = 0;
            char[] chs = curLine.ToCharArray();
            for (int i = 0; i < chs.Length; i++)
            {
                switch (chs[i])
                {
                    case '(':
                    case '[':
                        bracket++;
                        break;
                    case ')':
                    case ']':
                        bracket--;
                        break;
                    case '"':
                        i++;
                        for (; i < chs.Length; i++)
                        {
                            if (chs[i] == '"')
                            {
                                break;
                            }
                        }
                        break;
                    case '/':
                        if (((i + 1) < chs.Length) && chs[i + 1] == '/')
                        {
                            i = chs.Length;
                        }
                        break;
                    default:
                        if ((bracket == 0) && (chs[i] == ','))
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
                
        /// <summary>
        /// Reads until character ch appears at bracket depth zero and returns null, or until an in
        /// line, which it returns as read. A curLine ending in "= let" is instead read up to its
        /// matching in through SearchFunctionEnd. The depth count carries across lines, and quoted
        /// text may span lines through SeekQuote.
        /// </summary>
        internal string SearchTo(TextReader reader, StringBuilder lineSb, char ch, StringBuilder formulaSection, string curLine)
        {
            if ((curLine != null) && ((curLine.EndsWith("= let") || curLine.EndsWith("=let"))))
            {
                string backExtra = SearchFunctionEnd(reader, lineSb, curLine, ",");
                formulaSection.Append(lineSb);
                return backExtra;
            }
            else
            {
                int bracket = 0;
                if (curLine != null)
                {
                    // curLine itself is scanned first. A match there returns at once without
                    // reading further.
                    char[] chs2 = curLine.ToCharArray();
                    int i = 0;
                    for (; i < chs2.Length; i++)
                    {
                        switch (chs2[i])
                        {
                            case '(':
                            case '[':
                                bracket++;
                                break;
                            case ')':
                            case ']':
                                bracket--;
                                break;
                            case '"':
                                chs2 = SeekQuote(reader, lineSb, formulaSection, '"', chs2, ref i);
                                break;
                            case '/':
                                if (((i + 1) < chs2.Length) && chs2[i + 1] == '/')
                                {
                                    i = chs2.Length;
                                }
                                break;
                            default:
                                if ((bracket == 0) && (chs2[i] == ch))
                                {
                                    return null;
                                }
                                break;
                        }
                    }
                }
                while (reader.Peek() != -1)
                {
                    string line = reader.ReadLine();
                    formulaSection.Append(line);
                    formulaSection.Append("\r\n");
                    string lineNew = line.Trim();
                    if (lineNew == "in" || lineNew.StartsWith("in "))//the last
                    {
                        // The in line goes into formulaSection but not into lineSb.
                        return line;
                    }
                    lineSb.Append(line);
                    char[] chs = line.ToCharArray();
                    int i =0;
                    for (; i < chs.Length; i++)
                    {
                        switch (chs[i])
                        {
                            case '(':
                            case '[':
                                bracket++;
                                break;
                            case ')':
                            case ']':
                                bracket--;
                                break;
                            case '"':
                                chs = SeekQuote(reader, lineSb, formulaSection, '"', chs, ref i);
                                break;
                            case '/':
                                if (((i + 1) < chs.Length) && chs[i + 1] == '/')
                                {
                                    i = chs.Length;
                                }
                                break;
                            default:
                                if ((bracket == 0) && (chs[i] == ch))
                                {
                                    return null;
                                }
                                break;
                        }
                    }
                    lineSb.Append("\r\n");
                }
                return null;
            }

        }

        /// <summary>
        /// Moves i to the closing seed character. If it is not on the current line, later lines are
        /// read and appended to both builders, and the chars of the line holding the quote are
        /// returned so the caller keeps scanning that line. If input runs out, i ends at the array
        /// length and the caller's loop stops.
        /// </summary>
        private char[] SeekQuote(TextReader reader, StringBuilder sb, StringBuilder total, char seed, char[] chs0, ref int i)
        {
            char[] chs = chs0;
            bool before1 = false;
            for (i++; i < chs.Length; i++)
            {
                if (chs[i] == seed)
                {
                    before1 = true;
                    break;
                }
            }
            if (before1)
            {
                return chs;
            }
            while (reader.Peek() != -1)
            {
                string rdr = reader.ReadLine();
                sb.Append(rdr);
                sb.Append("\r\n");
                total.Append(rdr);
                total.Append("\r\n");
                chs = rdr.ToCharArray();
                for (i = 0; i < chs.Length; i++)
                {
                    if (chs[i] == seed)
                    {
                        before1 = true;
                        break;
                    }
                }
                if (before1)
                {
                    break;
                }
            }
            return chs;
        }
        /// <param name="line"></param>
        /// <param name="index"></param>
        /// <returns>an array: the first item is the name, the second is the expression on the right side</returns>
        private string[] SplitSectionItem(string line, int index)
        {
            // Finds the first '=' after index that is outside quotes. quto records the last
            // closing quote passed. Example: "#\"Changed Type\" = x," gives the name "Changed
            // Type", taken between "#\"" and the quote, and the expression "x", with the trailing
            // comma dropped.
            char[] chs0 = line.ToCharArray();
            int i = index + 1;
            int quto = -1;
            for (; i < chs0.Length; i++)
            {
                if (chs0[i] == '"')
                {
                    i++;
                    for (; i < chs0.Length; i++)
                    {
                        if (chs0[i] == '"')
                        {
                            quto = i;
                            break;
                        }
                    }
                }
                else if (chs0[i] == '=')
                {
                    break;
                }
            }
            string[] ss = new string[2];
            if (line[index] == '#')
            {
                ss[0] = line.Substring(index + 2, quto - (index + 2));
            }
            else
            {
                ss[0] = line.Substring(index, i - index).Trim();
            }
            if (chs0[chs0.Length - 1] == ',')
                ss[1] = line.Substring(i + 1, chs0.Length - 1 - (i + 1)).Trim();
            else
                ss[1] = line.Substring(i + 1).Trim();
            return ss;
        }

        /// <summary>
        /// Reads the blocks in order: a 4-byte int, then length-prefixed package and permissions
        /// blocks, then an 8-byte field. After that come length-prefixed metadata, metadata content
        /// and bindings blocks, each copied into its own array. Example: a package length of 100 at
        /// offset 4 places the package at bytes 8 to 107, and the permissions length is read at
        /// 108.
        /// </summary>
        private void ParseQdeef(byte[] data)
        {
            int pos = 0;

            int version = BitConverter.ToInt32(data, pos);
            pos += 4;

            int l = ReadBlockLength(data, pos);
            pos += 4;

            _MashupData.packageData = new byte[l];
            Array.Copy(data, pos, _MashupData.packageData, 0, l);
            pos += l;
            l = ReadBlockLength(data, pos);
            pos += 4;

            _MashupData.permissionsData = new byte[l];
            Array.Copy(data, pos, _MashupData.permissionsData, 0, l);
            pos += l;
            int un = BitConverter.ToInt32(data, pos);
            pos += 8;

            l = ReadBlockLength(data, pos);
            int ll = l;
            pos += 4;

            _MashupData.metadataData = new byte[l];
            Array.Copy(data, pos, _MashupData.metadataData, 0, l);
            pos += l;

            l = ReadBlockLength(data, pos);
            pos += 4;

            _MashupData.metadataContentData = new byte[l];
            Array.Copy(data, pos, _MashupData.metadataContentData, 0, l);
            pos += l;

            l = ReadBlockLength(data, pos);
            pos += 4;

            _MashupData.bindingsData = new byte[l];
            Array.Copy(data, pos, _MashupData.bindingsData, 0, l);
            pos += l;
        }

        /// <summary>
        /// Rejects a length that is negative or longer than the bytes left after its 4-byte prefix.
        /// Example: with 50 bytes and pos 10, at most 36 is accepted.
        /// </summary>
        private static int ReadBlockLength(byte[] data, int pos)
        {
            int l = BitConverter.ToInt32(data, pos);
            if (l < 0 || l > data.Length - pos - 4)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid data mashup package.");
            }
            return l;
        }
    }
}
