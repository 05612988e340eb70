/// <summary>
/// Reads and edits records laid out as a 32-bit size, a 4-character type and, when the record has
/// an extended size, a 64-bit size, giving an 8- or 16-byte header. Subclasses supply parsing,
/// record creation and the known type list. HasKnownTag scans the first "meta" record's body in
/// 4-byte steps for a known type, then falls back to looking for an "xmp" record. InsertRecord and
/// RemoveLastRecord write or remove bytes and then pop every ancestor off the given stack, adding
/// the size change to each. A 32-bit size that would pass uint.MaxValue becomes an extended size,
/// and every outer ancestor then grows by 8 more bytes.
/// </summary>
internal abstract class RecordStoreBase<T> : BinaryStreamBase where T : class, Record
{

    protected abstract System.Collections.Generic.List<string> GetKnownTypes();
    protected abstract T CreateRecord(long offset, long longSize, string type, bool hasExtendedSize);
    internal abstract System.Collections.Generic.Stack<T> FindRecordPath(string[] boxPath);


    internal abstract System.Collections.Generic.List<T> ReadRecords(string boxType, long offset, long longSize);


    internal abstract T ReadRootRecord();
    private static readonly System.Text.Encoding Utf8Encoding = new System.Text.UTF8Encoding();

    public bool HasKnownTag()
    {
        ActiveStream().Seek(0, System.IO.SeekOrigin.Begin);
        var boxStack = FindRecordPath(new[] {"meta"});
        if (boxStack.Count > 0)
        {
            var meta = boxStack.Pop();
            ActiveStream().Seek(GetDataOffset(meta) + 8, System.IO.SeekOrigin.Begin);
            var end = meta.Offset + meta.LongSize;
            while (ActiveStream().Position < end)
            {
                var boxType = GetConverter().ReadString(ActiveStream(), 4);
                if (GetKnownTypes().Contains(boxType))
                {
                    return true;
                }
            }
        }
        return FindRecordPath(new[] {"xmp"}).Count > 0;
    }
    internal void InsertRecord(string boxType, byte[] data, System.Collections.Generic.Stack<T> parentBoxStack, InsertMode saveOption)
    {
        if (parentBoxStack == null || parentBoxStack.Count == 0)
            throw new System.NotSupportedException("Saving XMP beyond root is not supported.");

        ValidateRecordType(boxType);

        var parent = parentBoxStack.Peek();
        var offset = saveOption == InsertMode.Modify ? GetDataOffset(parent) : parent.Offset + parent.LongSize;
        var boxSize = (uint)(data.Length + 4 + 4);
        GetConverter().ValidateRange(ActiveStream(), offset, offset + boxSize);
        ActiveStream().Position = offset;
        GetConverter().WriteUInt32(ActiveStream(), boxSize);
        GetConverter().WriteString(ActiveStream(), boxType);
        GetConverter().WriteBytes(ActiveStream(), data);

        UpdateParentSizes(parentBoxStack, boxSize);
    }


    internal void WriteRecord(System.IO.Stream stream, string boxType, byte[] data)
    {
        ValidateRecordType(boxType);

        var boxSize = (uint)(data.Length + 4 + 4);
        GetConverter().WriteUInt32(stream, boxSize);
        GetConverter().WriteString(stream, boxType);
        GetConverter().WriteBytes(stream, data);
    }


    internal void RemoveLastRecord(System.Collections.Generic.Stack<T> boxStack)
    {
        if (boxStack != null && boxStack.Count > 0)
        {
            var box = boxStack.Pop();
            GetConverter().RemoveRange(ActiveStream(), box.Offset, box.LongSize);
            UpdateParentSizes(boxStack, -box.LongSize);
        }
    }
    internal void RelocateRecord(T box)
    {
        if (box.Offset + box.LongSize < ActiveStream().Length)
        {
            ActiveStream().Seek(box.Offset, System.IO.SeekOrigin.Begin);
            var data = GetConverter().ReadBytes(ActiveStream(), (int)box.LongSize);
            ActiveStream().Seek(box.Offset + 4, System.IO.SeekOrigin.Begin);
            GetConverter().WriteString(ActiveStream(), "free");
            ActiveStream().Seek(ActiveStream().Length, System.IO.SeekOrigin.Begin);
            ActiveStream().Write(data, 0, data.Length);
        }
    }
    internal static long GetDataOffset(Record box)
    {
        return box.Offset + GetHeaderSize(box);
    }
    internal static long GetDataLength(Record box)
    {
        return box.LongSize - GetHeaderSize(box);
    }
    internal static int GetHeaderSize(Record box)
    {
        return (box.HasExtendedSize ? 8 : 0) + 8;
    }

    private void UpdateParentSizes(System.Collections.Generic.Stack<T> boxStack, long sizeToAdd)
    {
        while (boxStack.Count > 0)
        {
            var box = boxStack.Pop();
            UpdateRecordSize(box, ref sizeToAdd);
        }
    }
    private void UpdateRecordSize(T box, ref long sizeToAdd)
    {
        var newSize = box.LongSize + sizeToAdd;

        if (box.HasExtendedSize)
        {
            ActiveStream().Position = box.Offset + 4 + 4;
            GetConverter().WriteInt64(ActiveStream(), newSize);
        }
        else if (newSize > uint.MaxValue)
        {
            ActiveStream().Position = box.Offset;
            GetConverter().WriteUInt32(ActiveStream(), 1u);
            GetConverter().InsertBytes(ActiveStream(), ActiveStream().Position + 4, GetConverter().GetBytes(newSize + 8));
            sizeToAdd += 8;
        }
        else
        {
            ActiveStream().Position = box.Offset;
            GetConverter().WriteUInt32(ActiveStream(), (uint)newSize);
        }
    }

    private void ValidateRecordType(string boxType)
    {
        if (boxType.Length != 4)
        {
            throw new System.InvalidOperationException("Box name lenght must be 4 characters.");
        }
    }

}
