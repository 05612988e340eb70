/*
 * Represents one option of a choice form field, addressed by its 1-based FieldIndex, on top of the
 * owner's option array and its sorted array of selected indices. An option entry is either a
 * single text or a pair whose second element is the caption. SetSelected keeps the index array in
 * order. UpdateValues then rebuilds the owner's value array from the selected options' first
 * elements, and finally the target field is told to update.
 */
using System;
internal sealed class ComboFieldWidget : FormFieldBinding2 {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetValue() {
        return base.GetValue();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(string value) {
        base.SetValue(value);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetCaption() {
        // A null option array yields null rather than an error, and FieldIndex - 1 turns the
        // 1-based index into an array position.
        IMutableNodeList options = FormFieldBinding3.GetFieldArray(Owner);
        if (options != null) {
            if (options[FieldIndex - 1].HasSdl()) {
                return options[FieldIndex - 1].GetSdl()[1].GetEpg().ReadToken();
            }
            return options[FieldIndex - 1].GetEpg().ReadToken();
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetCaption(string value) {
        IMutableNodeList options = FormFieldBinding3.GetFieldArray(Owner);
        if (options != null) {
            // For a pair, only the second element, the caption, is swapped, so the first element
            // that UpdateValues reads stays intact; otherwise the whole entry is replaced at the
            // same position.
            if (options[FieldIndex - 1].HasSdl()) {
                options[FieldIndex - 1].GetSdl().RemoveAt(1);
                options[FieldIndex - 1].GetSdl().Insert(new EncodedText2((DocumentContext)options, value), 1);
                return;
            }
            options.RemoveAt(FieldIndex - 1);
            options.Insert(new EncodedText2((DocumentContext)options, value), FieldIndex - 1);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSelected() {
        string indicesKey = StringDecoder2.GetString(1580727643);
        if (!Owner.ContainsKey(indicesKey) || !Owner[indicesKey].HasSdl()) {
            return false;
        }
        // The scan assumes ascending indices: once an entry reaches FieldIndex, the 0-based target
        // can no longer appear, so the loop stops early; entries without a number are skipped.
        foreach (IStreamObject item in Owner[indicesKey].GetSdl()) {
            if (!item.HasSm()) {
                continue;
            }
            if (item.GetSm().IntValue() == FieldIndex - 1) {
                return true;
            }
            if (item.GetSm().IntValue() >= FieldIndex) {
                break;
            }
        }
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetSelected(bool selected) {
        string indicesKey = StringDecoder2.GetString(1580727643);
        // Selection can change only when this flag bit is set, otherwise an ArgumentException is
        // raised; a present key holding a non-list throws, while a missing key gets a new empty
        // list.
        if ((DraneZo.Annotations.WidgetAnnotation.GetFieldFlags(Owner) & 2097152) != 0) {
            IMutableNodeList indices = Owner[indicesKey] as IMutableNodeList;
            if (indices == null) {
                if (Owner.ContainsKey(indicesKey)) {
                    throw new DraneZo.PdfException(StringDecoder2.GetString(1581039016));
                }
                indices = new JsonArrayNode((DocumentContext)Owner);
                Owner.Add(indicesKey, (IStreamObject)indices);
            }
            // Finds the first slot whose index is at least the target, so an insert keeps the
            // order; e.g. indices [0, 3] with FieldIndex 3 (target 2) give position 1, and
            // selecting yields [0, 2, 3].
            int position = 0;
            foreach (IStreamObject item in indices) {
                if (item.HasSm() && item.GetSm().IntValue() >= FieldIndex - 1) {
                    break;
                }
                position++;
            }
            // Selecting an index already present, or deselecting an absent one, leaves the array
            // unchanged.
            if (indices.GetCount() > position) {
                if (indices[position].GetSm().IntValue() == FieldIndex - 1) {
                    if (!selected) {
                        indices.RemoveAt(position);
                    }
                } else if (selected) {
                    indices.Insert(new NumericValue4((double)(FieldIndex - 1)), position);
                }
            } else if (selected) {
                indices.Insert(new NumericValue4((double)(FieldIndex - 1)), position);
            }
        } else {
            throw new ArgumentException(StringDecoder2.GetString(1581038714));
        }
        UpdateValues();
        if (TargetField != null) {
            TargetField.Update();
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetFieldIndex() {
        return FieldIndex;
    }
    /// <summary>
    /// Maps each selected index to its option's export text, which is the first element of a pair
    /// or else the whole entry, and stores the list under the values key.
    /// </summary>
    private void UpdateValues() {
        IMutableNodeList indices = Owner[StringDecoder2.GetString(1580727643)] as IMutableNodeList;
        IMutableNodeList options = FormFieldBinding3.GetFieldArray(Owner);
        JsonArrayNode values = new JsonArrayNode((DocumentContext)Owner);
        foreach (IStreamObject item in indices) {
            INumericValue number = (INumericValue)item;
            if (number != null) {
                int index = number.IntValue();
                ITextCursor text = options[index].HasSdl() ? options[index].GetSdl()[0].GetEpg() : options[index].GetEpg();
                values.Add(new EncodedText2((DocumentContext)Owner, text.ReadToken()));
            }
        }
        Owner.Set(StringDecoder2.GetString(1580565914), values);
    }
}
