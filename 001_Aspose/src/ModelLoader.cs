/*
 * Parses XML parts of a zip package into collections held by an IBookSource. It walks each
 * element's children with XmlTokenReader and skips any child whose qualified name it does not
 * expect. The public entry points either read an already positioned reader or open a zip entry
 * themselves, then hand matching children to private readers that fill lists or fields on source.
 * Records read by ReadRecord refer to groups by position, so the group list they receive must
 * already be filled when record elements are read. ProcessFileMode reads a dictionary entry first
 * and passes the resulting Hashtable to the link or folder readers, which resolve keys against it;
 * each zip entry it opens is recorded in context.Bindings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;

internal sealed class ModelLoader
{
    /// <summary>
    /// Shared load state; only its Bindings map and SourceWorkbook are used here, and every entry
    /// this class opens is registered in Bindings with an empty string value.
    /// </summary>
    private WorkbookLoadContext context;
    /// <summary>
    /// Destination for everything parsed; the readers replace or append to its lists, so what ends
    /// up there depends on the order the entry points are called.
    /// </summary>
    private IBookSource source;

    internal ModelLoader(WorkbookLoadContext ctx, IBookSource src)
    {
        context = ctx;
        source = src;
    }

    internal void ReadGroupList(XmlTokenReader reader, List<ExportContext5> groups)
    {
        // Moves to the root element and steps past its start tag, so the loop below sees only the
        // root's direct children.
        reader.MoveToContent();
        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301457276))
            {
                ReadGroup(reader, groups);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates and adds the group before checking for an empty element, so a self-closing group
    /// still appears in the list with no entries; the list position is what records later use as
    /// their group index.
    /// </summary>
    internal void ReadGroup(XmlTokenReader reader, List<ExportContext5> groups)
    {
        // set name.
        var group = new ExportContext5(reader.GetAttributeValue(StringTable.xjd(-301371552), null));
        groups.Add(group);

        // for empty element.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301284531))
            {
                var column = ReadTypedValue(reader);
                // EnsureEntries is called instead of touching a list directly, so the group's
                // entry list exists even when the first entry arrives here.
                group.EnsureEntries().Add(column);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds a TypedValue from two attributes only; any child content is skipped, so the caller's
    /// loop resumes at the next sibling.
    /// </summary>
    private TypedValue ReadTypedValue(XmlTokenReader reader)
    {
        var id = reader.GetAttributeValue(StringTable.xjd(-301110655), null);
        var refer = reader.GetAttributeValue(StringTable.xjd(-301371552), null);
        var column = new TypedValue(id, TypedValue.ParseCategory(refer));
        reader.SkipElementContent();
        return column;
    }

    internal void ReadEntries(XmlTokenReader reader)
    {
        reader.MoveToContent();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301116512))
            {
                // Records read here are checked against the group list in source.bqhe, so those
                // groups must be loaded before this call or every record is kept without values.
                ReadRecord(reader, source.bqhs(), source.bqhe);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    internal void ReadTables(XmlTokenReader reader)
    {
        // read starting element.
        reader.MoveToContent();
        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301116470))
            {
                ReadValueRows(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301116614))
            {
                ReadRecords(reader);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// A non-empty element replaces source.bqhn with a new list, dropping rows from any earlier
    /// call; an empty element leaves the previous list in place.
    /// </summary>
    private void ReadValueRows(XmlTokenReader reader)
    {
        // for empty element
        if (reader.IsEmptyElement())
        {
            // skip it and return
            reader.SkipElementContent();
            return;
        }

        source.bqhn = new List<ValueEntry[]>();

        // read the starting element.
        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301288514))
            {
                // The row size comes from an attribute, defaults to 1 and is clamped at 0. For
                // example, a size of 3 with five value children keeps the first three, and a
                // negative size gives an empty array that stores nothing.
                var cells = new ValueEntry[Math.Max(0, reader.GetAttributeInt(StringTable.xjd(-301096491), null, 1))];
                source.bqhn.Add(cells);

                ReadValueRow(reader, cells);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadValueRow(XmlTokenReader reader, ValueEntry[] cells)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();

        int index = 0;

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301452720))
            {
                string cf = reader.GetAttributeValue(StringTable.xjd(-301125596), null);
                string cn = reader.GetAttributeValue(StringTable.xjd(-301371552), null);
                // Text mode is switched on only for elements whose attribute matches the table
                // string, and switched off straight after reading, so it never carries into the
                // next element.
                reader.SetInTextMode(cf == StringTable.xjd(-301121937));
                string text = reader.ReadElementText();
                reader.SetInTextMode(false);
                var cd = new ValueEntry(TypedValue.ParseCategory(cn), text);
                if (index < cells.Length)
                {
                    cells[index] = cd;
                }
                // The index advances even when the array is full, so later children are read and
                // dropped rather than wrapping round.
                index++;
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadRecords(XmlTokenReader reader)
    {
        // for empty element.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();

        // The list is only replaced when the element has content; a self-closing element keeps
        // whatever bqhl held before.
        source.bqhl = new List<CellRecord2>();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301116620))
            {
                ReadRecord(reader, source.bqhl, source.bqhm);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds the record before any validation, so an empty element or a bad group index still yields
    /// a record with azig set and azih left unset.
    /// </summary>
    private void ReadRecord(XmlTokenReader reader, List<CellRecord2> records, List<ExportContext5> groups)
    {
        var record = new CellRecord2();
        int groupIndex = reader.GetAttributeInt(StringTable.xjd(-301457276), null, 0);
        record.azig = groupIndex;
        records.Add(record);

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // With two groups, an index of 5 or -1 lands here: the content is skipped and the record
        // keeps no values.
        if (groupIndex < 0 || groupIndex >= groups.Count)
        {
            reader.SkipElementContent();
            return;
        }

        var group = groups[groupIndex];
        // One slot per entry of the referenced group; extra value children are read and dropped,
        // and missing ones leave null slots.
        record.azih = new string[group.EnsureEntries().Count];
        int index = 0;

        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301452720))
            {
                var cn = reader.GetAttributeValue(StringTable.xjd(-301125596), null);
                reader.SetInTextMode(cn == StringTable.xjd(-301121937));
                var cf = reader.ReadElementText();
                if (index < record.azih.Length)
                {
                    record.azih[index] = cf;
                }
                index++;
                reader.SetInTextMode(false);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301116513))
            {
                var cc = new string[2];
                cc[0] = reader.GetAttributeValue(StringTable.xjd(-301371552), null);
                cc[1] = reader.ReadElementText();
                // Stores the attribute and text as a pair; if the element repeats, the last one
                // wins.
                record.azif = cc;
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    internal void LoadArrayData(ZipArchive db, string fileName, string safeFileName, int type)
    {
        var parts = EnumStringConverter.adaz(fileName, safeFileName, true);

        var layout = parts[0];
        _ = parts[1];
        // Opens the first part returned by adaz; only the root's matching children produce grids.
        var reader = StreamHelper.OpenEntry(db, layout, true);
        context.Bindings[layout] = string.Empty;

        reader.MoveToContent();
        reader.Read();

        // Each call starts a fresh ArrayTable, so grids from an earlier load are discarded.
        source.bqhg = new ArrayTable();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301288514))
            {
                ReadMatrixRows(reader);
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }
        }

        reader.Close();
    }

    internal void ReadMatrixRows(XmlTokenReader reader)
    {
        // Rows and columns default to 1 and are clamped at 0; the grid is added before the empty
        // check, so a self-closing element still contributes an unfilled grid.
        int rows = Math.Max(0, reader.GetAttributeInt(StringTable.xjd(-301432573), null, 1));
        int cols = Math.Max(0, reader.GetAttributeInt(StringTable.xjd(-301284523), null, 1));
        var grid = new ValueEntry[rows, cols];
        source.bqhg.Add(grid);

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        int r = 0;
        int c = 0;

        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301452720))
            {
                DataCategory category = TypedValue.ParseCategory(reader.GetAttributeValue(StringTable.xjd(-301371552), null));
                var text = reader.ReadContentText();
                reader.SkipElementContent();
                var s1 = new ValueEntry(category, text);
                if (r < rows && c < cols)
                {
                    grid[r, c] = s1;
                }
            }
            // If element is not matching with current element then skip it.
            else
            {
                reader.SkipElementContent();
            }

            // The cursor advances for every child, including skipped ones, so an unknown element
            // still uses up a cell. With 2 rows and 3 columns, children 0 to 2 fill row 0,
            // children 3 to 5 fill row 1, and later children fall outside the grid and are
            // dropped.
            c++;
            if (c >= cols)
            {
                c = 0;
                r++;
            }
        }
    }

    internal void ProcessFileMode(ZipArchive db, string fileName, string safeFileName, int type)
    {
        XmlTokenReader reader;
        var parts = EnumStringConverter.adaz(fileName, safeFileName, true);

        string dataFile = parts[0];
        string dict = parts[1];
        // The dictionary part is read first because the link and folder readers look up their keys
        // in the table it produces.
        reader = StreamHelper.OpenEntry(db, dict, true);
        // Stays empty when the dictionary part cannot be opened, so every later lookup yields null
        // and nothing is resolved.
        var dictTables = new Hashtable();

        if (reader != null)
        {
            dictTables = ChartBindingResolver.bajv(reader, context, context.SourceWorkbook, db, parts[2], dict);
            reader.Close();

            context.Bindings[dict] = string.Empty;
        }

        reader = StreamHelper.OpenEntry(db, dataFile, true);
        // The data part is marked in Bindings even when it cannot be opened.
        context.Bindings[dataFile] = string.Empty;

        if (reader != null)
        {
            // Type 0 reads links and type 1 reads folders; any other value opens and closes the
            // data part without reading it.
            switch (type)
            {
                case 0:
                    ReadLinks(reader, dictTables);
                    break;

                case 1:
                    ReadFolders(reader, dictTables);
                    break;
            }

            reader.Close();
        }
    }

    internal void ReadLinks(XmlTokenReader reader, Hashtable tables)
    {
        reader.MoveToContent();
        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301266815))
            {
                // The attribute has a default from the string table, so an element without it
                // still produces a lookup key.
                var map = reader.GetAttributeValue(StringTable.xjd(-301379500), StringTable.xjd(-301432573));

                var t2 = (FilePathInfo)tables[map];
                // A Hashtable indexer returns null for an unknown key, so unmatched references are
                // ignored.
                if (t2 != null)
                {
                    int index = t2.Acquire(true);

                    source.bqht().lxu(index);
                }
            }

            // continue scanning.
            reader.SkipElementContent();
        }
    }

    internal void ReadFileEntries(XmlTokenReader reader)
    {
        reader.MoveToContent();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            var element = reader.GetQualifiedName();

            if (element == StringTable.xjd(-301116700))
            {
                var pair = new TextPair();
                // Pairs made here get only cauz; cauy stays unset, unlike the pairs built in
                // ReadFileEntry.
                pair.cauz = reader.ReadInnerXml();
                source.bqhq().Add(pair);
            }
            else if (element == StringTable.xjd(-301116713))
            {
                ReadFileEntry(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Each matching child becomes a TextPair holding one attribute in cauy and the inner XML in
    /// cauz, appended to the same list that ReadFileEntries fills.
    /// </summary>
    internal void ReadFileEntry(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301357884))
            {
                var format = reader.GetAttributeValue(StringTable.xjd(-301357850), null);
                var pair = new TextPair();
                pair.cauy = format;
                pair.cauz = reader.ReadInnerXml();
                source.bqhq().Add(pair);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    internal void ReadFolders(XmlTokenReader reader, Hashtable tables)
    {
        reader.MoveToContent();
        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301116830))
            {
                ReadFolder(reader, tables);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadFolder(XmlTokenReader reader, Hashtable tables)
    {
        // Added before the empty check, so a self-closing folder still leaves a default reference
        // in the list.
        var reference = new SheetReference2();
        source.bqhu().Add(reference);

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            var element = reader.GetQualifiedName();

            // Three child kinds fill Text, Scope and Index from the resolved FilePathInfo; a
            // repeated child overwrites the earlier value, and an unresolved key leaves the field
            // untouched.
            if (element == StringTable.xjd(-301241413))
            {
                var info = (FilePathInfo)tables[reader.GetAttributeValue(StringTable.xjd(-301379500), StringTable.xjd(-301432573))];
                if (info != null)
                {
                    reference.Text = info.resolvedPath;
                }
            }
            else if (element == StringTable.xjd(-301116851))
            {
                var info = (FilePathInfo)tables[reader.GetAttributeValue(StringTable.xjd(-301379500), StringTable.xjd(-301432573))];
                if (info != null)
                {
                    reference.Scope = info.resolvedPath;
                }
            }
            else if (element == StringTable.xjd(-301116848))
            {
                var info = (FilePathInfo)tables[reader.GetAttributeValue(StringTable.xjd(-301379500), StringTable.xjd(-301432573))];
                if (info != null)
                {
                    reference.Index = info.Acquire(true);
                }
            }

            // Every child is skipped after its attributes are read, so unknown children need no
            // separate branch.
            reader.SkipElementContent();
        }
    }
}
