/// <summary>
/// Computes the 32-bit FNV-1a hash over a string's UTF-16 code units; null yields 0, while an empty
/// string yields the offset basis.
/// </summary>
internal sealed class FnvHash
{
    internal static uint ComputeFnv1a(string str)
    {
        uint num = 0u;
        if (str != null)
        {
            num = 2166136261u;
            int b = 0;
            while (b < str.Length)
            {
                num = (uint)((str[b] ^ num) * 16777619);
                b++;
            }
        }
        return num;
    }
}
