/*
 * Holds eleven uint hash words and an array of ImageHeader blocks. The constructor zeroes all
 * eleven words and leaves Blocks null.
 */
using System.Diagnostics.CodeAnalysis;
internal sealed class HashState
{
	public uint Hash0;

	public uint Hash1;

	public uint Hash2;

	public uint Hash3;

	public uint Hash4;

	public uint Hash5;

	public uint Hash6;

	public uint Hash7;

	public uint Hash8;

	public uint Hash9;

	public uint Hash10;

	public ImageHeader[] Blocks;

	public HashState()
	{
		Hash0 = 0u;
		uint value = (Hash7 = (Hash4 = (Hash2 = 0u)));
		Hash1 = value;
		value = (Hash5 = (Hash9 = (Hash3 = (Hash6 = 0u))));
		Hash8 = value;
		Hash10 = 0u;
	}
}
