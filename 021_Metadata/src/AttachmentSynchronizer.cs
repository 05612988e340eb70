/*
 * Applies one tag change, either a removal or a set, to an ordered list of records in a TIFF-style
 * layout, then rewrites the group records through the codec. Synchronize picks a collector from
 * the validator's kind. The collector turns matching payloads into a list of change entries.
 * ApplyChanges edits the list in order and shifts the records that follow each edit, and
 * WriteGroups writes every IGroupItem at the end. The list passed to the constructor is the one
 * GetItems returns and is changed in place.
 */
using System.Collections.Generic;



internal sealed class AttachmentSynchronizer
{
    private readonly List<AlignedRecord> items;
    private readonly BinaryStreamCodec codec;

    public AttachmentSynchronizer(List<AlignedRecord> items, BinaryStreamCodec codec)
    {
        this.items = items;
        this.codec = codec;
    }

    public List<AlignedRecord> GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Append and Prepend throw before anything is collected. A Set always yields at least one
    /// change, an Update or an Add, so it returns true. A Remove returns false when no payload has
    /// the tag id.
    /// </summary>
    public bool Synchronize(ContentValidator validator, FlagOption option)
    {
        switch (option)
        {
            case FlagOption.Append:
            case FlagOption.Prepend:
                throw new System.NotImplementedException();
        }

        List<ValidatedMetadataValue> changes;

        switch (validator.GetKey())
        {
            case ContentKind.Remove:
                changes = this.CollectRemovals(validator.GetValue());
                break;
            case ContentKind.Set:
                // The validator's context becomes the new content through an "as" cast, so a
                // context that is not a byte array arrives as null.
                changes = this.CollectUpdates(validator.GetValue(), validator.GetContext() as byte[]);
                break;
            default:
                throw new System.NotImplementedException();
        }

        if (changes != null && changes.Count > 0)
        {
            this.ApplyChanges(changes);
            this.WriteGroups();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only records whose Alignment is Payload are cast and compared, and every payload with the
    /// tag id gets a Remove entry, so duplicates all go.
    /// </summary>
    private List<ValidatedMetadataValue> CollectRemovals(TiffTagEntry tag)
    {
        var changes = new List<ValidatedMetadataValue>();

        foreach (AlignedRecord item in this.items)
        {
            if (item.Alignment() != ItemState.Payload)
            {
                continue;
            }

            if (((TiffTagPayload)item).kkk().GetTagId() == tag.GetTagId())
            {
                changes.Add(new ValidatedMetadataValue(ChangeKind.Remove, item));
            }
        }

        return changes;
    }

    /// <summary>
    /// The first matching payload whose cek().hzi() is 0 is updated in place, and every other match
    /// is removed. Example: matches with hzi values 1, 0, 0 give Remove, Update, Remove. If nothing
    /// was updated, a trailing Add entry carries the tag and data.
    /// </summary>
    private List<ValidatedMetadataValue> CollectUpdates(TiffTagEntry tag, byte[] data)
    {
        var changes = new List<ValidatedMetadataValue>();
        var updated = false;
        foreach (var item in this.items)
        {
            var payload = item as TiffTagPayload;
            if (payload != null && payload.kkk().GetTagId() == tag.GetTagId())
            {
                if (!updated)
                {
                    if (payload.cek().hzi() == 0)
                    {
                        changes.Add(new ValidatedMetadataValue(ChangeKind.Update, item, data));
                        updated = true;
                    }
                    else
                    {
                        changes.Add(new ValidatedMetadataValue(ChangeKind.Remove, item));
                    }
                }
                else
                {
                    changes.Add(new ValidatedMetadataValue(ChangeKind.Remove, item));
                }
            }
        }

        if (!updated)
        {
            changes.Add(new ValidatedMetadataValue(ChangeKind.Add, tag, data));
        }

        return changes;
    }

    private void ApplyChanges(IEnumerable<ValidatedMetadataValue> changes)
    {
        foreach (var change in changes)
        {
            var value = change.GetValue();
            ChangeKind kind = change.GetKey();
            switch (kind)
            {
                case ChangeKind.Remove:
                    TiffTagPayload removed = (TiffTagPayload)value;
                    // The size is negated so that records after the removed payload move back by
                    // its data size.
                    var removedSize = -(int)removed.DataSize();
                    var removedIndex = this.items.IndexOf(removed);
                    this.items.RemoveAt(removedIndex);
                    this.ShiftOffsets(removedSize, removedIndex);
                    // The owner's index is taken after the removal, and the records after the
                    // owner move back 12 bytes, the size of one TIFF directory entry, once fil has
                    // been given the payload's entry.
                    var ownerNext = this.items.IndexOf(removed.cek()) + 1;
                    removed.cek().CurrentOffset().fil(removed.kkk());
                    this.ShiftOffsets(-12, ownerNext);
                    break;

                case ChangeKind.Update:
                    TiffTagPayload updated = (TiffTagPayload)value;
                    // Example: an old size of 20 and new content of 32 bytes give a delta of 12,
                    // so every later record moves forward 12.
                    var delta = (int)(((byte[])change.GetContext()).Length - (long)updated.DataSize());
                    var updatedNext = this.items.IndexOf(updated) + 1;
                    updated.SetPayload((byte[])change.GetContext());
                    this.ShiftOffsets(delta, updatedNext);
                    break;

                case ChangeKind.Add:
                    var tag = (TiffTagEntry)change.GetValue();
                    var data = (byte[])change.GetContext();
                    // The new payload's offset is derived by HashMixer.ddz from the end offset of
                    // the last record, so the list must not be empty here.
                    var offset = HashMixer.ddz(this.items[this.items.Count - 1].EndOffset());
                    var size = (uint)data.Length;
                    tag.SetByteSize(size);
                    TiffValueHelper.WriteValueOffset(tag, (ByteOrderConverter)this.codec, offset);
                    // The first record must be a RawMetadataValue; its interpreter receives the
                    // tag entry through fim and owns the new payload, and the records after it
                    // move forward 12 bytes for the added entry.
                    var interpreter = ((RawMetadataValue)this.items[0]).GetInterpreter();
                    interpreter.CurrentOffset().fim(tag);
                    TiffTagPayload added = new TiffTagPayload(offset, size, interpreter, tag);
                    added.SetPayload(data);
                    this.items.Add(added);
                    var interpreterNext = this.items.IndexOf(interpreter) + 1;
                    this.ShiftOffsets(12, interpreterNext);
                    break;

                default:
                    throw new System.NotImplementedException();
            }
        }
    }

    /// <summary>
    /// The running shift is handed to each record from startIndex on, and whatever GetPadding
    /// returns is added before the next record. Example: delta -12 with returns 0 and 1 gives
    /// shifts of -12, -12 and then -11.
    /// </summary>
    private void ShiftOffsets(int delta, int startIndex)
    {
        var shift = delta;

        for (var i = startIndex; i < this.items.Count; i++)
        {
            var padding = this.items[i].GetPadding(shift);
            shift += padding;
        }
    }

    /// <summary>
    /// Runs only after every change has been applied, so group content is written once, in list
    /// order.
    /// </summary>
    private void WriteGroups()
    {
        foreach (var item in this.items)
        {
            var group = item as IGroupItem;
            if (group != null)
            {
                group.WriteContent(this.codec);
            }
        }
    }
}
