/*
 * Reads a chart-related XML element from a token reader into the sheet's entry collection. Root
 * attributes set the collection's Caption and Description, each matching child becomes an
 * EntryInfo, and each entry's children are either an item list or one of eleven control elements.
 * ParseChart drives the walk and hands off to ReadItems and ReadControl, and CreateControl picks
 * the control type that ReadControl fills. All helpers share the m_reader field that ParseChart
 * sets first, so they are only meaningful inside a ParseChart call. Every element follows one
 * pattern: attributes, then ResetToRoot, then either skip an empty element or Read inside and loop
 * with DocumentHelpers.AdvanceToStart, skipping unrecognised children.
 */
using System;
using System.Collections;

internal sealed class ChartPartReader3
{
    /// <summary>
    /// Shared cursor for ParseChart and its helpers; replaced at the start of each ParseChart call,
    /// and each helper continues from wherever the previous step left it.
    /// </summary>
    private XmlTokenReader m_reader;

    private WorkbookContext2 m_context;

    /// <summary>
    /// Only stores the workbook context; the reader is supplied later, per call, to ParseChart.
    /// </summary>
    internal ChartPartReader3(WorkbookContext2 context)
    {
        this.m_context = context;
    }

    /// <summary>
    /// Fills sheet.Entries from the element the reader is on. New entries are appended to the
    /// existing collection, so parsing twice into the same sheet adds a second set of entries
    /// rather than replacing the first.
    /// </summary>
    internal void ParseChart(SheetContext2 sheet, XmlTokenReader reader)
    {
        string name;
        EntryInfo entry;
        EntryCollection2 entries = sheet.Entries;
        this.m_reader = reader;
        // Root attribute names are compared exactly as read, without lowercasing, unlike the entry
        // and control attribute names further down.
        if (this.m_reader.HasAttributes())
        {
            while (this.m_reader.MoveToNextAttribute())
            {
                name = this.m_reader.GetQualifiedName();
                if (name == StringTable.GetString(-301303768))
                {
                    entries.Caption = this.m_reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301303790))
                {
                    entries.Description = this.m_reader.ReadValueString();
                }
            }
            // Called after the attribute loop so that the following IsEmptyElement and Read calls
            // act on the element rather than on its last attribute.
            this.m_reader.ResetToRoot();
        }
        // A self-closing root has no children: it is skipped and the method returns with Caption
        // and Description set but no entries added.
        if (this.m_reader.IsEmptyElement())
        {
            this.m_reader.SkipElementContent();
            return;
        }
        // Read steps inside the element; the loop then visits child start elements for as long as
        // DocumentHelpers.AdvanceToStart returns true.
        this.m_reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.m_reader))
        {
            // Only children whose lowercased name equals this table string become entries; any
            // other child at this level is skipped by the final else branch.
            if (this.m_reader.GetQualifiedName().ToLower() == StringTable.GetString(-301241845))
            {
                entry = new EntryInfo();
                // Extras starts empty so that ReadControl can append controls to it directly.
                entry.Extras = new ArrayList();
                // The entry is added before its attributes and children are read, so it stays in
                // the collection even if none of its fields end up set.
                entries.Add(entry);
                if (this.m_reader.HasAttributes())
                {
                    while (this.m_reader.MoveToNextAttribute())
                    {
                        name = this.m_reader.GetQualifiedName().ToLower();
                        if (name == StringTable.GetString(-301357850))
                        {
                            entry.Title = this.m_reader.ReadValueString();
                        }
                        else if (name == StringTable.GetString(-301303686))
                        {
                            entry.Name = this.m_reader.ReadValueString();
                        }
                        else if (name == StringTable.GetString(-301303697))
                        {
                            entry.Subject = this.m_reader.ReadValueString();
                        }
                        else if (name == StringTable.GetString(-301303716))
                        {
                            entry.Keywords = this.m_reader.ReadValueString();
                        }
                    }
                    this.m_reader.ResetToRoot();
                }
                // An empty entry element keeps Items null and Extras empty.
                if (this.m_reader.IsEmptyElement())
                {
                    this.m_reader.SkipElementContent();
                }
                else
                {
                    this.m_reader.Read();
                    while (DocumentHelpers.AdvanceToStart(this.m_reader))
                    {
                        name = this.m_reader.GetQualifiedName().ToLower();
                        // An item-list child replaces entry.Items with the list ReadItems builds;
                        // if the element appears twice, only the last list is kept.
                        if (name == StringTable.GetString(-301425600))
                        {
                            entry.Items = this.ReadItems();
                        }
                        else if (name == StringTable.GetString(-301320717)
                            || name == StringTable.GetString(-301258295)
                            || name == StringTable.GetString(-301321886)
                            || name == StringTable.GetString(-301242071)
                            || name == StringTable.GetString(-301331808)
                            || name == StringTable.GetString(-301426464)
                            || name == StringTable.GetString(-301241565)
                            || name == StringTable.GetString(-301320749)
                            || name == StringTable.GetString(-301308531)
                            || name == StringTable.GetString(-301331812)
                            || name == StringTable.GetString(-301406203))
                        {
                            // The eleven names tested above are the control elements. Seven of
                            // them map to dedicated subclasses in CreateControl; the other four
                            // become a plain FormControl whose Kind records the lowercased element
                            // name.
                            this.ReadControl(entry);
                        }
                        else
                        {
                            // Unrecognised children of an entry are skipped without being read.
                            this.m_reader.SkipElementContent();
                        }
                    }
                }
            }
            else
            {
                this.m_reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the current item-list element into a new list of NameInfo, with one entry per child
    /// whose lowercased name matches a table string; other children are skipped. It returns an
    /// empty list, never null, for a self-closing element or one with no matching children.
    /// </summary>
    private ArrayList ReadItems()
    {
        ArrayList items = new ArrayList();
        if (this.m_reader.IsEmptyElement())
        {
            this.m_reader.SkipElementContent();
            return items;
        }
        this.m_reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.m_reader))
        {
            if (this.m_reader.GetQualifiedName().ToLower() == StringTable.GetString(-301303380))
            {
                NameInfo info = new NameInfo();
                // Each NameInfo is added before its attributes are read, so an item element
                // without attributes still contributes an empty NameInfo.
                items.Add(info);
                if (this.m_reader.HasAttributes())
                {
                    while (this.m_reader.MoveToNextAttribute())
                    {
                        string name = this.m_reader.GetQualifiedName().ToLower();
                        if (name == StringTable.GetString(-301303395))
                        {
                            info.PrimaryText = this.m_reader.ReadValueString();
                        }
                        else if (name == StringTable.GetString(-301334395))
                        {
                            info.SecondaryText = this.m_reader.GetValue();
                        }
                        else if (this.m_reader.GetPrefix() == StringTable.GetString(-301307636) || this.m_reader.GetPrefix().ToLower().EndsWith(StringTable.GetString(-301303423)))
                        {
                            // An attribute that matches neither name above lands here when its
                            // prefix equals one table string or its lowercased prefix ends with
                            // another. If several attributes qualify, the last one read wins.
                            info.TertiaryText = this.m_reader.ReadValueString();
                        }
                    }
                }
                // An item element's children are never read: once its attributes are taken, the
                // whole element is skipped, so nested content is ignored.
                this.m_reader.SkipElementContent();
            }
            else
            {
                this.m_reader.SkipElementContent();
            }
        }
        return items;
    }

    /// <summary>
    /// Creates a control whose type is chosen by the current element's lowercased name, appends it
    /// to entry.Extras, copies recognised attributes, then reads its children. Attributes meant for
    /// one subclass are applied only after a type check; for example, the checked flag is ignored
    /// on any control that is not a CheckBoxControl.
    /// </summary>
    private void ReadControl(EntryInfo entry)
    {
        FormControl control = this.CreateControl(this.m_reader.GetQualifiedName().ToLower());
        // Added first, so the control is kept in Extras even when it has no attributes or
        // children.
        entry.Extras.Add(control);
        if (this.m_reader.HasAttributes())
        {
            while (this.m_reader.MoveToNextAttribute())
            {
                string name = this.m_reader.GetQualifiedName().ToLower();
                // This is the same table string that ParseChart uses for an entry's Title; on a
                // control it sets Name instead.
                if (name == StringTable.GetString(-301357850))
                {
                    control.Name = this.m_reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301303716))
                {
                    control.Text = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301379500))
                {
                    control.Id = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301242323))
                {
                    control.Value = this.m_reader.ReadValueString();
                }
                else if (name == StringTable.GetString(-301303361))
                {
                    control.LinkedCell = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303300))
                {
                    control.InputRange = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303325))
                {
                    control.DefaultValue = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303491))
                {
                    control.CellRange = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303340))
                {
                    // The same attribute name also sets IsSelected on list entries further down.
                    if (control is CheckBoxControl)
                    {
                        ((CheckBoxControl)control).IsChecked = this.m_reader.ReadValueBool(false);
                    }
                }
                else if (name == StringTable.GetString(-301303520))
                {
                    if (control is KeyAlgorithmInfo)
                    {
                        ((KeyAlgorithmInfo)control).Label = this.m_reader.GetValue();
                    }
                }
                else if (name == StringTable.GetString(-301303532))
                {
                    control.CurrentValue = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303432))
                {
                    control.MinValue = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301303448))
                {
                    control.MaxValue = this.m_reader.GetValue();
                }
                else if (name == StringTable.GetString(-301237488))
                {
                    // IsHidden is the negation of ValueContains: it is true when the attribute
                    // value does not contain the table string and false when it does.
                    if (control is OptionControl)
                    {
                        ((OptionControl)control).IsHidden = !this.m_reader.ValueContains(StringTable.GetString(-301364538));
                    }
                }
                else if (name == StringTable.GetString(-301303474))
                {
                    if (control is NamedEntry)
                    {
                        ((NamedEntry)control).Description = this.m_reader.GetValue();
                    }
                }
                else if (name == StringTable.GetString(-301303464))
                {
                    control.LargeChange = this.m_reader.GetValue();
                }
            }
            this.m_reader.ResetToRoot();
        }
            // Children are read only after the attributes, so a self-closing control returns here
            // with just its attributes applied.
            if (this.m_reader.IsEmptyElement())
            {
                this.m_reader.SkipElementContent();
                return;
            }
            this.m_reader.Read();
            while (DocumentHelpers.AdvanceToStart(this.m_reader))
            {
                string childName = this.m_reader.GetQualifiedName().ToLower();
                // An item-list child replaces control.Items with a fresh list from ReadItems, for
                // every control type.
                if (childName == StringTable.GetString(-301425600))
                {
                    control.Items = this.ReadItems();
                }
                else if (childName == StringTable.GetString(-301242186))
                {
                    // List entries are only collected for a ListBoxData; on any other control the
                    // element is skipped and the loop moves to the next child.
                    if (!(control is ListBoxData))
                    {
                        this.m_reader.SkipElementContent();
                        continue;
                    }
                    // Each list entry becomes a ConfigEntry appended to the ListBoxData's Items,
                    // the list that CreateControl created.
                    ConfigEntry item = new ConfigEntry();
                    ((ListBoxData)control).Items.Add(item);
                    if (this.m_reader.HasAttributes())
                    {
                        while (this.m_reader.MoveToNextAttribute())
                        {
                            // As with the root attributes in ParseChart, these names are not
                            // lowercased, so they must match the table strings exactly.
                            string attributeName = this.m_reader.GetQualifiedName();
                            if (attributeName == StringTable.GetString(-301242323))
                            {
                                item.Value = this.m_reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.GetString(-301303340))
                            {
                                item.IsSelected = this.m_reader.ReadValueBool(false);
                            }
                        }
                        this.m_reader.ResetToRoot();
                    }
                    // Both branches skip the element, so any children of a list entry are ignored
                    // whether or not it is self-closing.
                    if (this.m_reader.IsEmptyElement())
                    {
                        this.m_reader.SkipElementContent();
                    }
                    else
                    {
                        this.m_reader.SkipElementContent();
                    }
                }
                else
                {
                    this.m_reader.SkipElementContent();
                }
            }
    }

    /// <summary>
    /// Maps a lowercased element name to a new control. Seven names have dedicated subclasses, and
    /// any other name yields a base FormControl with Kind set to that name, so the result is never
    /// null.
    /// </summary>
    private FormControl CreateControl(string kind)
    {
        FormControl control = null;
        if (kind == StringTable.GetString(-301320749))
        {
            // ListBoxData is the only type created with its Items list already set, which
            // ReadControl relies on when it appends list entries.
            control = new ListBoxData
            {
                Items = new ArrayList()
            };
        }
        else if (kind == StringTable.GetString(-301320717))
        {
            control = new NamedEntry();
        }
        else if (kind == StringTable.GetString(-301331808))
        {
            control = new CheckBoxControl();
        }
        else if (kind == StringTable.GetString(-301258295))
        {
            control = new KeyAlgorithmInfo();
        }
        else if (kind == StringTable.GetString(-301321886))
        {
            control = new ComboBoxItem();
        }
        else if (kind == StringTable.GetString(-301331812))
        {
            control = new OptionControl();
        }
        else if (kind == StringTable.GetString(-301406203))
        {
            control = new TimeFormatValue();
        }
        else
        {
            // Kind is assigned only for this fallback type; the dedicated subclasses are returned
            // without it.
            control = new FormControl();
            control.Kind = kind;
        }
        return control;
    }
}
