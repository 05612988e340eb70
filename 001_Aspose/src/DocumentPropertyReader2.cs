/*
 * Reads a linked property part named by a storage name and copies three kinds of element data into
 * the target workbook. ReadPropertyChain and ReadShortPropertyChain differ only in how many
 * leading characters they strip. Both trim a fixed suffix and pass the rest through
 * ConvertToCcsName and ConstructRegExp. They parse the result as text and hand the root's first
 * child to ReadLinkTargets. That method walks the child elements once and, by element name, moves
 * the workbook's column, caches anchor records or fills custom document properties. Names without
 * the expected suffix are ignored.
 */
using System;
using System.Text;
using Aspose.Cells.Properties;

internal sealed class DocumentPropertyReader2
    {
        internal HtmlWorkbookLoader Source;
        internal CellInputWriter Workbook;

        internal DocumentPropertyReader2(HtmlWorkbookLoader source, CellInputWriter workbook)
        {
            this.Source = source;
            this.Workbook = workbook;
        }

        internal void ReadPropertyChain(string storageName)
        {
            // Prefix and suffix are both cut: with a 30-character name and a 4-character suffix,
            // the 10 characters starting at index 16 are kept. Names shorter than prefix plus
            // suffix make Substring throw.
            int prefix = 16;
            string xmlExt = StringTable.GetString(-301266749);

            if (storageName.EndsWith(xmlExt))
            {
                // Name without prefix and suffix.
                String srtTrim = storageName.Substring(prefix, storageName.Length - xmlExt.Length - prefix);
                String ccsName = ConvertToCcsName(srtTrim);
                Node node = DocumentHelpers.ParseText(ConstructRegExp(ccsName), null, false).GetRoot().GetFirstChild();
                ReadLinkTargets(node);
            }
        }

        internal void ReadShortPropertyChain(string storageName)
        {
            // Same as ReadPropertyChain, but one fewer leading character is removed.
            int prefix = 15;
            string xmlExt = StringTable.GetString(-301266749);

            if (storageName.EndsWith(xmlExt))
            {
                // Name without prefix and suffix.
                String srtTrim = storageName.Substring(prefix, storageName.Length - xmlExt.Length - prefix);
                String ccsName = ConvertToCcsName(srtTrim);
                Node node = DocumentHelpers.ParseText(ConstructRegExp(ccsName), null, false).GetRoot().GetFirstChild();
                ReadLinkTargets(node);
            }
        }

        private String ConvertToCcsName(String str)
        {
            // Wraps the trimmed name between fixed table strings; the result then goes through
            // ConstructRegExp before parsing.
            StringBuilder buffer = new StringBuilder(StringTable.GetString(-301204115));
            return buffer.Append(StringTable.GetString(-301264802)).Append(str).Append(StringTable.GetString(-301264822)).ToString();
        }

        void ReadLinkTargets(Node nodeBase)
        {
            for (Node nodeNoNames = nodeBase.GetFirstChild();
            nodeNoNames != null; nodeNoNames = nodeNoNames.GetNextSibling())
            {
                // Only element children are handled; every other node kind is passed over.
                if (nodeNoNames.NodeType == NodeKind2.Element)
                {
                    NamedValueNode xmlElementNoNames = (NamedValueNode)nodeNoNames;
                    string name = nodeNoNames.Name;
                    if (name == StringTable.GetString(-301351551))
                    {
                        // The attribute holds ';'-separated key:value items. Each key is stripped
                        // of control codes and lowercased before comparison. A matching value is
                        // parsed as a length, converted to pixels and truncated to an int.
                        String[] names = xmlElementNoNames.GetAttributeValue(StringTable.GetString(-301208447)).Split(';');
                        foreach (String item in names)
                        {
                            String[] nameValueArray = item.Split(':');
                            if (DocumentPropertyImporter.StripControlCodes(nameValueArray[0]).ToLower() == StringTable.GetString(-301208695))
                            {
                                Workbook.MoveToColumn((int)UnitConverter3.ParseLengthToPixels(nameValueArray[1]));
                            }
                        }
                    }
                    else if (name == StringTable.GetString(-301264466))
                    {
                        String storeName = Source.GetBasePath();
                        AnchorRecord data = new AnchorRecord();
                        data.SetName(xmlElementNoNames.GetAttributeValue(StringTable.GetString(-301379500)));
                        data.SetHyperlink(storeName);
                        // Options come from the same attribute that the first branch reads, with
                        // -100000 as the second argument; pictures are loaded relative to the
                        // source's base path.
                        data.ApplyOptions(xmlElementNoNames.GetAttributeValue(StringTable.GetString(-301208447)), -100000);
                        DocumentPropertyImporter.LoadPictures(xmlElementNoNames, data, storeName, Source.GetStreamProvider());
                        // Records still without a name after loading are not cached.
                        if (data.GetName() == null)
                            continue;
                        Workbook.CachedStyles[data.GetName()] = data;
                    }
                    else if (name == StringTable.GetString(-301264486))
                    {
                        // The whole element is handed to the importer together with the workbook's
                        // custom property collection.
                        CustomDocumentPropertyCollection props = Workbook.GetWorksheets().CustomDocumentProperties;
                        DocumentPropertyImporter.ApplyCustomProperties(nodeNoNames, props);
                    }
                }
            }
        }

        /// <summary>
        /// Applies six ordered replacements from the string table, and two pairs of different
        /// sources share a replacement. Each Replace runs on the previous result, so earlier
        /// replacements can feed later ones.
        /// </summary>
        private String ConstructRegExp(String str)
        {
            return str.Replace(StringTable.GetString(-301450335), StringTable.GetString(-301224762))
                .Replace(StringTable.GetString(-301211297), StringTable.GetString(-301373166))
                .Replace(StringTable.GetString(-301211382), StringTable.GetString(-301373166))
                .Replace(StringTable.GetString(-301264389), StringTable.GetString(-301264401))
                .Replace(StringTable.GetString(-301264417), StringTable.GetString(-301264401))
                .Replace(StringTable.GetString(-301231632), StringTable.GetString(-301264441));
        }
    }
