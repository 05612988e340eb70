/*
 * Maps pairs of integer codes to fixed text strings and resolves shapes by id against a conversion
 * context. Two lookup tables are involved. The constructor fills an instance Hashtable, which
 * HasKey and GetIndex query by joining two string parts. LookupText uses a lazily built static
 * dictionary in LookupTables to turn a joined pair of ints into an index from 0 to 139, and a
 * switch then routes that index to the GetLabel method with the same number, each of which returns
 * one StringTable entry. GetShape depends on SetDrawing having supplied a context first and
 * returns null until one has been set.
 */
using Aspose.Diagram;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the per-instance key table and the current context. The table used by LookupText sits in a
/// static field of LookupTables, so once it is built every instance of this class reads the same
/// copy.
/// </summary>
internal sealed class ShapeTextResolver
{
	/// <summary>
	/// Fills keyIndexes with fixed string keys, each read from StringTable and mapped to a small
	/// integer index. Apart from storing mode, the constructor does nothing else, and no key
	/// depends on the mode value, so every instance ends up with an identical key table.
	/// </summary>
	public ShapeTextResolver(int mode)
	{
		this.mode = mode;
		// Hashtable.Add throws ArgumentException when a key is already present, so every key added
		// in this constructor must be distinct, or construction stops partway through. Values are
		// not unique: they climb from 0, then restart, and a run may skip numbers. This first run,
		// for example, goes 0 through 11, skips 12, continues from 13 to 17, then jumps to 51
		// through 54 and finally 57.
		this.keyIndexes.Add(StringTable.GetString2(-231408040), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408081), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231408065), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231408113), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231408098), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231407892), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231407880), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231407927), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231407912), 8);
		this.keyIndexes.Add(StringTable.GetString2(-231407961), 9);
		this.keyIndexes.Add(StringTable.GetString2(-231407950), 10);
		this.keyIndexes.Add(StringTable.GetString2(-231407969), 11);
		this.keyIndexes.Add(StringTable.GetString2(-231408277), 13);
		this.keyIndexes.Add(StringTable.GetString2(-231408311), 14);
		this.keyIndexes.Add(StringTable.GetString2(-231408293), 15);
		this.keyIndexes.Add(StringTable.GetString2(-231408351), 16);
		this.keyIndexes.Add(StringTable.GetString2(-231408369), 17);
		this.keyIndexes.Add(StringTable.GetString2(-231408364), 51);
		this.keyIndexes.Add(StringTable.GetString2(-231408160), 52);
		this.keyIndexes.Add(StringTable.GetString2(-231408188), 53);
		this.keyIndexes.Add(StringTable.GetString2(-231408173), 54);
		this.keyIndexes.Add(StringTable.GetString2(-231408201), 57);
		// Second run: the indexes restart at 0 and climb to 13 without gaps. GetIndex returns only
		// the stored number, so a caller cannot tell apart two entries from different runs that
		// share a number.
		this.keyIndexes.Add(StringTable.GetString2(-231408256), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408237), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231408515), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231408568), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231408551), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231408604), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231408586), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231408638), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231408621), 8);
		this.keyIndexes.Add(StringTable.GetString2(-231408385), 9);
		this.keyIndexes.Add(StringTable.GetString2(-231408444), 10);
		this.keyIndexes.Add(StringTable.GetString2(-231408471), 11);
		this.keyIndexes.Add(StringTable.GetString2(-231408462), 12);
		this.keyIndexes.Add(StringTable.GetString2(-231408489), 13);
		// This short run is added out of numeric order (1, then 0, then 2). Insertion order has no
		// effect on Hashtable lookups; only the pairing of each key with its value matters.
		this.keyIndexes.Add(StringTable.GetString2(-231408793), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231408782), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408802), 2);
		// Run of indexes 0 to 5, ending before the next restart at 0.
		this.keyIndexes.Add(StringTable.GetString2(-231408849), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408834), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231408883), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231408868), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231408877), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231408670), 5);
		// Run of indexes 0 to 6 with no gaps.
		this.keyIndexes.Add(StringTable.GetString2(-231408655), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408676), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231408721), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231408715), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231408765), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231409047), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231409038), 6);
		// Run of indexes 0 to 7. It then jumps to 10, leaving 8 and 9 unused in this run.
		this.keyIndexes.Add(StringTable.GetString2(-231409062), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409116), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231409103), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231409124), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231408915), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231408897), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231408951), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231408933), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231408992), 10);
		// Run of indexes 0 to 6, then 8, with 7 left out.
		this.keyIndexes.Add(StringTable.GetString2(-231409009), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231408993), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231409297), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231409286), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231409339), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231409328), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231409373), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231409399), 8);
		// Run of indexes 0 to 6, contiguous.
		this.keyIndexes.Add(StringTable.GetString2(-231409386), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409178), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231409162), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231409210), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231409194), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231409242), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231409226), 6);
		// This run starts at 0, jumps to 3 (leaving out 1 and 2), climbs to 9, and then jumps to
		// 14, 15 and 16.
		this.keyIndexes.Add(StringTable.GetString2(-231409274), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409264), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231409540), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231409591), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231409577), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231409603), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231409660), 8);
		this.keyIndexes.Add(StringTable.GetString2(-231409428), 9);
		this.keyIndexes.Add(StringTable.GetString2(-231409419), 14);
		this.keyIndexes.Add(StringTable.GetString2(-231409470), 15);
		this.keyIndexes.Add(StringTable.GetString2(-231409494), 16);
		// Run of index 0, then 2 to 11, with 1 absent.
		this.keyIndexes.Add(StringTable.GetString2(-231409481), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409536), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231409518), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231409795), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231409847), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231409829), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231409882), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231409865), 8);
		this.keyIndexes.Add(StringTable.GetString2(-231409920), 9);
		this.keyIndexes.Add(StringTable.GetString2(-231409903), 10);
		this.keyIndexes.Add(StringTable.GetString2(-231409666), 11);
		// Two-entry run, indexes 0 and 1, before the next restart.
		this.keyIndexes.Add(StringTable.GetString2(-231409723), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409707), 1);
		// Run of indexes 0 to 7, followed by 14 and 15.
		this.keyIndexes.Add(StringTable.GetString2(-231409754), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409738), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231409785), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231409769), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231410080), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231410062), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231410111), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231410094), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231410114), 14);
		this.keyIndexes.Add(StringTable.GetString2(-231410161), 15);
		// Run of indexes 0 to 5, then 7, 8 and 15.
		this.keyIndexes.Add(StringTable.GetString2(-231410150), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231409923), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231409980), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231410002), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231409993), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231410020), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231410331), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231410356), 8);
		this.keyIndexes.Add(StringTable.GetString2(-231410347), 15);
		// Run of indexes 0 to 4.
		this.keyIndexes.Add(StringTable.GetString2(-231410372), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231410417), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231410410), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231410206), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231410229), 4);
		// Run of indexes 0 to 6.
		this.keyIndexes.Add(StringTable.GetString2(-231410258), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231410248), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231410294), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231410579), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231410575), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231410594), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231410650), 6);
		// Final run of indexes 0 to 7, then 15. After this line the table is complete; no other
		// member of this class adds to it or removes from it.
		this.keyIndexes.Add(StringTable.GetString2(-231410675), 0);
		this.keyIndexes.Add(StringTable.GetString2(-231410658), 1);
		this.keyIndexes.Add(StringTable.GetString2(-231410449), 2);
		this.keyIndexes.Add(StringTable.GetString2(-231410442), 3);
		this.keyIndexes.Add(StringTable.GetString2(-231410466), 4);
		this.keyIndexes.Add(StringTable.GetString2(-231410522), 5);
		this.keyIndexes.Add(StringTable.GetString2(-231410551), 6);
		this.keyIndexes.Add(StringTable.GetString2(-231410541), 7);
		this.keyIndexes.Add(StringTable.GetString2(-231410821), 15);
	}

	/// <summary>
	/// Returns the context last passed to SetDrawing, or null if none has been set. GetShape reads
	/// the same field.
	/// </summary>
	public ConversionContext GetDrawing()
	{
		return this.context;
	}

	/// <summary>
	/// Replaces the context that GetShape uses. The argument is neither checked nor copied, so
	/// passing null makes later GetShape calls return null until a new context is set.
	/// </summary>
	public void SetDrawing(ConversionContext nodeCollection)
	{
		this.context = nodeCollection;
	}

	/// <summary>
	/// Joins the two parts with plain string concatenation and checks the constructor's table for
	/// that key. There is no separator, so different splits of the same text test the same key:
	/// ("ab", "c") and ("a", "bc") both look up "abc". String concatenation treats a null part as
	/// empty.
	/// </summary>
	public bool HasKey(string first, string second)
	{
		return this.keyIndexes.ContainsKey(first + second);
	}

	/// <summary>
	/// Looks up the same joined key as HasKey and unboxes the stored int. For a missing key, the
	/// Hashtable indexer returns null, and casting that null to int throws NullReferenceException,
	/// so callers need to confirm the key with HasKey first.
	/// </summary>
	public int GetIndex(string first, string second)
	{
		return (int)this.keyIndexes[first + second];
	}

	/// <summary>
	/// Turns a pair of integer codes into text. BuildKey joins the pair into a decimal string, the
	/// shared static table maps that string to an index from 0 to 139, and the switch calls the
	/// matching GetLabel method. A pair absent from the table returns string.Empty rather than
	/// throwing.
	/// </summary>
	[ConditionalWrite(true)]
	public string LookupText(int first, int second)
	{
		// For example, first = 12 with second = 3 gives "123", and so does first = 1 with second =
		// 23. Both pairs therefore resolve to the same entry and return the same text.
		string text = this.BuildKey(first, second);
		try
		{
			if (text != null)
			{
				// The static table is built on the first call that reaches this point and then
				// reused by every later call and every instance.
				if (LookupTables.abwn == null)
				{
					// The capacity of 140 matches the 140 entries below, which map each key to a
					// distinct index from 0 to 139 in order. The collection initializer calls Add,
					// so a repeated key would throw ArgumentException before the assignment
					// completes. The field would then stay null, and the next call would try to
					// build the table again.
					LookupTables.abwn = new Dictionary<string, int>(140)
					{
						{
							StringTable.GetString2(-231410850),
							0
						},
						{
							StringTable.GetString2(-231410857),
							1
						},
						{
							StringTable.GetString2(-231410904),
							2
						},
						{
							StringTable.GetString2(-231410911),
							3
						},
						{
							StringTable.GetString2(-231410886),
							4
						},
						{
							StringTable.GetString2(-231410893),
							5
						},
						{
							StringTable.GetString2(-231410940),
							6
						},
						{
							StringTable.GetString2(-231410915),
							7
						},
						{
							StringTable.GetString2(-231410922),
							8
						},
						{
							StringTable.GetString2(-231410705),
							9
						},
						{
							StringTable.GetString2(-231410720),
							10
						},
						{
							StringTable.GetString2(-231410694),
							11
						},
						{
							StringTable.GetString2(-231410740),
							12
						},
						{
							StringTable.GetString2(-231410746),
							13
						},
						{
							StringTable.GetString2(-231410728),
							14
						},
						{
							StringTable.GetString2(-231410734),
							15
						},
						{
							StringTable.GetString2(-231410780),
							16
						},
						{
							StringTable.GetString2(-231410754),
							17
						},
						{
							StringTable.GetString2(-231410768),
							18
						},
						{
							StringTable.GetString2(-231410806),
							19
						},
						{
							StringTable.GetString2(-231410788),
							20
						},
						{
							StringTable.GetString2(-231410794),
							21
						},
						{
							StringTable.GetString2(-231411096),
							22
						},
						{
							StringTable.GetString2(-231411103),
							23
						},
						{
							StringTable.GetString2(-231411078),
							24
						},
						{
							StringTable.GetString2(-231411085),
							25
						},
						{
							StringTable.GetString2(-231411132),
							26
						},
						{
							StringTable.GetString2(-231411107),
							27
						},
						{
							StringTable.GetString2(-231411114),
							28
						},
						{
							StringTable.GetString2(-231411153),
							29
						},
						{
							StringTable.GetString2(-231411168),
							30
						},
						{
							StringTable.GetString2(-231411143),
							31
						},
						{
							StringTable.GetString2(-231411150),
							32
						},
						{
							StringTable.GetString2(-231411196),
							33
						},
						{
							StringTable.GetString2(-231411170),
							34
						},
						{
							StringTable.GetString2(-231411184),
							35
						},
						{
							StringTable.GetString2(-231410966),
							36
						},
						{
							StringTable.GetString2(-231410973),
							37
						},
						{
							StringTable.GetString2(-231410956),
							38
						},
						{
							StringTable.GetString2(-231410995),
							39
						},
						{
							StringTable.GetString2(-231411002),
							40
						},
						{
							StringTable.GetString2(-231410977),
							41
						},
						{
							StringTable.GetString2(-231410992),
							42
						},
						{
							StringTable.GetString2(-231411031),
							43
						},
						{
							StringTable.GetString2(-231411038),
							44
						},
						{
							StringTable.GetString2(-231411013),
							45
						},
						{
							StringTable.GetString2(-231411060),
							46
						},
						{
							StringTable.GetString2(-231411067),
							47
						},
						{
							StringTable.GetString2(-231411042),
							48
						},
						{
							StringTable.GetString2(-231411049),
							49
						},
						{
							StringTable.GetString2(-231411352),
							50
						},
						{
							StringTable.GetString2(-231411359),
							51
						},
						{
							StringTable.GetString2(-231411334),
							52
						},
						{
							StringTable.GetString2(-231411341),
							53
						},
						{
							StringTable.GetString2(-231411388),
							54
						},
						{
							StringTable.GetString2(-231411363),
							55
						},
						{
							StringTable.GetString2(-231411370),
							56
						},
						{
							StringTable.GetString2(-231411409),
							57
						},
						{
							StringTable.GetString2(-231411424),
							58
						},
						{
							StringTable.GetString2(-231411399),
							59
						},
						{
							StringTable.GetString2(-231411406),
							60
						},
						{
							StringTable.GetString2(-231411452),
							61
						},
						{
							StringTable.GetString2(-231411427),
							62
						},
						{
							StringTable.GetString2(-231411434),
							63
						},
						{
							StringTable.GetString2(-231411217),
							64
						},
						{
							StringTable.GetString2(-231411232),
							65
						},
						{
							StringTable.GetString2(-231411207),
							66
						},
						{
							StringTable.GetString2(-231411214),
							67
						},
						{
							StringTable.GetString2(-231411253),
							68
						},
						{
							StringTable.GetString2(-231411236),
							69
						},
						{
							StringTable.GetString2(-231411242),
							70
						},
						{
							StringTable.GetString2(-231411288),
							71
						},
						{
							StringTable.GetString2(-231411294),
							72
						},
						{
							StringTable.GetString2(-231411276),
							73
						},
						{
							StringTable.GetString2(-231411314),
							74
						},
						{
							StringTable.GetString2(-231411328),
							75
						},
						{
							StringTable.GetString2(-231411302),
							76
						},
						{
							StringTable.GetString2(-231411603),
							77
						},
						{
							StringTable.GetString2(-231411616),
							78
						},
						{
							StringTable.GetString2(-231411589),
							79
						},
						{
							StringTable.GetString2(-231411634),
							80
						},
						{
							StringTable.GetString2(-231411647),
							81
						},
						{
							StringTable.GetString2(-231411628),
							82
						},
						{
							StringTable.GetString2(-231411665),
							83
						},
						{
							StringTable.GetString2(-231411678),
							84
						},
						{
							StringTable.GetString2(-231411658),
							85
						},
						{
							StringTable.GetString2(-231411702),
							86
						},
						{
							StringTable.GetString2(-231411682),
							87
						},
						{
							StringTable.GetString2(-231411695),
							88
						},
						{
							StringTable.GetString2(-231411484),
							89
						},
						{
							StringTable.GetString2(-231411457),
							90
						},
						{
							StringTable.GetString2(-231411470),
							91
						},
						{
							StringTable.GetString2(-231411515),
							92
						},
						{
							StringTable.GetString2(-231411496),
							93
						},
						{
							StringTable.GetString2(-231411501),
							94
						},
						{
							StringTable.GetString2(-231411546),
							95
						},
						{
							StringTable.GetString2(-231411527),
							96
						},
						{
							StringTable.GetString2(-231411571),
							97
						},
						{
							StringTable.GetString2(-231411583),
							98
						},
						{
							StringTable.GetString2(-231411564),
							99
						},
						{
							StringTable.GetString2(-231411857),
							100
						},
						{
							StringTable.GetString2(-231411870),
							101
						},
						{
							StringTable.GetString2(-231411851),
							102
						},
						{
							StringTable.GetString2(-231411896),
							103
						},
						{
							StringTable.GetString2(-231411901),
							104
						},
						{
							StringTable.GetString2(-231411882),
							105
						},
						{
							StringTable.GetString2(-231411927),
							106
						},
						{
							StringTable.GetString2(-231411908),
							107
						},
						{
							StringTable.GetString2(-231411913),
							108
						},
						{
							StringTable.GetString2(-231411957),
							109
						},
						{
							StringTable.GetString2(-231411937),
							110
						},
						{
							StringTable.GetString2(-231411950),
							111
						},
						{
							StringTable.GetString2(-231411739),
							112
						},
						{
							StringTable.GetString2(-231411720),
							113
						},
						{
							StringTable.GetString2(-231411725),
							114
						},
						{
							StringTable.GetString2(-231411770),
							115
						},
						{
							StringTable.GetString2(-231411751),
							116
						},
						{
							StringTable.GetString2(-231411796),
							117
						},
						{
							StringTable.GetString2(-231411801),
							118
						},
						{
							StringTable.GetString2(-231411781),
							119
						},
						{
							StringTable.GetString2(-231411826),
							120
						},
						{
							StringTable.GetString2(-231411839),
							121
						},
						{
							StringTable.GetString2(-231411820),
							122
						},
						{
							StringTable.GetString2(-231412113),
							123
						},
						{
							StringTable.GetString2(-231412126),
							124
						},
						{
							StringTable.GetString2(-231412107),
							125
						},
						{
							StringTable.GetString2(-231412152),
							126
						},
						{
							StringTable.GetString2(-231412157),
							127
						},
						{
							StringTable.GetString2(-231412138),
							128
						},
						{
							StringTable.GetString2(-231412183),
							129
						},
						{
							StringTable.GetString2(-231412164),
							130
						},
						{
							StringTable.GetString2(-231412169),
							131
						},
						{
							StringTable.GetString2(-231412214),
							132
						},
						{
							StringTable.GetString2(-231412195),
							133
						},
						{
							StringTable.GetString2(-231412208),
							134
						},
						{
							StringTable.GetString2(-231411989),
							135
						},
						{
							StringTable.GetString2(-231411970),
							136
						},
						{
							StringTable.GetString2(-231411983),
							137
						},
						{
							StringTable.GetString2(-231412028),
							138
						},
						{
							StringTable.GetString2(-231412001),
							139
						}
					};
				}
				int value;
				// TryGetValue reports an unknown key without throwing. When it fails, control
				// leaves this block and reaches the empty-string return at the end.
				if (LookupTables.abwn.TryGetValue(text, out value))
				{
					// Each index from 0 to 139 has its own case, which calls the GetLabel method
					// with the same number, so the table's values and these cases must stay in
					// step. An index added to the table without a matching case here would produce
					// string.Empty.
					switch (value)
					{
						case 0: return this.GetLabel0();
						case 1: return this.GetLabel1();
						case 2: return this.GetLabel2();
						case 3: return this.GetLabel3();
						case 4: return this.GetLabel4();
						case 5: return this.GetLabel5();
						case 6: return this.GetLabel6();
						case 7: return this.GetLabel7();
						case 8: return this.GetLabel8();
						case 9: return this.GetLabel9();
						case 10: return this.GetLabel10();
						case 11: return this.GetLabel11();
						case 12: return this.GetLabel12();
						case 13: return this.GetLabel13();
						case 14: return this.GetLabel14();
						case 15: return this.GetLabel15();
						case 16: return this.GetLabel16();
						case 17: return this.GetLabel17();
						case 18: return this.GetLabel18();
						case 19: return this.GetLabel19();
						case 20: return this.GetLabel20();
						case 21: return this.GetLabel21();
						case 22: return this.GetLabel22();
						case 23: return this.GetLabel23();
						case 24: return this.GetLabel24();
						case 25: return this.GetLabel25();
						case 26: return this.GetLabel26();
						case 27: return this.GetLabel27();
						case 28: return this.GetLabel28();
						case 29: return this.GetLabel29();
						case 30: return this.GetLabel30();
						case 31: return this.GetLabel31();
						case 32: return this.GetLabel32();
						case 33: return this.GetLabel33();
						case 34: return this.GetLabel34();
						case 35: return this.GetLabel35();
						case 36: return this.GetLabel36();
						case 37: return this.GetLabel37();
						case 38: return this.GetLabel38();
						case 39: return this.GetLabel39();
						case 40: return this.GetLabel40();
						case 41: return this.GetLabel41();
						case 42: return this.GetLabel42();
						case 43: return this.GetLabel43();
						case 44: return this.GetLabel44();
						case 45: return this.GetLabel45();
						case 46: return this.GetLabel46();
						case 47: return this.GetLabel47();
						case 48: return this.GetLabel48();
						case 49: return this.GetLabel49();
						case 50: return this.GetLabel50();
						case 51: return this.GetLabel51();
						case 52: return this.GetLabel52();
						case 53: return this.GetLabel53();
						case 54: return this.GetLabel54();
						case 55: return this.GetLabel55();
						case 56: return this.GetLabel56();
						case 57: return this.GetLabel57();
						case 58: return this.GetLabel58();
						case 59: return this.GetLabel59();
						case 60: return this.GetLabel60();
						case 61: return this.GetLabel61();
						case 62: return this.GetLabel62();
						case 63: return this.GetLabel63();
						case 64: return this.GetLabel64();
						case 65: return this.GetLabel65();
						case 66: return this.GetLabel66();
						case 67: return this.GetLabel67();
						case 68: return this.GetLabel68();
						case 69: return this.GetLabel69();
						case 70: return this.GetLabel70();
						case 71: return this.GetLabel71();
						case 72: return this.GetLabel72();
						case 73: return this.GetLabel73();
						case 74: return this.GetLabel74();
						case 75: return this.GetLabel75();
						case 76: return this.GetLabel76();
						case 77: return this.GetLabel77();
						case 78: return this.GetLabel78();
						case 79: return this.GetLabel79();
						case 80: return this.GetLabel80();
						case 81: return this.GetLabel81();
						case 82: return this.GetLabel82();
						case 83: return this.GetLabel83();
						case 84: return this.GetLabel84();
						case 85: return this.GetLabel85();
						case 86: return this.GetLabel86();
						case 87: return this.GetLabel87();
						case 88: return this.GetLabel88();
						case 89: return this.GetLabel89();
						case 90: return this.GetLabel90();
						case 91: return this.GetLabel91();
						case 92: return this.GetLabel92();
						case 93: return this.GetLabel93();
						case 94: return this.GetLabel94();
						case 95: return this.GetLabel95();
						case 96: return this.GetLabel96();
						case 97: return this.GetLabel97();
						case 98: return this.GetLabel98();
						case 99: return this.GetLabel99();
						case 100: return this.GetLabel100();
						case 101: return this.GetLabel101();
						case 102: return this.GetLabel102();
						case 103: return this.GetLabel103();
						case 104: return this.GetLabel104();
						case 105: return this.GetLabel105();
						case 106: return this.GetLabel106();
						case 107: return this.GetLabel107();
						case 108: return this.GetLabel108();
						case 109: return this.GetLabel109();
						case 110: return this.GetLabel110();
						case 111: return this.GetLabel111();
						case 112: return this.GetLabel112();
						case 113: return this.GetLabel113();
						case 114: return this.GetLabel114();
						case 115: return this.GetLabel115();
						case 116: return this.GetLabel116();
						case 117: return this.GetLabel117();
						case 118: return this.GetLabel118();
						case 119: return this.GetLabel119();
						case 120: return this.GetLabel120();
						case 121: return this.GetLabel121();
						case 122: return this.GetLabel122();
						case 123: return this.GetLabel123();
						case 124: return this.GetLabel124();
						case 125: return this.GetLabel125();
						case 126: return this.GetLabel126();
						case 127: return this.GetLabel127();
						case 128: return this.GetLabel128();
						case 129: return this.GetLabel129();
						case 130: return this.GetLabel130();
						case 131: return this.GetLabel131();
						case 132: return this.GetLabel132();
						case 133: return this.GetLabel133();
						case 134: return this.GetLabel134();
						case 135: return this.GetLabel135();
						case 136: return this.GetLabel136();
						case 137: return this.GetLabel137();
						case 138: return this.GetLabel138();
						// Index 139 is the last case and the largest value in the table, so every
						// key that is found lands on one of these cases.
						case 139: return this.GetLabel139();
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception raised while building or reading the table, or inside a GetLabel call,
			// goes to the caller. Only a missing key produces the empty result.
			throw ex;
		}
		// Reached when the joined key is not in the table.
		return string.Empty;
	}

	/// <summary>
	/// Resolves a shape id against the current context. An id of -1 asks the context for its own
	/// shape. Any other id is looked up with afqe in the Shapes collection of the context's page,
	/// or in that of its master when the page is null.
	/// </summary>
	public Shape GetShape(int id)
	{
		Shape result = null;
		// With no context set, every id, including -1, yields null.
		if (this.context != null)
		{
			// An id of -1 never reaches the page or master lookup, so it cannot serve as an
			// ordinary shape id there.
			if (id == -1)
			{
				result = this.context.GetShape();
			}
			else if (this.context.GetPage() != null)
			{
				// The page takes priority: when both a page and a master are present, only the
				// page's shapes are searched.
				result = this.context.GetPage().Shapes.afqe(id);
			}
			else if (this.context.GetMaster() != null)
			{
				// Reached only when GetPage returns null. If GetMaster also returns null, result
				// stays null.
				result = this.context.GetMaster().Shapes.afqe(id);
			}
		}
		return result;
	}

	/// <summary>
	/// Joins the decimal text of both numbers with no separator; for example, (4, 57) gives "457".
	/// Only LookupText calls it. HasKey and GetIndex join their strings themselves and do not go
	/// through here.
	/// </summary>
	private string BuildKey(int first, int second)
	{
		return first.ToString() + second.ToString();
	}

	/// <summary>
	/// Text for index 0. Each GetLabel method takes no input and reads no instance state; it
	/// returns one fixed StringTable entry, so calling it directly gives the same text LookupText
	/// returns for that index.
	/// </summary>
	public string GetLabel0()
	{
		return StringTable.GetString2(-231422044);
	}

	public string GetLabel1()
	{
		// Returns the same StringTable entry as GetLabel88 and GetLabel121. Different indexes, and
		// so different code pairs, can resolve to the same text.
		return StringTable.GetString2(-231422051);
	}

	public string GetLabel2()
	{
		return StringTable.GetString2(-231422351);
	}

	public string GetLabel3()
	{
		return StringTable.GetString2(-231422427);
	}

	public string GetLabel4()
	{
		return StringTable.GetString2(-231422434);
	}

	public string GetLabel5()
	{
		return StringTable.GetString2(-231422220);
	}

	public string GetLabel6()
	{
		return StringTable.GetString2(-231422276);
	}

	public string GetLabel7()
	{
		return StringTable.GetString2(-231422334);
	}

	public string GetLabel8()
	{
		return StringTable.GetString2(-231422597);
	}

	public string GetLabel9()
	{
		return StringTable.GetString2(-231422668);
	}

	public string GetLabel10()
	{
		return StringTable.GetString2(-231422495);
	}

	public string GetLabel11()
	{
		return StringTable.GetString2(-231422556);
	}

	public string GetLabel12()
	{
		return StringTable.GetString2(-231422912);
	}

	public string GetLabel13()
	{
		return StringTable.GetString2(-231422738);
	}

	public string GetLabel14()
	{
		return StringTable.GetString2(-231422760);
	}

	public string GetLabel15()
	{
		return StringTable.GetString2(-231422818);
	}

	public string GetLabel16()
	{
		// Shares its StringTable entry with GetLabel97.
		return StringTable.GetString2(-231423140);
	}

	public string GetLabel17()
	{
		return StringTable.GetString2(-231423225);
	}

	public string GetLabel18()
	{
		return StringTable.GetString2(-231423025);
	}

	public string GetLabel19()
	{
		return StringTable.GetString2(-231423073);
	}

	public string GetLabel20()
	{
		return StringTable.GetString2(-231423400);
	}

	public string GetLabel21()
	{
		// Shares its StringTable entry with GetLabel108 and GetLabel130.
		return StringTable.GetString2(-231420599);
	}

	public string GetLabel22()
	{
		return StringTable.GetString2(-231412013);
	}

	public string GetLabel23()
	{
		return StringTable.GetString2(-231412062);
	}

	public string GetLabel24()
	{
		return StringTable.GetString2(-231412048);
	}

	public string GetLabel25()
	{
		return StringTable.GetString2(-231412089);
	}

	public string GetLabel26()
	{
		return StringTable.GetString2(-231412076);
	}

	public string GetLabel27()
	{
		return StringTable.GetString2(-231412373);
	}

	public string GetLabel28()
	{
		return StringTable.GetString2(-231412359);
	}

	public string GetLabel29()
	{
		return StringTable.GetString2(-231412407);
	}

	public string GetLabel30()
	{
		return StringTable.GetString2(-231412386);
	}

	public string GetLabel31()
	{
		return StringTable.GetString2(-231412434);
	}

	public string GetLabel32()
	{
		return StringTable.GetString2(-231412417);
	}

	public string GetLabel33()
	{
		return StringTable.GetString2(-231412480);
	}

	public string GetLabel34()
	{
		return StringTable.GetString2(-231412243);
	}

	public string GetLabel35()
	{
		return StringTable.GetString2(-231412234);
	}

	public string GetLabel36()
	{
		return StringTable.GetString2(-231412278);
	}

	public string GetLabel37()
	{
		return StringTable.GetString2(-231412263);
	}

	public string GetLabel38()
	{
		return StringTable.GetString2(-231412311);
	}

	public string GetLabel39()
	{
		// Returns the same entry as GetLabel45, GetLabel61, GetLabel69, GetLabel124 and
		// GetLabel131. That makes six indexes that give identical text.
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel40()
	{
		// Returns the same entry as GetLabel46, GetLabel62, GetLabel70, GetLabel125 and
		// GetLabel132.
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel41()
	{
		// Shares its entry with GetLabel71.
		return StringTable.GetString2(-231420797);
	}

	public string GetLabel42()
	{
		return StringTable.GetString2(-231412290);
	}

	public string GetLabel43()
	{
		// Shares its entry with GetLabel73. GetLabel44 likewise shares its entry with GetLabel74.
		return StringTable.GetString2(-231422198);
	}

	public string GetLabel44()
	{
		return StringTable.GetString2(-231421462);
	}

	public string GetLabel45()
	{
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel46()
	{
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel47()
	{
		return StringTable.GetString2(-231412298);
	}

	public string GetLabel48()
	{
		return StringTable.GetString2(-231412343);
	}

	public string GetLabel49()
	{
		// Returns the same entry as GetLabel55 and GetLabel105.
		return StringTable.GetString2(-231412324);
	}

	public string GetLabel50()
	{
		return StringTable.GetString2(-231412329);
	}

	public string GetLabel51()
	{
		// Returns the same entry as GetLabel68, GetLabel99 and GetLabel101.
		return StringTable.GetString2(-231412635);
	}

	public string GetLabel52()
	{
		// Returns the same entry as GetLabel98 and GetLabel100.
		return StringTable.GetString2(-231412614);
	}

	public string GetLabel53()
	{
		return StringTable.GetString2(-231412658);
	}

	public string GetLabel54()
	{
		// Shares its entry with GetLabel103.
		return StringTable.GetString2(-231412643);
	}

	public string GetLabel55()
	{
		return StringTable.GetString2(-231412324);
	}

	public string GetLabel56()
	{
		return StringTable.GetString2(-231412654);
	}

	public string GetLabel57()
	{
		return StringTable.GetString2(-231412698);
	}

	public string GetLabel58()
	{
		return StringTable.GetString2(-231412678);
	}

	public string GetLabel59()
	{
		// Shares its entry with GetLabel109.
		return StringTable.GetString2(-231412722);
	}

	public string GetLabel60()
	{
		return StringTable.GetString2(-231412707);
	}

	public string GetLabel61()
	{
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel62()
	{
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel63()
	{
		return StringTable.GetString2(-231412498);
	}

	public string GetLabel64()
	{
		return StringTable.GetString2(-231412511);
	}

	public string GetLabel65()
	{
		return StringTable.GetString2(-231412492);
	}

	public string GetLabel66()
	{
		return StringTable.GetString2(-231412529);
	}

	public string GetLabel67()
	{
		return StringTable.GetString2(-231412542);
	}

	public string GetLabel68()
	{
		return StringTable.GetString2(-231412635);
	}

	public string GetLabel69()
	{
		// GetLabel69 through GetLabel74 return the same six entries, in the same order, as
		// GetLabel39 through GetLabel44.
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel70()
	{
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel71()
	{
		return StringTable.GetString2(-231420797);
	}

	public string GetLabel72()
	{
		return StringTable.GetString2(-231412290);
	}

	public string GetLabel73()
	{
		return StringTable.GetString2(-231422198);
	}

	public string GetLabel74()
	{
		return StringTable.GetString2(-231421462);
	}

	public string GetLabel75()
	{
		return StringTable.GetString2(-231412528);
	}

	public string GetLabel76()
	{
		return StringTable.GetString2(-231418630);
	}

	public string GetLabel77()
	{
		return StringTable.GetString2(-231418669);
	}

	public string GetLabel78()
	{
		return StringTable.GetString2(-231418750);
	}

	public string GetLabel79()
	{
		// Shares its entry with GetLabel138.
		return StringTable.GetString2(-231419060);
	}

	public string GetLabel80()
	{
		return StringTable.GetString2(-231419079);
	}

	public string GetLabel81()
	{
		// Returns the same entry as GetLabel107 and GetLabel117.
		return StringTable.GetString2(-231418906);
	}

	public string GetLabel82()
	{
		return StringTable.GetString2(-231418962);
	}

	public string GetLabel83()
	{
		return StringTable.GetString2(-231419152);
	}

	public string GetLabel84()
	{
		// Shares its entry with GetLabel133.
		return StringTable.GetString2(-231418991);
	}

	public string GetLabel85()
	{
		// Shares its entry with GetLabel137.
		return StringTable.GetString2(-231419325);
	}

	public string GetLabel86()
	{
		// Returns the same entry as GetLabel104 and GetLabel118.
		return StringTable.GetString2(-231419386);
	}

	public string GetLabel87()
	{
		// Shares its entry with GetLabel119.
		return StringTable.GetString2(-231419173);
	}

	public string GetLabel88()
	{
		return StringTable.GetString2(-231422051);
	}

	public string GetLabel89()
	{
		return StringTable.GetString2(-231412568);
	}

	public string GetLabel90()
	{
		return StringTable.GetString2(-231412547);
	}

	public string GetLabel91()
	{
		return StringTable.GetString2(-231412557);
	}

	public string GetLabel92()
	{
		return StringTable.GetString2(-231412601);
	}

	public string GetLabel93()
	{
		return StringTable.GetString2(-231412588);
	}

	public string GetLabel94()
	{
		return StringTable.GetString2(-231412881);
	}

	public string GetLabel95()
	{
		return StringTable.GetString2(-231412894);
	}

	public string GetLabel96()
	{
		return StringTable.GetString2(-231412875);
	}

	public string GetLabel97()
	{
		return StringTable.GetString2(-231423140);
	}

	public string GetLabel98()
	{
		return StringTable.GetString2(-231412614);
	}

	public string GetLabel99()
	{
		// GetLabel98 and GetLabel99 return the same pair of entries as GetLabel100 and
		// GetLabel101.
		return StringTable.GetString2(-231412635);
	}

	public string GetLabel100()
	{
		return StringTable.GetString2(-231412614);
	}

	public string GetLabel101()
	{
		return StringTable.GetString2(-231412635);
	}

	public string GetLabel102()
	{
		return StringTable.GetString2(-231412924);
	}

	public string GetLabel103()
	{
		return StringTable.GetString2(-231412643);
	}

	public string GetLabel104()
	{
		return StringTable.GetString2(-231419386);
	}

	public string GetLabel105()
	{
		return StringTable.GetString2(-231412324);
	}

	public string GetLabel106()
	{
		return StringTable.GetString2(-231412904);
	}

	public string GetLabel107()
	{
		return StringTable.GetString2(-231418906);
	}

	public string GetLabel108()
	{
		return StringTable.GetString2(-231420599);
	}

	public string GetLabel109()
	{
		return StringTable.GetString2(-231412722);
	}

	public string GetLabel110()
	{
		// Shares its entry with GetLabel139.
		return StringTable.GetString2(-231412947);
	}

	public string GetLabel111()
	{
		return StringTable.GetString2(-231417286);
	}

	public string GetLabel112()
	{
		return StringTable.GetString2(-231412929);
	}

	public string GetLabel113()
	{
		return StringTable.GetString2(-231412984);
	}

	public string GetLabel114()
	{
		return StringTable.GetString2(-231412968);
	}

	public string GetLabel115()
	{
		return StringTable.GetString2(-231412756);
	}

	public string GetLabel116()
	{
		return StringTable.GetString2(-231412740);
	}

	public string GetLabel117()
	{
		return StringTable.GetString2(-231418906);
	}

	public string GetLabel118()
	{
		return StringTable.GetString2(-231419386);
	}

	public string GetLabel119()
	{
		return StringTable.GetString2(-231419173);
	}

	public string GetLabel120()
	{
		return StringTable.GetString2(-231407676);
	}

	public string GetLabel121()
	{
		return StringTable.GetString2(-231422051);
	}

	public string GetLabel122()
	{
		// Shares its entry with GetLabel126.
		return StringTable.GetString2(-231420355);
	}

	public string GetLabel123()
	{
		return StringTable.GetString2(-231412750);
	}

	public string GetLabel124()
	{
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel125()
	{
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel126()
	{
		return StringTable.GetString2(-231420355);
	}

	public string GetLabel127()
	{
		return StringTable.GetString2(-231420192);
	}

	public string GetLabel128()
	{
		return StringTable.GetString2(-231420250);
	}

	public string GetLabel129()
	{
		return StringTable.GetString2(-231420257);
	}

	public string GetLabel130()
	{
		return StringTable.GetString2(-231420599);
	}

	public string GetLabel131()
	{
		return StringTable.GetString2(-231420291);
	}

	public string GetLabel132()
	{
		return StringTable.GetString2(-231420323);
	}

	public string GetLabel133()
	{
		return StringTable.GetString2(-231418991);
	}

	public string GetLabel134()
	{
		return StringTable.GetString2(-231412771);
	}

	public string GetLabel135()
	{
		return StringTable.GetString2(-231412820);
	}

	public string GetLabel136()
	{
		return StringTable.GetString2(-231412829);
	}

	public string GetLabel137()
	{
		return StringTable.GetString2(-231419325);
	}

	public string GetLabel138()
	{
		return StringTable.GetString2(-231419060);
	}

	public string GetLabel139()
	{
		// Last label method. Its index, 139, is the highest value in the static table.
		return StringTable.GetString2(-231412947);
	}

	/// <summary>
	/// Set only through SetDrawing and read by GetDrawing and GetShape. It starts as null, so
	/// GetShape returns null until a context is supplied.
	/// </summary>
	private ConversionContext context;

	/// <summary>
	/// Assigned once, in the constructor, and not changed afterwards.
	/// </summary>
	private int mode;

	/// <summary>
	/// Created by the field initializer, which runs before the constructor body, so the
	/// constructor's Add calls always have a table to fill. Keys are strings and values are boxed
	/// ints, which GetIndex unboxes.
	/// </summary>
	private Hashtable keyIndexes = new Hashtable();
}
