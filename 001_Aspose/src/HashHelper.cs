/// <summary>
/// Computes the 32-bit FNV-1a hash of a string; null gives 0 and empty gives the offset basis.
/// </summary>
internal sealed class HashHelper
{
	internal static uint ComputeFnvHash(string text)
	{
		uint result = 0u;
		if (text != null)
		{
			result = 2166136261u;
			for (int i = 0; i < text.Length; i++)
			{
				result = ((uint)text[i] ^ result) * 16777619;
			}
		}
		return result;
	}
}
