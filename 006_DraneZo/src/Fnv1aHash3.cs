/// <summary>
/// Класс хеширования
/// </summary>
internal sealed class Fnv1aHash3
{
	/// <summary>
	/// Хеширование
	/// </summary>
	internal static uint ComputeFnv1aHash(string text)
	{
		uint num = default(uint);
		if (text != null)
		{
			// 32-bit FNV-1a over UTF-16 chars; null gives 0, an empty string gives the offset
			// basis 2166136261.
			num = 2166136261u;
			for (int i = 0; i < text.Length; i++)
			{
				num = (num ^ (uint)text[i]) * 16777619u;
			}
		}
		return num;
	}
}
