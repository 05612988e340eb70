/// <summary>
/// Computes a 32-bit FNV-1a hash over a string's UTF-16 characters. Null gives 0 and an empty
/// string gives the offset basis.
/// </summary>
internal sealed class Fnv1aHasher
{
    internal static uint ComputeHash(string text)
    {
        uint hash = 0U;
        if (text != null)
        {
            hash = 2166136261U;
            for (int i = 0; i < text.Length; i++)
            {
                hash = ((uint)text[i] ^ hash) * 16777619U;
            }
        }
        return hash;
    }
}
