/// <summary>
/// Computes the 32-bit FNV-1a hash of a string's UTF-16 code units and returns zero for null input.
/// </summary>
internal sealed class HashUtil
{
    internal static uint ComputeHash(string text)
    {
        uint hash = default;
        if (text != null)
        {
            hash = 2166136261U;
            for (int i = 0; i < text.Length; i++)
            {
                hash = (text[i] ^ hash) * 16777619U;
            }
        }

        return hash;
    }
}
