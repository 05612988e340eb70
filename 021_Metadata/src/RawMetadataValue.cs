using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Raw metadata record.
/// </summary>
internal sealed class RawMetadataValue : AlignedRecord
{
    private byte[] _aPP1Data;
    private TreeNode2 _raw;

    /// <summary>
    /// The record length stays 2 + 2 + 4 = 8 bytes, whatever node or byte order is given.
    /// </summary>
    public RawMetadataValue(uint offset, TreeNode2 raw) : base(offset)
    {
        SetInterpreter(raw);
    }

    /// <summary>
    /// This picks one of two fixed byte arrays by byte order. The other constructor leaves the raw
    /// bytes null, so HasData stays false.
    /// </summary>
    public RawMetadataValue(uint offset, TreeNode2 raw, ByteOrder byteOrder) : this(offset, raw)
    {
        SetRawBytes(byteOrder == ByteOrder.BigEndian ? ByteOrderDetector2.ecs : ByteOrderDetector2.ecr);
    }

    /// <summary>
    /// Gets the record state.
    /// </summary>
    public override ItemState Alignment() => ItemState.Unknown;

    /// <summary>
    /// Gets the total size of the record.
    /// </summary>
    public override uint Length() => 2u + 2u + 4u;

    /// <summary>
    /// Gets the raw data bytes.
    /// </summary>
    /// <value>
    /// The raw data bytes.
    /// </value>
    public byte[] GetRawBytes()
    {
        return _aPP1Data;
    }

    private void SetRawBytes(byte[] value)
    {
        _aPP1Data = value;
    }

    /// <summary>
    /// Gets the raw node.
    /// </summary>
    public TreeNode2 GetInterpreter()
    {
        return _raw;
    }

    private void SetInterpreter(TreeNode2 value)
    {
        _raw = value;
    }

    /// <summary>
    /// Gets the size of the raw data.
    /// </summary>
    public uint GetByteSize()
    {
        // The node must be an AlignedRecord: any other node type throws InvalidCastException, and
        // a null node throws NullReferenceException.
        return ((AlignedRecord)GetInterpreter()).CurrentOffset();
    }

    /// <summary>
    /// Gets a value indicating whether this instance has data.
    /// </summary>
    public override bool HasData => GetRawBytes() != null;

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // This shows the size taken from the node's current offset, not the length of the raw byte
        // array.
        return string.Format(StringTable.GetTagName(-510299646), GetByteSize());
    }
}
