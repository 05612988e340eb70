/// <summary>
/// Hashes each UTF-16 code unit of a string with 32-bit FNV-1a; null text gives zero.
/// </summary>
internal sealed class Fnv1aHash
{
		internal static uint ComputeFnv1aHash(string text)
		{
				uint num = 0u;
				if (text != null)
				{
						num = 2166136261u;
						for (int i = 0; i < text.Length; i++)
						{
								num = ((uint)text[i] ^ num) * 16777619u;
						}
				}
				return num;
		}
}
