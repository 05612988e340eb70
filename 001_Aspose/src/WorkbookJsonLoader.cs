/*
 * Turns an XML stream into cells of the workbook, either by handing it to the workbook's XML-map
 * import or by building a tree of DataNode values and passing that tree to JsonUtility.cilo.
 * ReadElement walks the XML recursively, CreateValue turns each attribute or text into a typed
 * node, and AddValue stores it under its name. Load must run first because it sets loadOptions,
 * which CreateValue reads. AddValue uses repeatOwners, which is shared across the whole walk, to
 * grow one array per repeated name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Utility;

internal sealed class WorkbookJsonLoader
{
    [FieldFlag]
    private ChartFormat format;
    [FieldFlag]
    private Workbook workbook;
    private XmlLoadOptions loadOptions;
    private StringPool stringPool;
    /// <summary>
    /// Maps each array made by AddValue for repeated names to the list that holds it, so only those
    /// arrays are appended to; keys are held weakly.
    /// </summary>
    private readonly ConditionalWeakTable<ArrayNode, NamedValueList> repeatOwners = new ConditionalWeakTable<ArrayNode, NamedValueList>();

    public WorkbookJsonLoader(Workbook workbook)
    {
        this.workbook = workbook;
        // The format is passed to CellFormatHelper2.TryFindStyle when text values are converted to
        // typed values.
        format = workbook.Settings.ciwy();
        stringPool = new StringPool();
    }

    public void Load(Stream stream, LoadOptions options)
    {
        try
        {
            // Options are set before parsing because CreateValue depends on cjhw.
            loadOptions = XmlLoadOptions.cjia(options);
            if (loadOptions.IsXmlMap)
            {
                // In map mode the whole stream is imported into the last worksheet by name, and no
                // tree is built.
                workbook.ImportXml(stream, workbook.Worksheets[workbook.Worksheets.Count - 1].Name, loadOptions.cjht, loadOptions.cjhu);
            }
            else
            {
                XmlTokenReader reader = new XmlTokenReader(stream);
                reader.Read();
                reader.MoveToContent();

                NamedValueList root = new NamedValueList();
                String value = stringPool.Intern(reader.GetQualifiedName());
                // Attributes of the root element are kept unless IgnoreRootAttributes is set; for
                // nested elements this flag is always true.
                this.ReadElement(reader, value, root, !loadOptions.IgnoreRootAttributes);

                JsonLoadOptions jsonLoadOptions = new JsonLoadOptions();
                jsonLoadOptions.LayoutOptions.ArrayAsTable = true;
                jsonLoadOptions.cfsb.cili = loadOptions.cjhw;
                jsonLoadOptions.cfsb.cilj = loadOptions.cjhx;
                jsonLoadOptions.cfsb.cilk = loadOptions.cjhy;
                jsonLoadOptions.MultipleWorksheets = loadOptions.ContainsMultipleWorksheets;
                JsonUtility.cilo((DataNode)root, 1000, true, workbook, jsonLoadOptions);
            }
        }
        catch (CellsException ex)
        {
            WarningInfo warningInfo = WarningInfo.ciqd(ex);
            loadOptions.WarningCallback.Warning(warningInfo);
        }
    }

    /// <summary>
    /// 写入对象节点
    /// </summary>
    private void AddValue(NamedValueList parent, String key, DataNode node)
    {
        // A null name adds nothing.
        if (key == null) { return; }

        key = stringPool.Intern(key);

        // On the first occurrence of a name the node is stored directly; on the second, both nodes
        // are wrapped in a new array; on the third and later, the node is appended to that array.
        // Example: b=1, b=2, b=3 gives b=[1,2,3].
        var oldNode = parent.GetValueOrDefault(key, true);
        if (oldNode == null)
        {
            parent.SetValue(key, node);
        }
        else
        {
            var carr = oldNode as ArrayNode;
            NamedValueList owner;
            // An array that arrived as a value, for example one promoted from a child, is not in
            // repeatOwners and is wrapped rather than extended.
            if (carr != null && repeatOwners.TryGetValue(carr, out owner) && ReferenceEquals(owner, parent))
            {
                carr.AddItem(node);
            }
            else
            {
                var arr = new ArrayNode();
                arr.AddItem(oldNode);
                arr.AddItem(node);
                repeatOwners.Add(arr, parent);
                parent.SetValue(key, arr);
            }
        }
    }


    /// <summary>
    /// 根据JSON不同类型, 写入值
    /// </summary>
    private DataNode CreateValue(String value)
    {
        // Each value is compared in lowercase with three table strings, which map to the true,
        // false and null constants.
        var valueLower = value.ToLower();
        if (valueLower == StringTable.xjd(-301353507))
        {
            return BoolVariant.True;
        }
        if (valueLower == StringTable.xjd(-301353503))
        {
            return BoolVariant.False;
        }
        if (valueLower == StringTable.xjd(-301362347))
        {
            return NullValue.Instance;
        }

        // 此处为JSON字符串，如果按应用侧要求转为相应类型
        if (loadOptions.cjhw)
        {
            var cv = CellFormatHelper2.TryFindStyle(value, format);
            if (cv != null && cv.ppg() != CellValueType.IsUnknown)
            {
                switch (cv.ppg())
                {
                    case CellValueType.IsNull:
                        // A null result falls through and is kept as text.
                        break;
                    case CellValueType.IsBool:
                        if ((bool)cv.agkd() == false)
                        {
                            return BoolVariant.False;
                        }
                        else
                        {
                            return BoolVariant.True;
                        }
                    case CellValueType.IsDateTime:
                        return new JsonDateTime((DateTime)cv.agkd())
                        {
                            arlc = cv.agkf(),
                        };
                    case CellValueType.IsNumeric:
                        // 字符串能转换数值的，有类似0.15%, xxxxxxx（身份证件号）这种解析后和元数据无法保持一致的, 先简单屏蔽
                        var filter = true;
                        // A value longer than two characters with a leading zero that is not
                        // followed by a point stays text. Example: "0123" stays text, while "0.15"
                        // and "05" become numbers.
                        if (value.Length > 2
                            && value[0] == '0'
                            && value[1] != '.')
                        {
                            filter = false;
                        }

                        if (filter)
                        {
                            return new NumberConstant((double)cv.agkd())
                            {
                                Label = cv.agkf(),
                            };
                        }
                        break;

                }
            }
        }

        return new TextOperand(value);
    }


    /// <summary>
    /// Attributes and text of the current element are added to require, and each child element gets
    /// its own list, which is then collapsed into require.
    /// </summary>
    private void ReadElement(XmlTokenReader reader, String value, NamedValueList require, bool hasRoot)
    {
        if (hasRoot && reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                var key = stringPool.Intern(reader.GetQualifiedName());
                this.AddValue(require, key, this.CreateValue(reader.ReadValueString()));
            }
            // The reader is reset after the attributes so that the empty-element check and the
            // child reads start from the element itself.
            reader.ResetToRoot();
        }
        // An empty element adds no children, so the caller receives an empty list or a list of
        // attributes only.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (true)
        {
            switch (reader.GetNodeType())
            {
                case NodeKind2.Element:
                    {
                        var newRequire = new NamedValueList();
                        var key = stringPool.Intern(reader.GetQualifiedName());
                        this.ReadElement(reader, key, newRequire, true);
                        // A child list with exactly one entry is collapsed. An array is promoted
                        // directly, and text stored under the child's own name replaces the list.
                        // Example: <a>5</a> gives a=5 instead of a={a:5}, while <a x="1"/> keeps
                        // a={x:1}.
                        if (newRequire.Count() == 1)
                        {
                            var data = newRequire.Entries[0];
                            if (data.GetKind() == ValueKind2.IsArray)
                            {
                                this.AddValue(require, key, data);
                                continue;
                            }
                            else
                            {
                                data = newRequire.GetValueOrDefault(key, true);
                                if (data == null)
                                {
                                    this.AddValue(require, key, newRequire);
                                    continue;
                                }
                                else
                                {
                                    this.AddValue(require, key, data);
                                    continue;
                                }
                            }
                        }
                        this.AddValue(require, key, newRequire);
                        continue;
                    }
                case NodeKind2.Text:
                    {
                        // Text is stored under the name of the enclosing element, which lets the
                        // caller collapse it.
                        this.AddValue(require, value, this.CreateValue(reader.ReadValueString()));
                        reader.SkipElementContent();
                        continue;
                    }
                case NodeKind2.EndElement:
                    reader.SkipNode();
                    return;
                // The end of the input also ends the walk.
                case NodeKind2.None:
                    return;
            }
            // Any other node kind, such as a comment, is skipped before the loop continues.
            reader.SkipElementContent();
        }
    }
}
