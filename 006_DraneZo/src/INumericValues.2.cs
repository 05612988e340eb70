/// <summary>
/// Exposes arrays of long and int slots and several object handles, sets decimal and counter values
/// with flagged variants, and returns values through TakeDecimalSlot and TakeCounter.
/// </summary>
internal interface INumericValues
{
    long[] GetLongSlots();

    long[] GetTotalSlots();

    int[] GetIntSlots();

    long[] GetHitSlots();

    object GetOwner();

    object GetObjectSlot();

    object GetHandle();

    long[] GetMissSlots();

    object GetState();

    void SetDecimalValue(decimal value);

    void SetCounterValue(long value);

    void SetCounterValueFlagged(long value, bool flag);

    void SetDecimalValueFlagged(decimal value, bool flag);

    decimal TakeDecimalSlot();

    long TakeCounter();
}
