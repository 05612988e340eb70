/*
 * Represents one option of a choice field, identified by a one-based index into the field's option
 * list. ExportValue reads or replaces that option's text, and takes the second element when the
 * option is itself an array. Checked reads and edits a list of selected zero-based indices kept in
 * the field dictionary. After each edit, UpdateValue rebuilds the field's value array from those
 * indices and the owner, if any, is refreshed.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System;

internal sealed class NodeReference : IItem2
{
    public override string Name
    {
        get
        {
            return base.Name;
        }
        set
        {
            base.Name = value;
        }
    }

    /// <summary>
    /// index is one-based, so every lookup into the option list uses index - 1. With no option list
    /// the getter returns null and the setter does nothing.
    /// </summary>
    public override string ExportValue
    {
        get
        {
            IItemList3 k = ItemSourceBase.GetOptions(fieldDictionary);
            if (k != null)
            {
                if (k[index - 1].IsArray())
                {
                    return k[index - 1].ToArray()[1].AsString().GetFont();
                }
                return k[index - 1].AsString().GetFont();
            }
            return null;
        }
        set
        {
            IItemList3 k9 = ItemSourceBase.GetOptions(fieldDictionary);
            if (k9 != null)
            {
                if (k9[index - 1].IsArray())
                {
                    // For an array option only the second element is replaced in place, and the
                    // first element is left unchanged.
                    k9[index - 1].ToArray().RemoveAt(1);
                    k9[index - 1].ToArray().Insert(new PdfString((INodeContainer)k9, value), 1);
                }
                else
                {
                    k9.RemoveAt(index - 1);
                    k9.Insert(new PdfString((INodeContainer)k9, value), index - 1);
                }
            }
        }
    }

    public override bool Checked
    {
        get
        {
            // Non-numeric entries are skipped, and the loop stops once a number reaches index, so
            // it relies on the selected indices being in ascending order.
            if (!fieldDictionary.ContainsKey(StringTable5.Lookup(-844737606)) || !fieldDictionary[StringTable5.Lookup(-844737606)].IsArray())
            {
                return false;
            }
            foreach (PdfObject item in fieldDictionary[StringTable5.Lookup(-844737606)].ToArray())
            {
                if (!item.IsNumber())
                {
                    continue;
                }
                if (item.AsNumber().GetInt() == index - 1)
                {
                    return true;
                }
                if (item.AsNumber().GetInt() >= index)
                {
                    break;
                }
            }
            return false;
        }
        set
        {
            IItemList3 k9;
            // The selection can change only when the field flags have bit 0x200000 set; otherwise
            // an ArgumentException is thrown before anything is changed.
            if ((DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(fieldDictionary) & 0x200000) != 0)
            {
                k9 = fieldDictionary[StringTable5.Lookup(-844737606)] as IItemList3;
                if (k9 == null)
                {
                    // A value stored under the key that is not a list is rejected, while a missing
                    // key gets a new empty array added to the dictionary.
                    if (fieldDictionary.ContainsKey(StringTable5.Lookup(-844737606)))
                    {
                        throw new DraneZo.PdfException(StringTable5.Lookup(-844303524));
                    }
                    k9 = new PdfArray2((INodeContainer)fieldDictionary);
                    fieldDictionary.Add(StringTable5.Lookup(-844737606), (PdfObject)k9);
                }
                // num2 ends at the position of the first number not below index - 1, which keeps
                // the list ascending. Example: with indices [0, 4] and index 3, num2 is 1, so
                // checking inserts 2 there and gives [0, 2, 4].
                int num2 = 0;
                foreach (PdfObject item in k9)
                {
                    if (item.IsNumber() && item.AsNumber().GetInt() >= index - 1)
                    {
                        break;
                    }
                    num2++;
                }
                // If the entry found already equals index - 1, unchecking removes it. Checking an
                // entry that is already present, or unchecking one that is absent, leaves the list
                // unchanged.
                if (k9.Count() > num2)
                {
                    if (k9[num2].AsNumber().GetInt() == index - 1)
                    {
                        if (!value)
                        {
                            k9.RemoveAt(num2);
                        }
                    }
                    else if (value)
                    {
                        k9.Insert(new PdfNumber(index - 1), num2);
                    }
                }
                else if (value)
                {
                    k9.Insert(new PdfNumber(index - 1), num2);
                }
            }
            else
            {
                throw new ArgumentException(StringTable5.Lookup(-844303574));
            }
            UpdateValue();
            if (owner != null)
            {
                owner.Refresh();
            }
        }
    }

    public override int Index
    {
        get
        {
            return index;
        }
    }

    /// <summary>
    /// Maps each numeric selected index to its option's text, using the second element for array
    /// options. The resulting strings replace the entry under the value key, and non-numeric
    /// entries are skipped.
    /// </summary>
    private void UpdateValue()
    {
        IItemList3 a = fieldDictionary[StringTable5.Lookup(-844737606)] as IItemList3;
        IItemList3 k = ItemSourceBase.GetOptions(fieldDictionary);
        PdfArray2 values = new PdfArray2((INodeContainer)fieldDictionary);
        foreach (PdfObject item in a)
        {
            INumericValue number = (object)item as INumericValue;
            if (number != null)
            {
                int num = number.GetInt();
                ITextRange text = k[num].IsArray() ? k[num].ToArray()[1].AsString() : k[num].AsString();
                values.Append(new PdfString((INodeContainer)fieldDictionary, text.GetFont()));
            }
        }
        fieldDictionary.Update(StringTable5.Lookup(-844883851), values);
    }
}
