/*
 * Binary-serializable holder of a PayloadData and an ExtraPayload. Its weight decides how many
 * parts are processed: above zero, the payload is read or written; above one, the extra part is
 * handled too. The reader and the writer apply the same thresholds, so the data is only read back
 * correctly with the weight that was used to write it.
 */
using System.IO;

internal sealed class SaveData : StreamSerializable, IWeighted
{
    /// <summary>
    /// The default of 2 round-trips both parts. SetWeight(1) skips the extra part, and 0 or below
    /// skips both.
    /// </summary>
    private short __weight = 2;
    
    private PayloadData __payload = new PayloadData();
    
    private ExtraPayload __extraPayload = new ExtraPayload();
    
    public PayloadData GetPayload()
    {
        return __payload;
    }

    public void SetPayload(PayloadData value)
    {
        __payload = value;
    }

    protected override void __nf3395a8c2f75241110fabb8d(BinaryReader reader)
    {
        if (__weight > 0)
        {
            __payload.__n7cf865b94ba8e7be502cb3e5(reader);
        }

        if (__weight > 1)
        {
            __extraPayload.__n7cf865b94ba8e7be502cb3e5(reader);
        }
    }

    protected override void __n05f99e804bfec4e78fe02732(BinaryWriter writer)
    {
        if (__weight > 0)
        {
            __payload.__nfcec6870ab2b2b4b1f6f3c35(writer);
        }

        if (__weight > 1)
        {
            __extraPayload.__nfcec6870ab2b2b4b1f6f3c35(writer);
        }
    }

    public void SetWeight(short value)
    {
        __weight = value;
    }
}
