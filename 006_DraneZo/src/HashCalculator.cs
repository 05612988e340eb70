/*
 * Computes the 32-bit FNV-1a hash over a string's UTF-16 chars and returns 0 for null.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class HashCalculator
{
	internal static uint ComputeHash(string globalConfig)
	{
		uint result = default(uint);
		if (globalConfig != null)
		{
			result = 2166136261u;
			int i = 0;
			for (; i < globalConfig.Length; i++)
			{
				// Each char is XORed in before multiplying by the FNV prime, wrapping modulo 2^32.
				// An empty string yields the offset basis 2166136261.
				result = ((globalConfig[i] ^ result) * 16777619u);
			}
		}
		return result;
	}
}
