/*
 * Read-only view over an ExtensionSequence record. PublicKey is read once in the constructor, and
 * any exception from that read is rethrown as a DerDecodeException carrying the original message.
 * The other getters read the record afresh on each call.
 */
using System;

internal sealed class RecordView2
{
    private readonly Asn1Node m_cursor;
    internal readonly ExtensionSequence Record;

    internal RecordView2( ExtensionSequence record )
    {
        Record = record;
        try
        {
            m_cursor = record.PublicKey;
        }
        catch ( Exception e )
        {
            throw new DerDecodeException( string.Format( StringTable5.Lookup( -844312226 ), e.Message ) );
        }
    }

    internal bool IsSentinel()
    {
        // The record counts as a sentinel when the first byte of Critical's encoding is 255; an
        // empty byte array raises IndexOutOfRangeException.
        return Record.Critical.GetBytes()[0] == 255;
    }

    internal SequenceNode GetReference()
    {
        return Record.Constraints;
    }

    internal Asn1Node GetCursor()
    {
        return m_cursor;
    }

    internal string GetLabel()
    {
        return Record.Issuer.ToString();
    }

    internal IntegerValue2 GetOffset()
    {
        return (IntegerValue2)Record.Number.GetValue();
    }

    internal Envelope GetDescriptor()
    {
        return Record.Tagged0;
    }

    internal IntegerValue2 GetOptionalOffset()
    {
        // A missing PathLength yields a default IntegerValue2 instead of null.
        if ( Record.PathLength == null )
            return new IntegerValue2();
        return new IntegerValue2( (uint)Record.PathLength.GetValue() );
    }

    internal byte[] GetOffsetBytes()
    {
        return Record.PathLength.GetBytes();
    }

    internal Asn1Node GetKeyRange()
    {
        return Record.Serial.Items;
    }

    internal string GetKeyName()
    {
        // With no items the key name is empty; otherwise it is the text of the first item.
        if ( Record.Serial.Items.GetCount() == 0 )
            return string.Empty;
        return Record.Serial.Items[0].GetText();
    }

    internal byte[] GetKeyData()
    {
        return Record.Serial.Data;
    }

    internal byte[] GetPayload()
    {
        // Re-encodes the whole record on every call.
        return Record.Encode().GetEncoded();
    }
}
