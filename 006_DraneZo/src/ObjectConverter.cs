/// <summary>
/// Unpacks a CursorState passed in as an object. Each method XORs the object's hash code with a
/// value built from its own constant table and compares the result with gjey. ExtractCode returns
/// ctj.None on a mismatch or on non-CursorState input, and ExtractData returns null in those cases.
/// ExtractData also requires gjew to be ctj.Data and gjex to be a non-empty object array whose
/// first item is a byte array, which becomes the buffer's Payload.
/// </summary>
internal static class ObjectConverter
{
    public static ctj ExtractCode(object value)
    {
        CursorState state = value as CursorState;
        if (state == null) { return ctj.None; }
        int[] factors = { 12672, 9753, 3823, 13641225, 9009800, 191398324, 13 };
        int check = state.GetHashCode()
                ^ (factors[0] * factors[1] + factors[2])
                ^ (factors[3] - factors[4])
                ^ (factors[5] / factors[6]);

        if (check != state.gjey) { return ctj.None; }

        return (ctj)state.gjew;
    }

    public static ByteBuffer5 ExtractData(object value)
    {
        CursorState state = value as CursorState;
        if (state == null) { return null; }

        int[] factors = { 865156873, 7, 7852, 12478, 4611095, 83131, 177, 8761 };
        int check = (state.GetHashCode())
                ^ (factors[0] / factors[1])
                ^ (factors[2] + factors[3] + factors[4])
                ^ (factors[5] * factors[6] + factors[7]);
        if (check != state.gjey)
        {
            return null;
        }
        object[] items = state.gjex as object[];

        if (items == null || items.Length == 0 || (ctj)state.gjew != ctj.Data || !(items[0] is byte[]))
        {
            return null;
        }

        byte[] bytes = ((byte[])items[0]);
        ByteBuffer5 buffer = new ByteBuffer5();
        buffer.Payload = bytes;
        return buffer;
    }
}
