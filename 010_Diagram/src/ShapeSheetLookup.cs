/*
 * Holds a fixed table of 223 names, each paired with a two-integer cell reference, and answers
 * queries against that table and against a conversion context. The constructor fills cellMap once;
 * ContainsName and GetCellRef then read it by name. ResolveFormula turns two integers into a text
 * key, maps the key through a lazily built static dictionary to an index from 0 to 222, and
 * returns the name given by the matching GetLookupKeyN method, or string.Empty when the key is
 * unknown. Each returned name is also a cellMap key, so GetCellRef can turn it into its pair.
 * FindShape reads shapes from the context stored by SetDiagram and returns null until one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Diagram;

/// <summary>
/// Each instance has its own name table and context, but ResolveFormula's index dictionary lives in
/// LookupTables.LookupTable022 and is shared by every instance once it has been built. Names come
/// from StringTable.GetString2 both in the constructor and in the GetLookupKeyN methods, and the
/// two sets of ids are the same 223 values. That is what lets a ResolveFormula result be passed
/// straight to ContainsName or GetCellRef.
/// </summary>
internal sealed class ShapeSheetLookup
{

	/// <summary>
	/// Context read by FindShape and returned by GetDiagram. It stays null until SetDiagram is
	/// called, and while it is null FindShape returns null for every id, including -1.
	/// </summary>
	private ConversionContext context;

	/// <summary>
	/// Maps each name string to an int[2] pair. As a non-generic Hashtable it stores values as
	/// object, so GetCellRef casts them back to int[]. Entries are added only in the constructor,
	/// and GetCellRef hands out the stored arrays themselves, so writing into a returned array
	/// changes the pair every later caller sees for that name.
	/// </summary>
	private System.Collections.Hashtable cellMap = new System.Collections.Hashtable();

	/// <summary>
	/// Registers 223 names with their pairs. Hashtable.Add throws ArgumentException for a key
	/// already present, so every string StringTable.GetString2 returns for these ids must differ or
	/// construction fails. Entries are grouped by first element, from 1 to 25 with no group for 7,
	/// 14 or 19, and mostly listed by second element. Listing order does not affect lookups, but
	/// the GetLookupKeyN numbering follows ascending pair order, first element then second; the two
	/// places where listing order differs are marked below.
	/// </summary>
	public ShapeSheetLookup()
	{
		// The first-element 1 group has ten entries, which match ResolveFormula indexes 0 to 9.
		// This name and the next both carry {1, 0}, so GetCellRef gives equal pairs for them and
		// the pair alone cannot tell the two names apart.
		this.cellMap.Add(StringTable.GetString2(-231455103), (object)new int[]
		{
			1,
			0
		});
		// Second name carrying {1, 0}. It is a separate array with the same contents, so changing
		// one through GetCellRef leaves the other unchanged. No entry uses {1, 1}; the second
		// element resumes at 2 on the next entry, so index 2 is {1, 2}.
		this.cellMap.Add(StringTable.GetString2(-231455084), (object)new int[]
		{
			1,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231455377), (object)new int[]
		{
			1,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231455389), (object)new int[]
		{
			1,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231455376), (object)new int[]
		{
			1,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231455418), (object)new int[]
		{
			1,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231455404), (object)new int[]
		{
			1,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231455448), (object)new int[]
		{
			1,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231455428), (object)new int[]
		{
			1,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231455440), (object)new int[]
		{
			1,
			9
		});
		// The first-element 2 group holds ten pairs, {2, 0} to {2, 9}, with no gaps, matching
		// indexes 10 to 19. GetLookupKey10 returns this name.
		this.cellMap.Add(StringTable.GetString2(-231455487), (object)new int[]
		{
			2,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231455470), (object)new int[]
		{
			2,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231455262), (object)new int[]
		{
			2,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231455284), (object)new int[]
		{
			2,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231455293), (object)new int[]
		{
			2,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231455314), (object)new int[]
		{
			2,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231455297), (object)new int[]
		{
			2,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231455346), (object)new int[]
		{
			2,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231455332), (object)new int[]
		{
			2,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231455639), (object)new int[]
		{
			2,
			9
		});
		// The first-element 3 group holds fifteen pairs, {3, 0} to {3, 14}, matching indexes 20 to
		// 34. GetLookupKey20 returns this name and GetLookupKey34 returns the {3, 14} name.
		this.cellMap.Add(StringTable.GetString2(-231455626), (object)new int[]
		{
			3,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231455680), (object)new int[]
		{
			3,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231455664), (object)new int[]
		{
			3,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231455710), (object)new int[]
		{
			3,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231455732), (object)new int[]
		{
			3,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231455716), (object)new int[]
		{
			3,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231455506), (object)new int[]
		{
			3,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231455499), (object)new int[]
		{
			3,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231455550), (object)new int[]
		{
			3,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231455575), (object)new int[]
		{
			3,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231455562), (object)new int[]
		{
			3,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231455614), (object)new int[]
		{
			3,
			11
		});
		this.cellMap.Add(StringTable.GetString2(-231455895), (object)new int[]
		{
			3,
			12
		});
		this.cellMap.Add(StringTable.GetString2(-231455888), (object)new int[]
		{
			3,
			13
		});
		this.cellMap.Add(StringTable.GetString2(-231455916), (object)new int[]
		{
			3,
			14
		});
		// The first-element 4 group holds four pairs, {4, 0} to {4, 3}, matching indexes 35 to 38.
		this.cellMap.Add(StringTable.GetString2(-231413438), (object)new int[]
		{
			4,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231413417), (object)new int[]
		{
			4,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231413468), (object)new int[]
		{
			4,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231413441), (object)new int[]
		{
			4,
			3
		});
		// The first-element 5 group has six entries, indexes 39 to 44. The second elements run 0
		// to 4 and then jump to 22 on the last entry, so no pair exists for 5 with a second
		// element from 5 to 21.
		this.cellMap.Add(StringTable.GetString2(-231451296), (object)new int[]
		{
			5,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231451274), (object)new int[]
		{
			5,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231451324), (object)new int[]
		{
			5,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231451312), (object)new int[]
		{
			5,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231451359), (object)new int[]
		{
			5,
			4
		});
		// {5, 22}, index 44, which GetLookupKey44 returns. It is the largest second element paired
		// with 5.
		this.cellMap.Add(StringTable.GetString2(-231451343), (object)new int[]
		{
			5,
			22
		});
		// The only entry with first element 6, giving index 45; GetLookupKey45 returns this name.
		this.cellMap.Add(StringTable.GetString2(-231455937), (object)new int[]
		{
			6,
			0
		});
		// The first-element 8 group holds four pairs, {8, 0} to {8, 3}, matching indexes 46 to 49.
		// No entry has first element 7, so the groups go from 6 straight to 8 and no stored pair
		// begins with 7.
		this.cellMap.Add(StringTable.GetString2(-231455991), (object)new int[]
		{
			8,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231455977), (object)new int[]
		{
			8,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231455747), (object)new int[]
		{
			8,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231455797), (object)new int[]
		{
			8,
			3
		});
		// The first-element 9 group holds {9, 0} to {9, 3}, matching indexes 50 to 53.
		this.cellMap.Add(StringTable.GetString2(-231455786), (object)new int[]
		{
			9,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231455833), (object)new int[]
		{
			9,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231455824), (object)new int[]
		{
			9,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231455865), (object)new int[]
		{
			9,
			3
		});
		// The first-element 10 group has fourteen entries, matching indexes 54 to 67: eight
		// consecutive pairs {10, 0} to {10, 7}, then {10, 26}, then {10, 34} to {10, 38}.
		this.cellMap.Add(StringTable.GetString2(-231455849), (object)new int[]
		{
			10,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231456153), (object)new int[]
		{
			10,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231456144), (object)new int[]
		{
			10,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231456190), (object)new int[]
		{
			10,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231456212), (object)new int[]
		{
			10,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231456196), (object)new int[]
		{
			10,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231456241), (object)new int[]
		{
			10,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231456235), (object)new int[]
		{
			10,
			7
		});
		// {10, 26}, index 62, the only pair with first element 10 whose second element lies
		// between 8 and 33; GetLookupKey62 returns it.
		this.cellMap.Add(StringTable.GetString2(-231456004), (object)new int[]
		{
			10,
			26
		});
		// Start of the closing run {10, 34} to {10, 38}, indexes 63 to 67.
		this.cellMap.Add(StringTable.GetString2(-231456050), (object)new int[]
		{
			10,
			34
		});
		this.cellMap.Add(StringTable.GetString2(-231456039), (object)new int[]
		{
			10,
			35
		});
		this.cellMap.Add(StringTable.GetString2(-231456088), (object)new int[]
		{
			10,
			36
		});
		this.cellMap.Add(StringTable.GetString2(-231456073), (object)new int[]
		{
			10,
			37
		});
		this.cellMap.Add(StringTable.GetString2(-231456099), (object)new int[]
		{
			10,
			38
		});
		// The first-element 11 group has nine entries, matching indexes 68 to 76: {11, 0} to {11,
		// 6}, then {11, 10} and {11, 11}. Second elements 7 to 9 are absent.
		this.cellMap.Add(StringTable.GetString2(-231456411), (object)new int[]
		{
			11,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231456394), (object)new int[]
		{
			11,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231456448), (object)new int[]
		{
			11,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231456432), (object)new int[]
		{
			11,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231456477), (object)new int[]
		{
			11,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231456497), (object)new int[]
		{
			11,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231456481), (object)new int[]
		{
			11,
			6
		});
		// {11, 10}, index 75, comes directly after {11, 6} in index order; GetLookupKey75 returns
		// it.
		this.cellMap.Add(StringTable.GetString2(-231456284), (object)new int[]
		{
			11,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231456272), (object)new int[]
		{
			11,
			11
		});
		// The first-element 12 group holds seven pairs, {12, 0} to {12, 6}, matching indexes 77 to
		// 83.
		this.cellMap.Add(StringTable.GetString2(-231456291), (object)new int[]
		{
			12,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231456301), (object)new int[]
		{
			12,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231456351), (object)new int[]
		{
			12,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231456336), (object)new int[]
		{
			12,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231456384), (object)new int[]
		{
			12,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231456367), (object)new int[]
		{
			12,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231456670), (object)new int[]
		{
			12,
			6
		});
		// The first-element 13 group holds six pairs, {13, 0} to {13, 5}, matching indexes 84 to
		// 89.
		this.cellMap.Add(StringTable.GetString2(-231419899), (object)new int[]
		{
			13,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231419699), (object)new int[]
		{
			13,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231419725), (object)new int[]
		{
			13,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231420042), (object)new int[]
		{
			13,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231420125), (object)new int[]
		{
			13,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231419935), (object)new int[]
		{
			13,
			5
		});
		// The first-element 15 group holds twenty pairs, {15, 0} to {15, 19}, with no gaps,
		// matching indexes 90 to 109. No entry has first element 14, so the groups go from 13 to
		// 15.
		this.cellMap.Add(StringTable.GetString2(-231456655), (object)new int[]
		{
			15,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231456703), (object)new int[]
		{
			15,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231456686), (object)new int[]
		{
			15,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231456734), (object)new int[]
		{
			15,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231456718), (object)new int[]
		{
			15,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231456765), (object)new int[]
		{
			15,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231456532), (object)new int[]
		{
			15,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231456516), (object)new int[]
		{
			15,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231456526), (object)new int[]
		{
			15,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231456573), (object)new int[]
		{
			15,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231456558), (object)new int[]
		{
			15,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231456580), (object)new int[]
		{
			15,
			11
		});
		this.cellMap.Add(StringTable.GetString2(-231456625), (object)new int[]
		{
			15,
			12
		});
		this.cellMap.Add(StringTable.GetString2(-231456616), (object)new int[]
		{
			15,
			13
		});
		this.cellMap.Add(StringTable.GetString2(-231440536), (object)new int[]
		{
			15,
			14
		});
		this.cellMap.Add(StringTable.GetString2(-231440519), (object)new int[]
		{
			15,
			15
		});
		this.cellMap.Add(StringTable.GetString2(-231440566), (object)new int[]
		{
			15,
			16
		});
		this.cellMap.Add(StringTable.GetString2(-231440555), (object)new int[]
		{
			15,
			17
		});
		this.cellMap.Add(StringTable.GetString2(-231440577), (object)new int[]
		{
			15,
			18
		});
		this.cellMap.Add(StringTable.GetString2(-231440635), (object)new int[]
		{
			15,
			19
		});
		// The first-element 16 group holds just {16, 0} and {16, 1}, indexes 110 and 111.
		this.cellMap.Add(StringTable.GetString2(-231440404), (object)new int[]
		{
			16,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231440388), (object)new int[]
		{
			16,
			1
		});
		// The first-element 17 group has twenty entries, matching indexes 112 to 131. Its second
		// elements are 0 to 5, 8 to 13, 16 to 19 and 25 to 28, and two of them are listed out of
		// order just below.
		this.cellMap.Add(StringTable.GetString2(-231440436), (object)new int[]
		{
			17,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231440417), (object)new int[]
		{
			17,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231440471), (object)new int[]
		{
			17,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231440460), (object)new int[]
		{
			17,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231440507), (object)new int[]
		{
			17,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231440494), (object)new int[]
		{
			17,
			5
		});
		// {17, 9} is registered before {17, 8}. The Hashtable ignores insertion order, but index
		// numbering follows pair order: index 118 and GetLookupKey118 give the {17, 8} name, while
		// this {17, 9} name is index 119. Swapping these two entries would leave every lookup
		// unchanged.
		this.cellMap.Add(StringTable.GetString2(-231440799), (object)new int[]
		{
			17,
			9
		});
		// {17, 8}, index 118 in pair order although it is added after {17, 9}.
		this.cellMap.Add(StringTable.GetString2(-231440784), (object)new int[]
		{
			17,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231440830), (object)new int[]
		{
			17,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231440849), (object)new int[]
		{
			17,
			11
		});
		this.cellMap.Add(StringTable.GetString2(-231440840), (object)new int[]
		{
			17,
			12
		});
		this.cellMap.Add(StringTable.GetString2(-231440887), (object)new int[]
		{
			17,
			13
		});
		// {17, 16} begins the run 16 to 19, indexes 124 to 127; second elements 14 and 15 have no
		// entry for 17.
		this.cellMap.Add(StringTable.GetString2(-231420257), (object)new int[]
		{
			17,
			16
		});
		this.cellMap.Add(StringTable.GetString2(-231440865), (object)new int[]
		{
			17,
			17
		});
		this.cellMap.Add(StringTable.GetString2(-231440662), (object)new int[]
		{
			17,
			18
		});
		this.cellMap.Add(StringTable.GetString2(-231440649), (object)new int[]
		{
			17,
			19
		});
		// {17, 25} to {17, 28} close the group at indexes 128 to 131; nothing is registered for 17
		// with second elements 20 to 24.
		this.cellMap.Add(StringTable.GetString2(-231412722), (object)new int[]
		{
			17,
			25
		});
		this.cellMap.Add(StringTable.GetString2(-231420599), (object)new int[]
		{
			17,
			26
		});
		this.cellMap.Add(StringTable.GetString2(-231440701), (object)new int[]
		{
			17,
			27
		});
		this.cellMap.Add(StringTable.GetString2(-231440721), (object)new int[]
		{
			17,
			28
		});
		// The first-element 18 group has ten entries, matching indexes 132 to 141: {18, 0}, {18,
		// 1}, then {18, 4} to {18, 11}.
		this.cellMap.Add(StringTable.GetString2(-231440715), (object)new int[]
		{
			18,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231440767), (object)new int[]
		{
			18,
			1
		});
		// {18, 4}, index 134; second elements 2 and 3 are not registered for 18.
		this.cellMap.Add(StringTable.GetString2(-231441043), (object)new int[]
		{
			18,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231441032), (object)new int[]
		{
			18,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231441077), (object)new int[]
		{
			18,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231441066), (object)new int[]
		{
			18,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231441119), (object)new int[]
		{
			18,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231441140), (object)new int[]
		{
			18,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231441121), (object)new int[]
		{
			18,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231440919), (object)new int[]
		{
			18,
			11
		});
		// The first-element 20 group holds seven pairs, with second elements 0, 1, 3, 4, 9, 10 and
		// 19, matching indexes 142 to 148. No entry has first element 19.
		this.cellMap.Add(StringTable.GetString2(-231439216), (object)new int[]
		{
			20,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231439517), (object)new int[]
		{
			20,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231439539), (object)new int[]
		{
			20,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231439523), (object)new int[]
		{
			20,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231439570), (object)new int[]
		{
			20,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231439557), (object)new int[]
		{
			20,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231437296), (object)new int[]
		{
			20,
			19
		});
		// The first-element 21 group holds {21, 0} to {21, 6}, matching indexes 149 to 155.
		this.cellMap.Add(StringTable.GetString2(-231440901), (object)new int[]
		{
			21,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231440945), (object)new int[]
		{
			21,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231440930), (object)new int[]
		{
			21,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231440977), (object)new int[]
		{
			21,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231440963), (object)new int[]
		{
			21,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231440976), (object)new int[]
		{
			21,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231441018), (object)new int[]
		{
			21,
			6
		});
		// The first-element 22 group holds {22, 0} to {22, 5}, matching indexes 156 to 161.
		this.cellMap.Add(StringTable.GetString2(-231441007), (object)new int[]
		{
			22,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231412829), (object)new int[]
		{
			22,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231441310), (object)new int[]
		{
			22,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231441331), (object)new int[]
		{
			22,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231441320), (object)new int[]
		{
			22,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231441369), (object)new int[]
		{
			22,
			5
		});
		// The first-element 23 group has eighteen entries, matching indexes 162 to 179, with
		// second elements 0 to 3, 8 to 14 and 16 to 22. Its listing order differs from pair order
		// in two places, marked below, and GetLookupKeyN numbering follows pair order.
		this.cellMap.Add(StringTable.GetString2(-231441394), (object)new int[]
		{
			23,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231441388), (object)new int[]
		{
			23,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231441182), (object)new int[]
		{
			23,
			2
		});
		// {23, 8} is index 166, not 165, because {23, 3}, added last in this group, sorts before
		// it and takes 165.
		this.cellMap.Add(StringTable.GetString2(-231441212), (object)new int[]
		{
			23,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231441199), (object)new int[]
		{
			23,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231441219), (object)new int[]
		{
			23,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231441269), (object)new int[]
		{
			23,
			12
		});
		this.cellMap.Add(StringTable.GetString2(-231441258), (object)new int[]
		{
			23,
			13
		});
		this.cellMap.Add(StringTable.GetString2(-231441540), (object)new int[]
		{
			23,
			14
		});
		this.cellMap.Add(StringTable.GetString2(-231441589), (object)new int[]
		{
			23,
			16
		});
		this.cellMap.Add(StringTable.GetString2(-231441583), (object)new int[]
		{
			23,
			17
		});
		this.cellMap.Add(StringTable.GetString2(-231441601), (object)new int[]
		{
			23,
			18
		});
		// {23, 11} is added after {23, 18} but is index 169 in pair order. GetLookupKey169 returns
		// it and is declared after GetLookupKey175.
		this.cellMap.Add(StringTable.GetString2(-231441660), (object)new int[]
		{
			23,
			11
		});
		this.cellMap.Add(StringTable.GetString2(-231441646), (object)new int[]
		{
			23,
			19
		});
		this.cellMap.Add(StringTable.GetString2(-231441416), (object)new int[]
		{
			23,
			20
		});
		this.cellMap.Add(StringTable.GetString2(-231441463), (object)new int[]
		{
			23,
			21
		});
		this.cellMap.Add(StringTable.GetString2(-231441449), (object)new int[]
		{
			23,
			22
		});
		// {23, 3} is added last in the group yet is index 165, between {23, 2} at 164 and {23, 8}
		// at 166.
		this.cellMap.Add(StringTable.GetString2(-231441502), (object)new int[]
		{
			23,
			3
		});
		// The first-element 24 group is the largest, with twenty-eight entries matching indexes
		// 180 to 207: {24, 0} to {24, 4}, then {24, 8} to {24, 30}.
		this.cellMap.Add(StringTable.GetString2(-231441522), (object)new int[]
		{
			24,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231441505), (object)new int[]
		{
			24,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231441816), (object)new int[]
		{
			24,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231441798), (object)new int[]
		{
			24,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231441852), (object)new int[]
		{
			24,
			4
		});
		// {24, 8}, index 185, starts the unbroken run up to {24, 30} at index 207; second elements
		// 5 to 7 are absent for 24.
		this.cellMap.Add(StringTable.GetString2(-231441838), (object)new int[]
		{
			24,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231441885), (object)new int[]
		{
			24,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231441908), (object)new int[]
		{
			24,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231441891), (object)new int[]
		{
			24,
			11
		});
		this.cellMap.Add(StringTable.GetString2(-231441684), (object)new int[]
		{
			24,
			12
		});
		this.cellMap.Add(StringTable.GetString2(-231441665), (object)new int[]
		{
			24,
			13
		});
		this.cellMap.Add(StringTable.GetString2(-231441717), (object)new int[]
		{
			24,
			14
		});
		this.cellMap.Add(StringTable.GetString2(-231441710), (object)new int[]
		{
			24,
			15
		});
		this.cellMap.Add(StringTable.GetString2(-231441735), (object)new int[]
		{
			24,
			16
		});
		this.cellMap.Add(StringTable.GetString2(-231441781), (object)new int[]
		{
			24,
			17
		});
		this.cellMap.Add(StringTable.GetString2(-231441771), (object)new int[]
		{
			24,
			18
		});
		this.cellMap.Add(StringTable.GetString2(-231442074), (object)new int[]
		{
			24,
			19
		});
		this.cellMap.Add(StringTable.GetString2(-231442057), (object)new int[]
		{
			24,
			20
		});
		this.cellMap.Add(StringTable.GetString2(-231442111), (object)new int[]
		{
			24,
			21
		});
		this.cellMap.Add(StringTable.GetString2(-231442093), (object)new int[]
		{
			24,
			22
		});
		this.cellMap.Add(StringTable.GetString2(-231442115), (object)new int[]
		{
			24,
			23
		});
		this.cellMap.Add(StringTable.GetString2(-231442161), (object)new int[]
		{
			24,
			24
		});
		this.cellMap.Add(StringTable.GetString2(-231442155), (object)new int[]
		{
			24,
			25
		});
		this.cellMap.Add(StringTable.GetString2(-231441949), (object)new int[]
		{
			24,
			26
		});
		this.cellMap.Add(StringTable.GetString2(-231441976), (object)new int[]
		{
			24,
			27
		});
		this.cellMap.Add(StringTable.GetString2(-231441957), (object)new int[]
		{
			24,
			28
		});
		this.cellMap.Add(StringTable.GetString2(-231442005), (object)new int[]
		{
			24,
			29
		});
		this.cellMap.Add(StringTable.GetString2(-231441994), (object)new int[]
		{
			24,
			30
		});
		// The first-element 25 group has fifteen entries, matching indexes 208 to 222, the last
		// indexes ResolveFormula can produce: {25, 0} to {25, 11}, then {25, 16} to {25, 18}.
		this.cellMap.Add(StringTable.GetString2(-231442045), (object)new int[]
		{
			25,
			0
		});
		this.cellMap.Add(StringTable.GetString2(-231442328), (object)new int[]
		{
			25,
			1
		});
		this.cellMap.Add(StringTable.GetString2(-231442314), (object)new int[]
		{
			25,
			2
		});
		this.cellMap.Add(StringTable.GetString2(-231442366), (object)new int[]
		{
			25,
			3
		});
		this.cellMap.Add(StringTable.GetString2(-231442391), (object)new int[]
		{
			25,
			4
		});
		this.cellMap.Add(StringTable.GetString2(-231442370), (object)new int[]
		{
			25,
			5
		});
		this.cellMap.Add(StringTable.GetString2(-231442381), (object)new int[]
		{
			25,
			6
		});
		this.cellMap.Add(StringTable.GetString2(-231442432), (object)new int[]
		{
			25,
			7
		});
		this.cellMap.Add(StringTable.GetString2(-231442411), (object)new int[]
		{
			25,
			8
		});
		this.cellMap.Add(StringTable.GetString2(-231442197), (object)new int[]
		{
			25,
			9
		});
		this.cellMap.Add(StringTable.GetString2(-231442183), (object)new int[]
		{
			25,
			10
		});
		this.cellMap.Add(StringTable.GetString2(-231442226), (object)new int[]
		{
			25,
			11
		});
		// {25, 16}, index 220, comes after a gap over 12 to 15. The group and the table end two
		// entries later at {25, 18}, index 222.
		this.cellMap.Add(StringTable.GetString2(-231442210), (object)new int[]
		{
			25,
			16
		});
		this.cellMap.Add(StringTable.GetString2(-231442271), (object)new int[]
		{
			25,
			17
		});
		this.cellMap.Add(StringTable.GetString2(-231442255), (object)new int[]
		{
			25,
			18
		});
	}

	/// <summary>
	/// Returns the ConversionContext last stored by SetDiagram, or null if SetDiagram has not been
	/// called.
	/// </summary>
	public ConversionContext GetDiagram()
	{
		return this.context;
	}

	/// <summary>
	/// Replaces the context FindShape reads from; passing null makes later FindShape calls return
	/// null. The reference itself is stored, so later changes to that context object are seen by
	/// FindShape.
	/// </summary>
	public void SetDiagram(ConversionContext value)
	{
		this.context = value;
	}

	/// <summary>
	/// Tests whether the constructor registered this exact name. The Hashtable uses string
	/// equality, which is ordinal and case-sensitive, and Hashtable.ContainsKey throws
	/// ArgumentNullException for a null argument.
	/// </summary>
	public bool ContainsName(string value)
	{
		return this.cellMap.ContainsKey(value);
	}

	/// <summary>
	/// Returns the two-element pair for a name, for example the {17, 8} array for the name
	/// GetLookupKey118 returns. An unknown name gives null, because the Hashtable indexer returns
	/// null for a missing key and casting null to int[] succeeds. Check the result or call
	/// ContainsName before indexing it; a null name throws ArgumentNullException from the indexer.
	/// </summary>
	public int[] GetCellRef(string value)
	{
		return (int[])this.cellMap[value];
	}

	/// <summary>
	/// Finds a shape by integer id in the current context. The id -1 selects the context's own
	/// shape; any other id is looked up in the page's shapes if the context has a page, otherwise
	/// in the master's shapes. The result is null when no context is set, and for ids other than -1
	/// also when the context has neither a page nor a master.
	/// </summary>
	public Shape FindShape(int value)
	{
		// Only the branches below assign this, so every path they do not cover returns null.
		Shape result = null;
		if (this.context != null)
		{
			// -1 is tested before the page and master, so it returns the context's shape even when
			// a page or master is present.
			if (value == -1)
			{
				result = this.context.GetShape();
			}
			else if (this.context.GetPage() != null)
			{
				// A page, when present, takes priority over a master, and the master is then not
				// consulted. The id is widened to long for the afqe call.
				result = this.context.GetPage().Shapes.afqe((long)value);
			}
			else if (this.context.GetMaster() != null)
			{
				// Reached only when the context has no page. If there is no master either, result
				// stays null.
				result = this.context.GetMaster().Shapes.afqe((long)value);
			}
		}
		return result;
	}

	/// <summary>
	/// Maps two integers to a name through BuildKey and the static index dictionary. It returns the
	/// name GetLookupKeyN gives for the matched index N, or string.Empty when the key is not in the
	/// dictionary. Worked path: a key that maps to 118 runs case 118, which calls GetLookupKey118,
	/// and GetCellRef turns that name into {17, 8}.
	/// </summary>
	[ConditionalWrite(true)]
	public string ResolveFormula(int m, int s)
	{
		// BuildKey joins the decimal forms with no separator, so m = 3 and s = 14 give "314", and
		// m = 0 and s = 0 give "00".
		string text = this.BuildKey(m, s);
		string result;
		try
		{
			string key;
			// String concatenation never yields null, so this test always passes. The assignment
			// copies the text into key, the local that TryGetValue searches for.
			if ((key = text) != null)
			{
				// The dictionary is built on the first call from any instance and kept in the
				// static LookupTables.LookupTable022. It is assigned only after all 223 Adds
				// succeed, so if an Add throws the field stays null and the next call rebuilds it
				// from the start.
				if (LookupTables.LookupTable022 == null)
				{
					// Capacity 223 equals the number of entries added below, values 0 to 222, so
					// the dictionary starts at its final size. Dictionary.Add throws on a repeated
					// key, so every string these ids produce must be distinct.
					Dictionary<string, int> dictionary = new Dictionary<string, int>(223);
					// Values 0 to 9 lead to the names whose cellMap pairs start with 1; values 0
					// and 1 both lead to names paired with {1, 0}.
					dictionary.Add(StringTable.GetString2(-231277390), 0);
					dictionary.Add(StringTable.GetString2(-231428900), 1);
					dictionary.Add(StringTable.GetString2(-231429110), 2);
					dictionary.Add(StringTable.GetString2(-231277429), 3);
					dictionary.Add(StringTable.GetString2(-231277412), 4);
					dictionary.Add(StringTable.GetString2(-231436194), 5);
					dictionary.Add(StringTable.GetString2(-231277419), 6);
					dictionary.Add(StringTable.GetString2(-231277714), 7);
					dictionary.Add(StringTable.GetString2(-231277721), 8);
					dictionary.Add(StringTable.GetString2(-231373249), 9);
					// Values 10 to 19 lead to the first-element 2 names, {2, 0} to {2, 9} in that
					// order.
					dictionary.Add(StringTable.GetString2(-231431703), 10);
					dictionary.Add(StringTable.GetString2(-231277704), 11);
					dictionary.Add(StringTable.GetString2(-231277711), 12);
					dictionary.Add(StringTable.GetString2(-231429325), 13);
					dictionary.Add(StringTable.GetString2(-231277750), 14);
					dictionary.Add(StringTable.GetString2(-231277757), 15);
					dictionary.Add(StringTable.GetString2(-231277740), 16);
					dictionary.Add(StringTable.GetString2(-231277779), 17);
					dictionary.Add(StringTable.GetString2(-231277786), 18);
					dictionary.Add(StringTable.GetString2(-231277761), 19);
					// Values 20 to 34 lead to the first-element 3 names, {3, 0} to {3, 14}.
					dictionary.Add(StringTable.GetString2(-231410850), 20);
					dictionary.Add(StringTable.GetString2(-231410857), 21);
					dictionary.Add(StringTable.GetString2(-231410904), 22);
					dictionary.Add(StringTable.GetString2(-231410911), 23);
					dictionary.Add(StringTable.GetString2(-231410886), 24);
					dictionary.Add(StringTable.GetString2(-231410893), 25);
					dictionary.Add(StringTable.GetString2(-231410940), 26);
					dictionary.Add(StringTable.GetString2(-231410915), 27);
					dictionary.Add(StringTable.GetString2(-231410922), 28);
					dictionary.Add(StringTable.GetString2(-231410705), 29);
					dictionary.Add(StringTable.GetString2(-231410720), 30);
					dictionary.Add(StringTable.GetString2(-231410694), 31);
					dictionary.Add(StringTable.GetString2(-231277776), 32);
					dictionary.Add(StringTable.GetString2(-231410740), 33);
					dictionary.Add(StringTable.GetString2(-231410746), 34);
					// Values 35 to 38 lead to the first-element 4 names.
					dictionary.Add(StringTable.GetString2(-231411096), 35);
					dictionary.Add(StringTable.GetString2(-231411103), 36);
					dictionary.Add(StringTable.GetString2(-231411078), 37);
					dictionary.Add(StringTable.GetString2(-231411085), 38);
					// Values 39 to 44 lead to the first-element 5 names, ending with {5, 22}.
					dictionary.Add(StringTable.GetString2(-231410966), 39);
					dictionary.Add(StringTable.GetString2(-231410973), 40);
					dictionary.Add(StringTable.GetString2(-231410956), 41);
					dictionary.Add(StringTable.GetString2(-231277814), 42);
					dictionary.Add(StringTable.GetString2(-231277821), 43);
					dictionary.Add(StringTable.GetString2(-231277804), 44);
					// Value 45 leads to the single first-element 6 name; values 46 to 49 follow
					// with the first-element 8 group.
					dictionary.Add(StringTable.GetString2(-231410995), 45);
					dictionary.Add(StringTable.GetString2(-231411334), 46);
					dictionary.Add(StringTable.GetString2(-231411341), 47);
					dictionary.Add(StringTable.GetString2(-231411388), 48);
					dictionary.Add(StringTable.GetString2(-231411363), 49);
					// Values 50 to 53 lead to the first-element 9 names.
					dictionary.Add(StringTable.GetString2(-231411452), 50);
					dictionary.Add(StringTable.GetString2(-231411427), 51);
					dictionary.Add(StringTable.GetString2(-231411434), 52);
					dictionary.Add(StringTable.GetString2(-231411217), 53);
					// Values 54 to 67 lead to the first-element 10 names, with 62 at {10, 26}.
					dictionary.Add(StringTable.GetString2(-231411236), 54);
					dictionary.Add(StringTable.GetString2(-231411242), 55);
					dictionary.Add(StringTable.GetString2(-231411288), 56);
					dictionary.Add(StringTable.GetString2(-231411294), 57);
					dictionary.Add(StringTable.GetString2(-231411276), 58);
					dictionary.Add(StringTable.GetString2(-231411314), 59);
					dictionary.Add(StringTable.GetString2(-231411328), 60);
					dictionary.Add(StringTable.GetString2(-231277586), 61);
					dictionary.Add(StringTable.GetString2(-231277600), 62);
					dictionary.Add(StringTable.GetString2(-231277573), 63);
					dictionary.Add(StringTable.GetString2(-231277618), 64);
					dictionary.Add(StringTable.GetString2(-231277631), 65);
					dictionary.Add(StringTable.GetString2(-231277612), 66);
					dictionary.Add(StringTable.GetString2(-231277649), 67);
					// Values 68 to 76 lead to the first-element 11 names.
					dictionary.Add(StringTable.GetString2(-231277662), 68);
					dictionary.Add(StringTable.GetString2(-231277644), 69);
					dictionary.Add(StringTable.GetString2(-231277682), 70);
					dictionary.Add(StringTable.GetString2(-231277696), 71);
					dictionary.Add(StringTable.GetString2(-231277670), 72);
					dictionary.Add(StringTable.GetString2(-231277972), 73);
					dictionary.Add(StringTable.GetString2(-231277978), 74);
					dictionary.Add(StringTable.GetString2(-231277960), 75);
					dictionary.Add(StringTable.GetString2(-231277965), 76);
					// Values 77 to 83 lead to the first-element 12 names.
					dictionary.Add(StringTable.GetString2(-231278010), 77);
					dictionary.Add(StringTable.GetString2(-231277992), 78);
					dictionary.Add(StringTable.GetString2(-231277998), 79);
					dictionary.Add(StringTable.GetString2(-231278044), 80);
					dictionary.Add(StringTable.GetString2(-231278018), 81);
					dictionary.Add(StringTable.GetString2(-231278032), 82);
					dictionary.Add(StringTable.GetString2(-231278070), 83);
					// Values 84 to 89 lead to the first-element 13 names.
					dictionary.Add(StringTable.GetString2(-231278052), 84);
					dictionary.Add(StringTable.GetString2(-231278058), 85);
					dictionary.Add(StringTable.GetString2(-231277848), 86);
					dictionary.Add(StringTable.GetString2(-231277854), 87);
					dictionary.Add(StringTable.GetString2(-231277836), 88);
					dictionary.Add(StringTable.GetString2(-231277874), 89);
					// Values 90 to 109 lead to the first-element 15 names.
					dictionary.Add(StringTable.GetString2(-231277888), 90);
					dictionary.Add(StringTable.GetString2(-231277862), 91);
					dictionary.Add(StringTable.GetString2(-231277908), 92);
					dictionary.Add(StringTable.GetString2(-231277914), 93);
					dictionary.Add(StringTable.GetString2(-231277896), 94);
					dictionary.Add(StringTable.GetString2(-231277902), 95);
					dictionary.Add(StringTable.GetString2(-231277948), 96);
					dictionary.Add(StringTable.GetString2(-231277922), 97);
					dictionary.Add(StringTable.GetString2(-231277936), 98);
					dictionary.Add(StringTable.GetString2(-231278230), 99);
					dictionary.Add(StringTable.GetString2(-231278212), 100);
					dictionary.Add(StringTable.GetString2(-231278217), 101);
					dictionary.Add(StringTable.GetString2(-231278262), 102);
					dictionary.Add(StringTable.GetString2(-231278243), 103);
					dictionary.Add(StringTable.GetString2(-231278256), 104);
					dictionary.Add(StringTable.GetString2(-231278293), 105);
					dictionary.Add(StringTable.GetString2(-231278274), 106);
					dictionary.Add(StringTable.GetString2(-231278287), 107);
					dictionary.Add(StringTable.GetString2(-231278332), 108);
					dictionary.Add(StringTable.GetString2(-231278305), 109);
					// Values 110 and 111 lead to the two first-element 16 names.
					dictionary.Add(StringTable.GetString2(-231278318), 110);
					dictionary.Add(StringTable.GetString2(-231278108), 111);
					// Values 112 to 131 lead to the first-element 17 names; 118 is {17, 8} and 119
					// is {17, 9}.
					dictionary.Add(StringTable.GetString2(-231278082), 112);
					dictionary.Add(StringTable.GetString2(-231278096), 113);
					dictionary.Add(StringTable.GetString2(-231278134), 114);
					dictionary.Add(StringTable.GetString2(-231278116), 115);
					dictionary.Add(StringTable.GetString2(-231278122), 116);
					dictionary.Add(StringTable.GetString2(-231278168), 117);
					dictionary.Add(StringTable.GetString2(-231278174), 118);
					dictionary.Add(StringTable.GetString2(-231278156), 119);
					dictionary.Add(StringTable.GetString2(-231278194), 120);
					dictionary.Add(StringTable.GetString2(-231278207), 121);
					dictionary.Add(StringTable.GetString2(-231278188), 122);
					dictionary.Add(StringTable.GetString2(-231278481), 123);
					dictionary.Add(StringTable.GetString2(-231278494), 124);
					dictionary.Add(StringTable.GetString2(-231278475), 125);
					dictionary.Add(StringTable.GetString2(-231278520), 126);
					dictionary.Add(StringTable.GetString2(-231278525), 127);
					dictionary.Add(StringTable.GetString2(-231278506), 128);
					dictionary.Add(StringTable.GetString2(-231278551), 129);
					dictionary.Add(StringTable.GetString2(-231278532), 130);
					dictionary.Add(StringTable.GetString2(-231278537), 131);
					// Values 132 to 141 lead to the first-element 18 names.
					dictionary.Add(StringTable.GetString2(-231278582), 132);
					dictionary.Add(StringTable.GetString2(-231278564), 133);
					dictionary.Add(StringTable.GetString2(-231278570), 134);
					dictionary.Add(StringTable.GetString2(-231278360), 135);
					dictionary.Add(StringTable.GetString2(-231278366), 136);
					dictionary.Add(StringTable.GetString2(-231278348), 137);
					dictionary.Add(StringTable.GetString2(-231278386), 138);
					dictionary.Add(StringTable.GetString2(-231278400), 139);
					dictionary.Add(StringTable.GetString2(-231278374), 140);
					dictionary.Add(StringTable.GetString2(-231278419), 141);
					// Values 142 to 148 lead to the first-element 20 names.
					dictionary.Add(StringTable.GetString2(-231471193), 142);
					dictionary.Add(StringTable.GetString2(-231362409), 143);
					dictionary.Add(StringTable.GetString2(-231278432), 144);
					dictionary.Add(StringTable.GetString2(-231278406), 145);
					dictionary.Add(StringTable.GetString2(-231278452), 146);
					dictionary.Add(StringTable.GetString2(-231278458), 147);
					dictionary.Add(StringTable.GetString2(-231278439), 148);
					// Values 149 to 155 lead to the first-element 21 names.
					dictionary.Add(StringTable.GetString2(-231278740), 149);
					dictionary.Add(StringTable.GetString2(-231278746), 150);
					dictionary.Add(StringTable.GetString2(-231278728), 151);
					dictionary.Add(StringTable.GetString2(-231278734), 152);
					dictionary.Add(StringTable.GetString2(-231278780), 153);
					dictionary.Add(StringTable.GetString2(-231278754), 154);
					dictionary.Add(StringTable.GetString2(-231278768), 155);
					// Values 156 to 161 lead to the first-element 22 names.
					dictionary.Add(StringTable.GetString2(-231278806), 156);
					dictionary.Add(StringTable.GetString2(-231278788), 157);
					dictionary.Add(StringTable.GetString2(-231278794), 158);
					dictionary.Add(StringTable.GetString2(-231278840), 159);
					dictionary.Add(StringTable.GetString2(-231278846), 160);
					dictionary.Add(StringTable.GetString2(-231278828), 161);
					// Values 162 to 179 lead to the first-element 23 names in pair order, so 165
					// is {23, 3} and 169 is {23, 11}.
					dictionary.Add(StringTable.GetString2(-231278610), 162);
					dictionary.Add(StringTable.GetString2(-231278624), 163);
					dictionary.Add(StringTable.GetString2(-231278598), 164);
					dictionary.Add(StringTable.GetString2(-231278644), 165);
					dictionary.Add(StringTable.GetString2(-231278650), 166);
					dictionary.Add(StringTable.GetString2(-231278632), 167);
					dictionary.Add(StringTable.GetString2(-231278638), 168);
					dictionary.Add(StringTable.GetString2(-231278683), 169);
					dictionary.Add(StringTable.GetString2(-231278664), 170);
					dictionary.Add(StringTable.GetString2(-231278669), 171);
					dictionary.Add(StringTable.GetString2(-231278714), 172);
					dictionary.Add(StringTable.GetString2(-231278695), 173);
					dictionary.Add(StringTable.GetString2(-231278996), 174);
					dictionary.Add(StringTable.GetString2(-231279001), 175);
					dictionary.Add(StringTable.GetString2(-231278982), 176);
					dictionary.Add(StringTable.GetString2(-231279027), 177);
					dictionary.Add(StringTable.GetString2(-231279040), 178);
					dictionary.Add(StringTable.GetString2(-231279013), 179);
					// Values 180 to 207 lead to the first-element 24 names.
					dictionary.Add(StringTable.GetString2(-231279058), 180);
					dictionary.Add(StringTable.GetString2(-231279072), 181);
					dictionary.Add(StringTable.GetString2(-231279046), 182);
					dictionary.Add(StringTable.GetString2(-231279092), 183);
					dictionary.Add(StringTable.GetString2(-231279098), 184);
					dictionary.Add(StringTable.GetString2(-231279080), 185);
					dictionary.Add(StringTable.GetString2(-231279086), 186);
					dictionary.Add(StringTable.GetString2(-231411682), 187);
					dictionary.Add(StringTable.GetString2(-231278876), 188);
					dictionary.Add(StringTable.GetString2(-231411695), 189);
					dictionary.Add(StringTable.GetString2(-231411484), 190);
					dictionary.Add(StringTable.GetString2(-231411457), 191);
					dictionary.Add(StringTable.GetString2(-231411470), 192);
					dictionary.Add(StringTable.GetString2(-231411515), 193);
					dictionary.Add(StringTable.GetString2(-231411496), 194);
					dictionary.Add(StringTable.GetString2(-231411501), 195);
					dictionary.Add(StringTable.GetString2(-231411546), 196);
					dictionary.Add(StringTable.GetString2(-231411583), 197);
					dictionary.Add(StringTable.GetString2(-231411564), 198);
					dictionary.Add(StringTable.GetString2(-231278849), 199);
					dictionary.Add(StringTable.GetString2(-231278862), 200);
					dictionary.Add(StringTable.GetString2(-231278907), 201);
					dictionary.Add(StringTable.GetString2(-231278888), 202);
					dictionary.Add(StringTable.GetString2(-231278893), 203);
					dictionary.Add(StringTable.GetString2(-231278938), 204);
					dictionary.Add(StringTable.GetString2(-231278919), 205);
					dictionary.Add(StringTable.GetString2(-231278964), 206);
					dictionary.Add(StringTable.GetString2(-231411857), 207);
					// Values 208 to 222 lead to the first-element 25 names.
					dictionary.Add(StringTable.GetString2(-231278969), 208);
					dictionary.Add(StringTable.GetString2(-231278951), 209);
					dictionary.Add(StringTable.GetString2(-231278957), 210);
					dictionary.Add(StringTable.GetString2(-231279259), 211);
					dictionary.Add(StringTable.GetString2(-231279233), 212);
					dictionary.Add(StringTable.GetString2(-231373275), 213);
					dictionary.Add(StringTable.GetString2(-231279247), 214);
					dictionary.Add(StringTable.GetString2(-231279285), 215);
					dictionary.Add(StringTable.GetString2(-231279267), 216);
					dictionary.Add(StringTable.GetString2(-231279273), 217);
					dictionary.Add(StringTable.GetString2(-231279319), 218);
					dictionary.Add(StringTable.GetString2(-231279300), 219);
					dictionary.Add(StringTable.GetString2(-231279305), 220);
					dictionary.Add(StringTable.GetString2(-231279350), 221);
					// The last entry, value 222, leads to {25, 18}. Adding a name takes a new
					// value here, a matching case and a GetLookupKey method; the capacity argument
					// only presizes the dictionary, so a larger count still works.
					dictionary.Add(StringTable.GetString2(-231279331), 222);
					// Storing the finished dictionary here is what lets later calls skip the
					// build.
					LookupTables.LookupTable022 = dictionary;
				}
				int num;
				// A key missing from the dictionary skips the switch and falls through to
				// string.Empty below.
				if (LookupTables.LookupTable022.TryGetValue(key, out num))
				{
					// Each case N calls GetLookupKeyN and returns at once, so one method runs per
					// call. Every stored value from 0 to 222 has a case, so a successful
					// TryGetValue always returns from inside the switch.
					switch (num)
					{
					// Index 0 returns the first name registered with {1, 0}.
					case 0:
						result = this.GetLookupKey0();
						return result;
					// Index 1 returns the other {1, 0} name, so indexes 0 and 1 give different
					// names with equal pairs.
					case 1:
						result = this.GetLookupKey1();
						return result;
					case 2:
						result = this.GetLookupKey2();
						return result;
					case 3:
						result = this.GetLookupKey3();
						return result;
					case 4:
						result = this.GetLookupKey4();
						return result;
					case 5:
						result = this.GetLookupKey5();
						return result;
					case 6:
						result = this.GetLookupKey6();
						return result;
					case 7:
						result = this.GetLookupKey7();
						return result;
					case 8:
						result = this.GetLookupKey8();
						return result;
					case 9:
						result = this.GetLookupKey9();
						return result;
					// Index 10 opens the first-element 2 range, which runs to case 19.
					case 10:
						result = this.GetLookupKey10();
						return result;
					case 11:
						result = this.GetLookupKey11();
						return result;
					case 12:
						result = this.GetLookupKey12();
						return result;
					case 13:
						result = this.GetLookupKey13();
						return result;
					case 14:
						result = this.GetLookupKey14();
						return result;
					case 15:
						result = this.GetLookupKey15();
						return result;
					case 16:
						result = this.GetLookupKey16();
						return result;
					case 17:
						result = this.GetLookupKey17();
						return result;
					case 18:
						result = this.GetLookupKey18();
						return result;
					case 19:
						result = this.GetLookupKey19();
						return result;
					// Index 20 opens the first-element 3 range, which ends at case 34.
					case 20:
						result = this.GetLookupKey20();
						return result;
					case 21:
						result = this.GetLookupKey21();
						return result;
					case 22:
						result = this.GetLookupKey22();
						return result;
					case 23:
						result = this.GetLookupKey23();
						return result;
					case 24:
						result = this.GetLookupKey24();
						return result;
					case 25:
						result = this.GetLookupKey25();
						return result;
					case 26:
						result = this.GetLookupKey26();
						return result;
					case 27:
						result = this.GetLookupKey27();
						return result;
					case 28:
						result = this.GetLookupKey28();
						return result;
					case 29:
						result = this.GetLookupKey29();
						return result;
					case 30:
						result = this.GetLookupKey30();
						return result;
					case 31:
						result = this.GetLookupKey31();
						return result;
					case 32:
						result = this.GetLookupKey32();
						return result;
					case 33:
						result = this.GetLookupKey33();
						return result;
					case 34:
						result = this.GetLookupKey34();
						return result;
					// Index 35 opens the first-element 4 range of four cases.
					case 35:
						result = this.GetLookupKey35();
						return result;
					case 36:
						result = this.GetLookupKey36();
						return result;
					case 37:
						result = this.GetLookupKey37();
						return result;
					case 38:
						result = this.GetLookupKey38();
						return result;
					// Index 39 opens the first-element 5 range, ending at case 44 with {5, 22}.
					case 39:
						result = this.GetLookupKey39();
						return result;
					case 40:
						result = this.GetLookupKey40();
						return result;
					case 41:
						result = this.GetLookupKey41();
						return result;
					case 42:
						result = this.GetLookupKey42();
						return result;
					case 43:
						result = this.GetLookupKey43();
						return result;
					case 44:
						result = this.GetLookupKey44();
						return result;
					// Index 45 is the only first-element 6 case.
					case 45:
						result = this.GetLookupKey45();
						return result;
					// Index 46 opens the first-element 8 range; no case leads to a pair starting
					// with 7.
					case 46:
						result = this.GetLookupKey46();
						return result;
					case 47:
						result = this.GetLookupKey47();
						return result;
					case 48:
						result = this.GetLookupKey48();
						return result;
					case 49:
						result = this.GetLookupKey49();
						return result;
					// Index 50 opens the first-element 9 range, cases 50 to 53.
					case 50:
						result = this.GetLookupKey50();
						return result;
					case 51:
						result = this.GetLookupKey51();
						return result;
					case 52:
						result = this.GetLookupKey52();
						return result;
					case 53:
						result = this.GetLookupKey53();
						return result;
					// Index 54 opens the first-element 10 range, cases 54 to 67.
					case 54:
						result = this.GetLookupKey54();
						return result;
					case 55:
						result = this.GetLookupKey55();
						return result;
					case 56:
						result = this.GetLookupKey56();
						return result;
					case 57:
						result = this.GetLookupKey57();
						return result;
					case 58:
						result = this.GetLookupKey58();
						return result;
					case 59:
						result = this.GetLookupKey59();
						return result;
					case 60:
						result = this.GetLookupKey60();
						return result;
					case 61:
						result = this.GetLookupKey61();
						return result;
					case 62:
						result = this.GetLookupKey62();
						return result;
					case 63:
						result = this.GetLookupKey63();
						return result;
					case 64:
						result = this.GetLookupKey64();
						return result;
					case 65:
						result = this.GetLookupKey65();
						return result;
					case 66:
						result = this.GetLookupKey66();
						return result;
					case 67:
						result = this.GetLookupKey67();
						return result;
					// Index 68 opens the first-element 11 range, cases 68 to 76.
					case 68:
						result = this.GetLookupKey68();
						return result;
					case 69:
						result = this.GetLookupKey69();
						return result;
					case 70:
						result = this.GetLookupKey70();
						return result;
					case 71:
						result = this.GetLookupKey71();
						return result;
					case 72:
						result = this.GetLookupKey72();
						return result;
					case 73:
						result = this.GetLookupKey73();
						return result;
					case 74:
						result = this.GetLookupKey74();
						return result;
					case 75:
						result = this.GetLookupKey75();
						return result;
					case 76:
						result = this.GetLookupKey76();
						return result;
					// Index 77 opens the first-element 12 range, cases 77 to 83.
					case 77:
						result = this.GetLookupKey77();
						return result;
					case 78:
						result = this.GetLookupKey78();
						return result;
					case 79:
						result = this.GetLookupKey79();
						return result;
					case 80:
						result = this.GetLookupKey80();
						return result;
					case 81:
						result = this.GetLookupKey81();
						return result;
					case 82:
						result = this.GetLookupKey82();
						return result;
					case 83:
						result = this.GetLookupKey83();
						return result;
					// Index 84 opens the first-element 13 range, cases 84 to 89.
					case 84:
						result = this.GetLookupKey84();
						return result;
					case 85:
						result = this.GetLookupKey85();
						return result;
					case 86:
						result = this.GetLookupKey86();
						return result;
					case 87:
						result = this.GetLookupKey87();
						return result;
					case 88:
						result = this.GetLookupKey88();
						return result;
					case 89:
						result = this.GetLookupKey89();
						return result;
					// Index 90 opens the first-element 15 range, cases 90 to 109; no case leads to
					// a pair starting with 14.
					case 90:
						result = this.GetLookupKey90();
						return result;
					case 91:
						result = this.GetLookupKey91();
						return result;
					case 92:
						result = this.GetLookupKey92();
						return result;
					case 93:
						result = this.GetLookupKey93();
						return result;
					case 94:
						result = this.GetLookupKey94();
						return result;
					case 95:
						result = this.GetLookupKey95();
						return result;
					case 96:
						result = this.GetLookupKey96();
						return result;
					case 97:
						result = this.GetLookupKey97();
						return result;
					case 98:
						result = this.GetLookupKey98();
						return result;
					case 99:
						result = this.GetLookupKey99();
						return result;
					case 100:
						result = this.GetLookupKey100();
						return result;
					case 101:
						result = this.GetLookupKey101();
						return result;
					case 102:
						result = this.GetLookupKey102();
						return result;
					case 103:
						result = this.GetLookupKey103();
						return result;
					case 104:
						result = this.GetLookupKey104();
						return result;
					case 105:
						result = this.GetLookupKey105();
						return result;
					case 106:
						result = this.GetLookupKey106();
						return result;
					case 107:
						result = this.GetLookupKey107();
						return result;
					case 108:
						result = this.GetLookupKey108();
						return result;
					case 109:
						result = this.GetLookupKey109();
						return result;
					// Index 110 opens the two first-element 16 cases.
					case 110:
						result = this.GetLookupKey110();
						return result;
					case 111:
						result = this.GetLookupKey111();
						return result;
					// Index 112 opens the first-element 17 range, cases 112 to 131.
					case 112:
						result = this.GetLookupKey112();
						return result;
					case 113:
						result = this.GetLookupKey113();
						return result;
					case 114:
						result = this.GetLookupKey114();
						return result;
					case 115:
						result = this.GetLookupKey115();
						return result;
					case 116:
						result = this.GetLookupKey116();
						return result;
					case 117:
						result = this.GetLookupKey117();
						return result;
					// Index 118 calls GetLookupKey118, which returns the {17, 8} name even though
					// cellMap adds that name after the {17, 9} one.
					case 118:
						result = this.GetLookupKey118();
						return result;
					// Index 119 returns the {17, 9} name.
					case 119:
						result = this.GetLookupKey119();
						return result;
					case 120:
						result = this.GetLookupKey120();
						return result;
					case 121:
						result = this.GetLookupKey121();
						return result;
					case 122:
						result = this.GetLookupKey122();
						return result;
					case 123:
						result = this.GetLookupKey123();
						return result;
					case 124:
						result = this.GetLookupKey124();
						return result;
					case 125:
						result = this.GetLookupKey125();
						return result;
					case 126:
						result = this.GetLookupKey126();
						return result;
					case 127:
						result = this.GetLookupKey127();
						return result;
					case 128:
						result = this.GetLookupKey128();
						return result;
					case 129:
						result = this.GetLookupKey129();
						return result;
					case 130:
						result = this.GetLookupKey130();
						return result;
					case 131:
						result = this.GetLookupKey131();
						return result;
					// Index 132 opens the first-element 18 range, cases 132 to 141.
					case 132:
						result = this.GetLookupKey132();
						return result;
					case 133:
						result = this.GetLookupKey133();
						return result;
					case 134:
						result = this.GetLookupKey134();
						return result;
					case 135:
						result = this.GetLookupKey135();
						return result;
					case 136:
						result = this.GetLookupKey136();
						return result;
					case 137:
						result = this.GetLookupKey137();
						return result;
					case 138:
						result = this.GetLookupKey138();
						return result;
					case 139:
						result = this.GetLookupKey139();
						return result;
					case 140:
						result = this.GetLookupKey140();
						return result;
					case 141:
						result = this.GetLookupKey141();
						return result;
					// Index 142 opens the first-element 20 range, cases 142 to 148; no case leads
					// to a pair starting with 19.
					case 142:
						result = this.GetLookupKey142();
						return result;
					case 143:
						result = this.GetLookupKey143();
						return result;
					case 144:
						result = this.GetLookupKey144();
						return result;
					case 145:
						result = this.GetLookupKey145();
						return result;
					case 146:
						result = this.GetLookupKey146();
						return result;
					case 147:
						result = this.GetLookupKey147();
						return result;
					case 148:
						result = this.GetLookupKey148();
						return result;
					// Index 149 opens the first-element 21 range, cases 149 to 155.
					case 149:
						result = this.GetLookupKey149();
						return result;
					case 150:
						result = this.GetLookupKey150();
						return result;
					case 151:
						result = this.GetLookupKey151();
						return result;
					case 152:
						result = this.GetLookupKey152();
						return result;
					case 153:
						result = this.GetLookupKey153();
						return result;
					case 154:
						result = this.GetLookupKey154();
						return result;
					case 155:
						result = this.GetLookupKey155();
						return result;
					// Index 156 opens the first-element 22 range, cases 156 to 161.
					case 156:
						result = this.GetLookupKey156();
						return result;
					case 157:
						result = this.GetLookupKey157();
						return result;
					case 158:
						result = this.GetLookupKey158();
						return result;
					case 159:
						result = this.GetLookupKey159();
						return result;
					case 160:
						result = this.GetLookupKey160();
						return result;
					case 161:
						result = this.GetLookupKey161();
						return result;
					// Index 162 opens the first-element 23 range, cases 162 to 179.
					case 162:
						result = this.GetLookupKey162();
						return result;
					case 163:
						result = this.GetLookupKey163();
						return result;
					case 164:
						result = this.GetLookupKey164();
						return result;
					// Index 165 returns {23, 3}, the entry cellMap registers last in its group.
					case 165:
						result = this.GetLookupKey165();
						return result;
					case 166:
						result = this.GetLookupKey166();
						return result;
					case 167:
						result = this.GetLookupKey167();
						return result;
					case 168:
						result = this.GetLookupKey168();
						return result;
					// Index 169 returns {23, 11}, which cellMap adds after {23, 18}.
					case 169:
						result = this.GetLookupKey169();
						return result;
					case 170:
						result = this.GetLookupKey170();
						return result;
					case 171:
						result = this.GetLookupKey171();
						return result;
					case 172:
						result = this.GetLookupKey172();
						return result;
					case 173:
						result = this.GetLookupKey173();
						return result;
					case 174:
						result = this.GetLookupKey174();
						return result;
					case 175:
						result = this.GetLookupKey175();
						return result;
					case 176:
						result = this.GetLookupKey176();
						return result;
					case 177:
						result = this.GetLookupKey177();
						return result;
					case 178:
						result = this.GetLookupKey178();
						return result;
					case 179:
						result = this.GetLookupKey179();
						return result;
					// Index 180 opens the first-element 24 range, cases 180 to 207.
					case 180:
						result = this.GetLookupKey180();
						return result;
					case 181:
						result = this.GetLookupKey181();
						return result;
					case 182:
						result = this.GetLookupKey182();
						return result;
					case 183:
						result = this.GetLookupKey183();
						return result;
					case 184:
						result = this.GetLookupKey184();
						return result;
					case 185:
						result = this.GetLookupKey185();
						return result;
					case 186:
						result = this.GetLookupKey186();
						return result;
					case 187:
						result = this.GetLookupKey187();
						return result;
					case 188:
						result = this.GetLookupKey188();
						return result;
					case 189:
						result = this.GetLookupKey189();
						return result;
					case 190:
						result = this.GetLookupKey190();
						return result;
					case 191:
						result = this.GetLookupKey191();
						return result;
					case 192:
						result = this.GetLookupKey192();
						return result;
					case 193:
						result = this.GetLookupKey193();
						return result;
					case 194:
						result = this.GetLookupKey194();
						return result;
					case 195:
						result = this.GetLookupKey195();
						return result;
					case 196:
						result = this.GetLookupKey196();
						return result;
					case 197:
						result = this.GetLookupKey197();
						return result;
					case 198:
						result = this.GetLookupKey198();
						return result;
					case 199:
						result = this.GetLookupKey199();
						return result;
					case 200:
						result = this.GetLookupKey200();
						return result;
					case 201:
						result = this.GetLookupKey201();
						return result;
					case 202:
						result = this.GetLookupKey202();
						return result;
					case 203:
						result = this.GetLookupKey203();
						return result;
					case 204:
						result = this.GetLookupKey204();
						return result;
					case 205:
						result = this.GetLookupKey205();
						return result;
					case 206:
						result = this.GetLookupKey206();
						return result;
					case 207:
						result = this.GetLookupKey207();
						return result;
					// Index 208 opens the first-element 25 range, the final cases up to 222.
					case 208:
						result = this.GetLookupKey208();
						return result;
					case 209:
						result = this.GetLookupKey209();
						return result;
					case 210:
						result = this.GetLookupKey210();
						return result;
					case 211:
						result = this.GetLookupKey211();
						return result;
					case 212:
						result = this.GetLookupKey212();
						return result;
					case 213:
						result = this.GetLookupKey213();
						return result;
					case 214:
						result = this.GetLookupKey214();
						return result;
					case 215:
						result = this.GetLookupKey215();
						return result;
					case 216:
						result = this.GetLookupKey216();
						return result;
					case 217:
						result = this.GetLookupKey217();
						return result;
					case 218:
						result = this.GetLookupKey218();
						return result;
					case 219:
						result = this.GetLookupKey219();
						return result;
					case 220:
						result = this.GetLookupKey220();
						return result;
					case 221:
						result = this.GetLookupKey221();
						return result;
					// Index 222, the highest value stored, returns {25, 18}.
					case 222:
						result = this.GetLookupKey222();
						return result;
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception from the dictionary build or a GetLookupKey call reaches the caller,
			// so a failed lookup never returns a value.
			throw ex;
		}
		// Reached only when TryGetValue finds no entry for the key, so unmatched input gives
		// string.Empty, never null.
		result = string.Empty;
		return result;
	}

	/// <summary>
	/// Builds the dictionary key from m then s in decimal with no delimiter; m = 25 and s = 18 give
	/// "2518". The key always starts with the text of m, and a negative value takes its sign from
	/// the current culture.
	/// </summary>
	private string BuildKey(int m, int s)
	{
		return m.ToString() + s.ToString();
	}

	/// <summary>
	/// GetLookupKey0 to GetLookupKey222 each return one cellMap name, numbered by that name's pair
	/// in ascending order of first element, then second. This one returns the first {1, 0} name,
	/// the id the constructor registers first.
	/// </summary>
	public string GetLookupKey0()
	{
		return StringTable.GetString2(-231455103);
	}

	/// <summary>
	/// Index 1, the second {1, 0} name.
	/// </summary>
	public string GetLookupKey1()
	{
		return StringTable.GetString2(-231455084);
	}

	public string GetLookupKey2()
	{
		return StringTable.GetString2(-231455377);
	}

	public string GetLookupKey3()
	{
		return StringTable.GetString2(-231455389);
	}

	public string GetLookupKey4()
	{
		return StringTable.GetString2(-231455376);
	}

	public string GetLookupKey5()
	{
		return StringTable.GetString2(-231455418);
	}

	public string GetLookupKey6()
	{
		return StringTable.GetString2(-231455404);
	}

	public string GetLookupKey7()
	{
		return StringTable.GetString2(-231455448);
	}

	public string GetLookupKey8()
	{
		return StringTable.GetString2(-231455428);
	}

	/// <summary>
	/// Index 9, {1, 9}, the last first-element 1 name.
	/// </summary>
	public string GetLookupKey9()
	{
		return StringTable.GetString2(-231455440);
	}

	/// <summary>
	/// Index 10, {2, 0}.
	/// </summary>
	public string GetLookupKey10()
	{
		return StringTable.GetString2(-231455487);
	}

	public string GetLookupKey11()
	{
		return StringTable.GetString2(-231455470);
	}

	public string GetLookupKey12()
	{
		return StringTable.GetString2(-231455262);
	}

	public string GetLookupKey13()
	{
		return StringTable.GetString2(-231455284);
	}

	public string GetLookupKey14()
	{
		return StringTable.GetString2(-231455293);
	}

	public string GetLookupKey15()
	{
		return StringTable.GetString2(-231455314);
	}

	public string GetLookupKey16()
	{
		return StringTable.GetString2(-231455297);
	}

	public string GetLookupKey17()
	{
		return StringTable.GetString2(-231455346);
	}

	public string GetLookupKey18()
	{
		return StringTable.GetString2(-231455332);
	}

	/// <summary>
	/// Index 19, {2, 9}.
	/// </summary>
	public string GetLookupKey19()
	{
		return StringTable.GetString2(-231455639);
	}

	/// <summary>
	/// Index 20, {3, 0}.
	/// </summary>
	public string GetLookupKey20()
	{
		return StringTable.GetString2(-231455626);
	}

	public string GetLookupKey21()
	{
		return StringTable.GetString2(-231455680);
	}

	public string GetLookupKey22()
	{
		return StringTable.GetString2(-231455664);
	}

	public string GetLookupKey23()
	{
		return StringTable.GetString2(-231455710);
	}

	public string GetLookupKey24()
	{
		return StringTable.GetString2(-231455732);
	}

	public string GetLookupKey25()
	{
		return StringTable.GetString2(-231455716);
	}

	public string GetLookupKey26()
	{
		return StringTable.GetString2(-231455506);
	}

	public string GetLookupKey27()
	{
		return StringTable.GetString2(-231455499);
	}

	public string GetLookupKey28()
	{
		return StringTable.GetString2(-231455550);
	}

	public string GetLookupKey29()
	{
		return StringTable.GetString2(-231455575);
	}

	public string GetLookupKey30()
	{
		return StringTable.GetString2(-231455562);
	}

	public string GetLookupKey31()
	{
		return StringTable.GetString2(-231455614);
	}

	public string GetLookupKey32()
	{
		return StringTable.GetString2(-231455895);
	}

	public string GetLookupKey33()
	{
		return StringTable.GetString2(-231455888);
	}

	/// <summary>
	/// Index 34, {3, 14}.
	/// </summary>
	public string GetLookupKey34()
	{
		return StringTable.GetString2(-231455916);
	}

	/// <summary>
	/// Index 35, {4, 0}.
	/// </summary>
	public string GetLookupKey35()
	{
		return StringTable.GetString2(-231413438);
	}

	public string GetLookupKey36()
	{
		return StringTable.GetString2(-231413417);
	}

	public string GetLookupKey37()
	{
		return StringTable.GetString2(-231413468);
	}

	/// <summary>
	/// Index 38, {4, 3}.
	/// </summary>
	public string GetLookupKey38()
	{
		return StringTable.GetString2(-231413441);
	}

	/// <summary>
	/// Index 39, {5, 0}.
	/// </summary>
	public string GetLookupKey39()
	{
		return StringTable.GetString2(-231451296);
	}

	public string GetLookupKey40()
	{
		return StringTable.GetString2(-231451274);
	}

	public string GetLookupKey41()
	{
		return StringTable.GetString2(-231451324);
	}

	public string GetLookupKey42()
	{
		return StringTable.GetString2(-231451312);
	}

	public string GetLookupKey43()
	{
		return StringTable.GetString2(-231451359);
	}

	/// <summary>
	/// Index 44, {5, 22}.
	/// </summary>
	public string GetLookupKey44()
	{
		return StringTable.GetString2(-231451343);
	}

	/// <summary>
	/// Index 45, {6, 0}, the only first-element 6 name.
	/// </summary>
	public string GetLookupKey45()
	{
		return StringTable.GetString2(-231455937);
	}

	/// <summary>
	/// Index 46, {8, 0}.
	/// </summary>
	public string GetLookupKey46()
	{
		return StringTable.GetString2(-231455991);
	}

	public string GetLookupKey47()
	{
		return StringTable.GetString2(-231455977);
	}

	public string GetLookupKey48()
	{
		return StringTable.GetString2(-231455747);
	}

	/// <summary>
	/// Index 49, {8, 3}.
	/// </summary>
	public string GetLookupKey49()
	{
		return StringTable.GetString2(-231455797);
	}

	/// <summary>
	/// Index 50, {9, 0}.
	/// </summary>
	public string GetLookupKey50()
	{
		return StringTable.GetString2(-231455786);
	}

	public string GetLookupKey51()
	{
		return StringTable.GetString2(-231455833);
	}

	public string GetLookupKey52()
	{
		return StringTable.GetString2(-231455824);
	}

	/// <summary>
	/// Index 53, {9, 3}.
	/// </summary>
	public string GetLookupKey53()
	{
		return StringTable.GetString2(-231455865);
	}

	/// <summary>
	/// Index 54, {10, 0}.
	/// </summary>
	public string GetLookupKey54()
	{
		return StringTable.GetString2(-231455849);
	}

	public string GetLookupKey55()
	{
		return StringTable.GetString2(-231456153);
	}

	public string GetLookupKey56()
	{
		return StringTable.GetString2(-231456144);
	}

	public string GetLookupKey57()
	{
		return StringTable.GetString2(-231456190);
	}

	public string GetLookupKey58()
	{
		return StringTable.GetString2(-231456212);
	}

	public string GetLookupKey59()
	{
		return StringTable.GetString2(-231456196);
	}

	public string GetLookupKey60()
	{
		return StringTable.GetString2(-231456241);
	}

	public string GetLookupKey61()
	{
		return StringTable.GetString2(-231456235);
	}

	public string GetLookupKey62()
	{
		return StringTable.GetString2(-231456004);
	}

	public string GetLookupKey63()
	{
		return StringTable.GetString2(-231456050);
	}

	public string GetLookupKey64()
	{
		return StringTable.GetString2(-231456039);
	}

	public string GetLookupKey65()
	{
		return StringTable.GetString2(-231456088);
	}

	public string GetLookupKey66()
	{
		return StringTable.GetString2(-231456073);
	}

	/// <summary>
	/// Index 67, {10, 38}.
	/// </summary>
	public string GetLookupKey67()
	{
		return StringTable.GetString2(-231456099);
	}

	/// <summary>
	/// Index 68, {11, 0}.
	/// </summary>
	public string GetLookupKey68()
	{
		return StringTable.GetString2(-231456411);
	}

	public string GetLookupKey69()
	{
		return StringTable.GetString2(-231456394);
	}

	public string GetLookupKey70()
	{
		return StringTable.GetString2(-231456448);
	}

	public string GetLookupKey71()
	{
		return StringTable.GetString2(-231456432);
	}

	public string GetLookupKey72()
	{
		return StringTable.GetString2(-231456477);
	}

	public string GetLookupKey73()
	{
		return StringTable.GetString2(-231456497);
	}

	public string GetLookupKey74()
	{
		return StringTable.GetString2(-231456481);
	}

	public string GetLookupKey75()
	{
		return StringTable.GetString2(-231456284);
	}

	/// <summary>
	/// Index 76, {11, 11}.
	/// </summary>
	public string GetLookupKey76()
	{
		return StringTable.GetString2(-231456272);
	}

	/// <summary>
	/// Index 77, {12, 0}.
	/// </summary>
	public string GetLookupKey77()
	{
		return StringTable.GetString2(-231456291);
	}

	public string GetLookupKey78()
	{
		return StringTable.GetString2(-231456301);
	}

	public string GetLookupKey79()
	{
		return StringTable.GetString2(-231456351);
	}

	public string GetLookupKey80()
	{
		return StringTable.GetString2(-231456336);
	}

	public string GetLookupKey81()
	{
		return StringTable.GetString2(-231456384);
	}

	public string GetLookupKey82()
	{
		return StringTable.GetString2(-231456367);
	}

	/// <summary>
	/// Index 83, {12, 6}.
	/// </summary>
	public string GetLookupKey83()
	{
		return StringTable.GetString2(-231456670);
	}

	/// <summary>
	/// Index 84, {13, 0}.
	/// </summary>
	public string GetLookupKey84()
	{
		return StringTable.GetString2(-231419899);
	}

	public string GetLookupKey85()
	{
		return StringTable.GetString2(-231419699);
	}

	public string GetLookupKey86()
	{
		return StringTable.GetString2(-231419725);
	}

	public string GetLookupKey87()
	{
		return StringTable.GetString2(-231420042);
	}

	public string GetLookupKey88()
	{
		return StringTable.GetString2(-231420125);
	}

	/// <summary>
	/// Index 89, {13, 5}.
	/// </summary>
	public string GetLookupKey89()
	{
		return StringTable.GetString2(-231419935);
	}

	/// <summary>
	/// Index 90, {15, 0}.
	/// </summary>
	public string GetLookupKey90()
	{
		return StringTable.GetString2(-231456655);
	}

	public string GetLookupKey91()
	{
		return StringTable.GetString2(-231456703);
	}

	public string GetLookupKey92()
	{
		return StringTable.GetString2(-231456686);
	}

	public string GetLookupKey93()
	{
		return StringTable.GetString2(-231456734);
	}

	public string GetLookupKey94()
	{
		return StringTable.GetString2(-231456718);
	}

	public string GetLookupKey95()
	{
		return StringTable.GetString2(-231456765);
	}

	public string GetLookupKey96()
	{
		return StringTable.GetString2(-231456532);
	}

	public string GetLookupKey97()
	{
		return StringTable.GetString2(-231456516);
	}

	public string GetLookupKey98()
	{
		return StringTable.GetString2(-231456526);
	}

	public string GetLookupKey99()
	{
		return StringTable.GetString2(-231456573);
	}

	public string GetLookupKey100()
	{
		return StringTable.GetString2(-231456558);
	}

	public string GetLookupKey101()
	{
		return StringTable.GetString2(-231456580);
	}

	public string GetLookupKey102()
	{
		return StringTable.GetString2(-231456625);
	}

	public string GetLookupKey103()
	{
		return StringTable.GetString2(-231456616);
	}

	public string GetLookupKey104()
	{
		return StringTable.GetString2(-231440536);
	}

	public string GetLookupKey105()
	{
		return StringTable.GetString2(-231440519);
	}

	public string GetLookupKey106()
	{
		return StringTable.GetString2(-231440566);
	}

	public string GetLookupKey107()
	{
		return StringTable.GetString2(-231440555);
	}

	public string GetLookupKey108()
	{
		return StringTable.GetString2(-231440577);
	}

	/// <summary>
	/// Index 109, {15, 19}.
	/// </summary>
	public string GetLookupKey109()
	{
		return StringTable.GetString2(-231440635);
	}

	/// <summary>
	/// Index 110, {16, 0}.
	/// </summary>
	public string GetLookupKey110()
	{
		return StringTable.GetString2(-231440404);
	}

	/// <summary>
	/// Index 111, {16, 1}.
	/// </summary>
	public string GetLookupKey111()
	{
		return StringTable.GetString2(-231440388);
	}

	/// <summary>
	/// Index 112, {17, 0}.
	/// </summary>
	public string GetLookupKey112()
	{
		return StringTable.GetString2(-231440436);
	}

	public string GetLookupKey113()
	{
		return StringTable.GetString2(-231440417);
	}

	public string GetLookupKey114()
	{
		return StringTable.GetString2(-231440471);
	}

	public string GetLookupKey115()
	{
		return StringTable.GetString2(-231440460);
	}

	public string GetLookupKey116()
	{
		return StringTable.GetString2(-231440507);
	}

	public string GetLookupKey117()
	{
		return StringTable.GetString2(-231440494);
	}

	/// <summary>
	/// Declared ahead of GetLookupKey118, which has no effect on behaviour; it returns the {17, 9}
	/// name for index 119.
	/// </summary>
	public string GetLookupKey119()
	{
		return StringTable.GetString2(-231440799);
	}

	/// <summary>
	/// Returns the {17, 8} name for index 118.
	/// </summary>
	public string GetLookupKey118()
	{
		return StringTable.GetString2(-231440784);
	}

	public string GetLookupKey120()
	{
		return StringTable.GetString2(-231440830);
	}

	public string GetLookupKey121()
	{
		return StringTable.GetString2(-231440849);
	}

	public string GetLookupKey122()
	{
		return StringTable.GetString2(-231440840);
	}

	public string GetLookupKey123()
	{
		return StringTable.GetString2(-231440887);
	}

	public string GetLookupKey124()
	{
		return StringTable.GetString2(-231420257);
	}

	public string GetLookupKey125()
	{
		return StringTable.GetString2(-231440865);
	}

	public string GetLookupKey126()
	{
		return StringTable.GetString2(-231440662);
	}

	public string GetLookupKey127()
	{
		return StringTable.GetString2(-231440649);
	}

	public string GetLookupKey128()
	{
		return StringTable.GetString2(-231412722);
	}

	public string GetLookupKey129()
	{
		return StringTable.GetString2(-231420599);
	}

	public string GetLookupKey130()
	{
		return StringTable.GetString2(-231440701);
	}

	/// <summary>
	/// Index 131, {17, 28}.
	/// </summary>
	public string GetLookupKey131()
	{
		return StringTable.GetString2(-231440721);
	}

	/// <summary>
	/// Index 132, {18, 0}.
	/// </summary>
	public string GetLookupKey132()
	{
		return StringTable.GetString2(-231440715);
	}

	public string GetLookupKey133()
	{
		return StringTable.GetString2(-231440767);
	}

	public string GetLookupKey134()
	{
		return StringTable.GetString2(-231441043);
	}

	public string GetLookupKey135()
	{
		return StringTable.GetString2(-231441032);
	}

	public string GetLookupKey136()
	{
		return StringTable.GetString2(-231441077);
	}

	public string GetLookupKey137()
	{
		return StringTable.GetString2(-231441066);
	}

	public string GetLookupKey138()
	{
		return StringTable.GetString2(-231441119);
	}

	public string GetLookupKey139()
	{
		return StringTable.GetString2(-231441140);
	}

	public string GetLookupKey140()
	{
		return StringTable.GetString2(-231441121);
	}

	/// <summary>
	/// Index 141, {18, 11}.
	/// </summary>
	public string GetLookupKey141()
	{
		return StringTable.GetString2(-231440919);
	}

	/// <summary>
	/// Index 142, {20, 0}.
	/// </summary>
	public string GetLookupKey142()
	{
		return StringTable.GetString2(-231439216);
	}

	public string GetLookupKey143()
	{
		return StringTable.GetString2(-231439517);
	}

	public string GetLookupKey144()
	{
		return StringTable.GetString2(-231439539);
	}

	public string GetLookupKey145()
	{
		return StringTable.GetString2(-231439523);
	}

	public string GetLookupKey146()
	{
		return StringTable.GetString2(-231439570);
	}

	public string GetLookupKey147()
	{
		return StringTable.GetString2(-231439557);
	}

	/// <summary>
	/// Index 148, {20, 19}.
	/// </summary>
	public string GetLookupKey148()
	{
		return StringTable.GetString2(-231437296);
	}

	/// <summary>
	/// Index 149, {21, 0}.
	/// </summary>
	public string GetLookupKey149()
	{
		return StringTable.GetString2(-231440901);
	}

	public string GetLookupKey150()
	{
		return StringTable.GetString2(-231440945);
	}

	public string GetLookupKey151()
	{
		return StringTable.GetString2(-231440930);
	}

	public string GetLookupKey152()
	{
		return StringTable.GetString2(-231440977);
	}

	public string GetLookupKey153()
	{
		return StringTable.GetString2(-231440963);
	}

	public string GetLookupKey154()
	{
		return StringTable.GetString2(-231440976);
	}

	/// <summary>
	/// Index 155, {21, 6}.
	/// </summary>
	public string GetLookupKey155()
	{
		return StringTable.GetString2(-231441018);
	}

	/// <summary>
	/// Index 156, {22, 0}.
	/// </summary>
	public string GetLookupKey156()
	{
		return StringTable.GetString2(-231441007);
	}

	public string GetLookupKey157()
	{
		return StringTable.GetString2(-231412829);
	}

	public string GetLookupKey158()
	{
		return StringTable.GetString2(-231441310);
	}

	public string GetLookupKey159()
	{
		return StringTable.GetString2(-231441331);
	}

	public string GetLookupKey160()
	{
		return StringTable.GetString2(-231441320);
	}

	/// <summary>
	/// Index 161, {22, 5}.
	/// </summary>
	public string GetLookupKey161()
	{
		return StringTable.GetString2(-231441369);
	}

	/// <summary>
	/// Index 162, {23, 0}.
	/// </summary>
	public string GetLookupKey162()
	{
		return StringTable.GetString2(-231441394);
	}

	public string GetLookupKey163()
	{
		return StringTable.GetString2(-231441388);
	}

	public string GetLookupKey164()
	{
		return StringTable.GetString2(-231441182);
	}

	/// <summary>
	/// Index 166, {23, 8}; GetLookupKey165 is declared further down.
	/// </summary>
	public string GetLookupKey166()
	{
		return StringTable.GetString2(-231441212);
	}

	public string GetLookupKey167()
	{
		return StringTable.GetString2(-231441199);
	}

	public string GetLookupKey168()
	{
		return StringTable.GetString2(-231441219);
	}

	/// <summary>
	/// Index 170, {23, 12}; GetLookupKey169 is declared after GetLookupKey175.
	/// </summary>
	public string GetLookupKey170()
	{
		return StringTable.GetString2(-231441269);
	}

	public string GetLookupKey171()
	{
		return StringTable.GetString2(-231441258);
	}

	public string GetLookupKey172()
	{
		return StringTable.GetString2(-231441540);
	}

	public string GetLookupKey173()
	{
		return StringTable.GetString2(-231441589);
	}

	public string GetLookupKey174()
	{
		return StringTable.GetString2(-231441583);
	}

	public string GetLookupKey175()
	{
		return StringTable.GetString2(-231441601);
	}

	/// <summary>
	/// Index 169, {23, 11}.
	/// </summary>
	public string GetLookupKey169()
	{
		return StringTable.GetString2(-231441660);
	}

	public string GetLookupKey176()
	{
		return StringTable.GetString2(-231441646);
	}

	public string GetLookupKey177()
	{
		return StringTable.GetString2(-231441416);
	}

	public string GetLookupKey178()
	{
		return StringTable.GetString2(-231441463);
	}

	/// <summary>
	/// Index 179, {23, 22}.
	/// </summary>
	public string GetLookupKey179()
	{
		return StringTable.GetString2(-231441449);
	}

	/// <summary>
	/// Index 165, {23, 3}, declared last among the first-element 23 methods.
	/// </summary>
	public string GetLookupKey165()
	{
		return StringTable.GetString2(-231441502);
	}

	/// <summary>
	/// Index 180, {24, 0}.
	/// </summary>
	public string GetLookupKey180()
	{
		return StringTable.GetString2(-231441522);
	}

	public string GetLookupKey181()
	{
		return StringTable.GetString2(-231441505);
	}

	public string GetLookupKey182()
	{
		return StringTable.GetString2(-231441816);
	}

	public string GetLookupKey183()
	{
		return StringTable.GetString2(-231441798);
	}

	public string GetLookupKey184()
	{
		return StringTable.GetString2(-231441852);
	}

	public string GetLookupKey185()
	{
		return StringTable.GetString2(-231441838);
	}

	public string GetLookupKey186()
	{
		return StringTable.GetString2(-231441885);
	}

	public string GetLookupKey187()
	{
		return StringTable.GetString2(-231441908);
	}

	public string GetLookupKey188()
	{
		return StringTable.GetString2(-231441891);
	}

	public string GetLookupKey189()
	{
		return StringTable.GetString2(-231441684);
	}

	public string GetLookupKey190()
	{
		return StringTable.GetString2(-231441665);
	}

	public string GetLookupKey191()
	{
		return StringTable.GetString2(-231441717);
	}

	public string GetLookupKey192()
	{
		return StringTable.GetString2(-231441710);
	}

	public string GetLookupKey193()
	{
		return StringTable.GetString2(-231441735);
	}

	public string GetLookupKey194()
	{
		return StringTable.GetString2(-231441781);
	}

	public string GetLookupKey195()
	{
		return StringTable.GetString2(-231441771);
	}

	public string GetLookupKey196()
	{
		return StringTable.GetString2(-231442074);
	}

	public string GetLookupKey197()
	{
		return StringTable.GetString2(-231442057);
	}

	public string GetLookupKey198()
	{
		return StringTable.GetString2(-231442111);
	}

	public string GetLookupKey199()
	{
		return StringTable.GetString2(-231442093);
	}

	public string GetLookupKey200()
	{
		return StringTable.GetString2(-231442115);
	}

	public string GetLookupKey201()
	{
		return StringTable.GetString2(-231442161);
	}

	public string GetLookupKey202()
	{
		return StringTable.GetString2(-231442155);
	}

	public string GetLookupKey203()
	{
		return StringTable.GetString2(-231441949);
	}

	public string GetLookupKey204()
	{
		return StringTable.GetString2(-231441976);
	}

	public string GetLookupKey205()
	{
		return StringTable.GetString2(-231441957);
	}

	public string GetLookupKey206()
	{
		return StringTable.GetString2(-231442005);
	}

	/// <summary>
	/// Index 207, {24, 30}.
	/// </summary>
	public string GetLookupKey207()
	{
		return StringTable.GetString2(-231441994);
	}

	/// <summary>
	/// Index 208, {25, 0}.
	/// </summary>
	public string GetLookupKey208()
	{
		return StringTable.GetString2(-231442045);
	}

	public string GetLookupKey209()
	{
		return StringTable.GetString2(-231442328);
	}

	public string GetLookupKey210()
	{
		return StringTable.GetString2(-231442314);
	}

	public string GetLookupKey211()
	{
		return StringTable.GetString2(-231442366);
	}

	public string GetLookupKey212()
	{
		return StringTable.GetString2(-231442391);
	}

	public string GetLookupKey213()
	{
		return StringTable.GetString2(-231442370);
	}

	public string GetLookupKey214()
	{
		return StringTable.GetString2(-231442381);
	}

	public string GetLookupKey215()
	{
		return StringTable.GetString2(-231442432);
	}

	public string GetLookupKey216()
	{
		return StringTable.GetString2(-231442411);
	}

	public string GetLookupKey217()
	{
		return StringTable.GetString2(-231442197);
	}

	public string GetLookupKey218()
	{
		return StringTable.GetString2(-231442183);
	}

	public string GetLookupKey219()
	{
		return StringTable.GetString2(-231442226);
	}

	public string GetLookupKey220()
	{
		return StringTable.GetString2(-231442210);
	}

	public string GetLookupKey221()
	{
		return StringTable.GetString2(-231442271);
	}

	/// <summary>
	/// Index 222, {25, 18}, the last name ResolveFormula can return.
	/// </summary>
	public string GetLookupKey222()
	{
		return StringTable.GetString2(-231442255);
	}
}
