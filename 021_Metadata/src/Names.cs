/*
 * Six integer-keyed lookup tables, each a sealed subclass of LookupBase<int> holding a private
 * static dictionary from small integer codes to strings returned by StringLookup.goo. Each
 * dictionary is built once, when its class is first initialized, so the goo calls for a table run
 * at that moment. Key sets differ per table and have gaps, so a code present in one table may be
 * absent from another.
 */
using System.Collections.Generic;

internal sealed class FirstNameTable : LookupBase<int>
{
	/// <summary>
	/// Keys 0 through 4 run without gaps; a collection initializer calls Add, so a repeated key
	/// here would throw while the type initializes.
	/// </summary>
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ 0, StringLookup.goo(-510308702) },
		{ 1, StringLookup.goo(-510320717) },
		{ 2, StringLookup.goo(-510320706) },
		{ 3, StringLookup.goo(-510320759) },
		{ 4, StringLookup.goo(-510320745) }
	};
}

internal sealed class SecondNameTable : LookupBase<int>
{
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ 0, StringLookup.goo(-510332791) },
		{ 1, StringLookup.goo(-510332821) },
		{ 2, StringLookup.goo(-510332863) },
		{ 3, StringLookup.goo(-510332838) },
		{ 4, StringLookup.goo(-510322186) }
	};
}

internal sealed class ThirdNameTable : LookupBase<int>
{
	/// <summary>
	/// Key 2 is absent, and key 0 uses the same goo argument as key -1 in FourthNameTable.
	/// </summary>
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ 0, StringLookup.goo(-510310068) },
		{ 1, StringLookup.goo(-510348540) },
		{ 3, StringLookup.goo(-510348575) }
	};
}

internal sealed class FourthNameTable : LookupBase<int>
{
	/// <summary>
	/// Codes are sparse: -1, 0 to 2, 5 to 10, 14 to 16, and a high group from 128 to 143 with gaps.
	/// </summary>
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ -1,  StringLookup.goo(-510310068) },
		{  0, StringLookup.goo(-510310234) },
		{  1, StringLookup.goo(-510310222) },
		{  2, StringLookup.goo(-510310211) },
		{  5, StringLookup.goo(-510310263) },
		{  6, StringLookup.goo(-510310246) },
		{  7, StringLookup.goo(-510310293) },
		{  8, StringLookup.goo(-510310284) },
		{  9, StringLookup.goo(-510310331) },
		{ 10, StringLookup.goo(-510310316) },
		{ 14, StringLookup.goo(-510310356) },
		{ 15, StringLookup.goo(-510310338) },
		{ 16, StringLookup.goo(-510310392) },
		{128, StringLookup.goo(-510310374) },
		{129, StringLookup.goo(-510308370) },
		{130, StringLookup.goo(-510308413) },
		{137, StringLookup.goo(-510308399) },
		{142, StringLookup.goo(-510308444) },
		{143, StringLookup.goo(-510308418) }
	};
}

internal sealed class FifthNameTable : LookupBase<int>
{
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ 0, StringLookup.goo(-510331217) },
		{ 1, StringLookup.goo(-510331350) },
		{ 2, StringLookup.goo(-510331460) },
		{ 3, StringLookup.goo(-510331560) }
	};
}

internal sealed class SixthNameTable : LookupBase<int>
{
	private static readonly Dictionary<int, string> Key = new Dictionary<int, string>
	{
		{ 0, StringLookup.goo(-510310054) },
		{ 1, StringLookup.goo(-510310112) }
	};
}
