/// <summary>
/// Computes a 32-bit FNV-1a hash over the string's UTF-16 chars, xoring each char and then
/// multiplying; null gives 0.
/// </summary>
internal sealed class FnvHashing
{
    internal static uint ComputeFnvHash(string text)
    {
        uint hash = default;
        if (text != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < text.Length; i++)
            {
                hash = (text[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }
}
