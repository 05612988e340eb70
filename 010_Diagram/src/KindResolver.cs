/*
 * Builds a fixed table that pairs string keys with ArgbColor values and resolves a string to its
 * color. The static constructor fills a flat array of 138 key/color pairs and hands it, with both
 * maps, to DictionaryUtil.AddAll, all before Resolve can run. Resolve first rewrites up to one
 * special input to another key, then looks the key up in colorsByName and falls back to
 * ArgbColor.Empty. Both maps are built once and only read afterwards in this code.
 */
using System.Collections;

/// <summary>
/// Only static members are used, so the two maps act as process-wide tables shared by every caller
/// of Resolve.
/// </summary>
internal sealed class KindResolver
{
	/// <summary>
	/// The map Resolve reads. Its keys are the strings from the even slots of the setup array, and
	/// its values are the ArgbColor at the next slot.
	/// </summary>
	private static readonly IDictionary colorsByName;

	/// <summary>
	/// The map filled in the same AddAll call, keyed by color. Because it is a Hashtable, equal
	/// colors share one key, so a color can be reached from at most one stored entry.
	/// </summary>
	private static readonly IDictionary namesByColor;

	/// <summary>
	/// The private constructor stops instances from being made, since every member is static.
	/// </summary>
	private KindResolver()
	{
	}

	/// <summary>
	/// The runtime runs this initializer once, before the first access to Resolve or the fields, so
	/// callers never see half-filled maps. If it throws, later uses of the type fail with
	/// TypeInitializationException rather than retrying.
	/// </summary>
	static KindResolver()
	{
		// The map comes from DictionaryFactory rather than a plain Hashtable, so its key
		// comparison rules are whatever that factory sets up. Lookups in Resolve depend on them.
		colorsByName = DictionaryFactory.Create();
		// A plain Hashtable uses the values' own equality and hash code, so two identical colors
		// here count as one key.
		namesByColor = new Hashtable();
		// The length is exactly twice the number of entries: 138 pairs take 276 slots. Adding a
		// color means growing the length by two and keeping the alternation of key then value. Any
		// gap would leave a null slot in the data passed to AddAll.
		object[] array = new object[276];
		// Slot 0 holds a key and slot 1 holds its color. Every even index i pairs with index i + 1
		// in the same way through to the end of the array.
		array[0] = StringTable.GetString2(-231425245);
		array[1] = ArgbColor.AliceBlue;
		array[2] = StringTable.GetString2(-231425229);
		array[3] = ArgbColor.AntiqueWhite;
		array[4] = StringTable.GetString2(-231425250);
		array[5] = ArgbColor.Aquamarine;
		array[6] = StringTable.GetString2(-231425041);
		array[7] = ArgbColor.Azure;
		array[8] = StringTable.GetString2(-231425053);
		array[9] = ArgbColor.Beige;
		array[10] = StringTable.GetString2(-231425033);
		array[11] = ArgbColor.Bisque;
		array[12] = StringTable.GetString2(-231425084);
		array[13] = ArgbColor.Black;
		array[14] = StringTable.GetString2(-231425064);
		array[15] = ArgbColor.BlanchedAlmond;
		array[16] = StringTable.GetString2(-231425115);
		array[17] = ArgbColor.Blue;
		array[18] = StringTable.GetString2(-231425096);
		array[19] = ArgbColor.BlueViolet;
		array[20] = StringTable.GetString2(-231425143);
		array[21] = ArgbColor.Brown;
		array[22] = StringTable.GetString2(-231425123);
		array[23] = ArgbColor.BurlyWood;
		array[24] = StringTable.GetString2(-231425427);
		array[25] = ArgbColor.CadetBlue;
		array[26] = StringTable.GetString2(-231425411);
		array[27] = ArgbColor.Chartreuse;
		array[28] = StringTable.GetString2(-231425458);
		array[29] = ArgbColor.Chocolate;
		array[30] = StringTable.GetString2(-231425442);
		array[31] = ArgbColor.Coral;
		array[32] = StringTable.GetString2(-231425454);
		array[33] = ArgbColor.CornflowerBlue;
		array[34] = StringTable.GetString2(-231425473);
		array[35] = ArgbColor.Cornsilk;
		array[36] = StringTable.GetString2(-231425522);
		array[37] = ArgbColor.Crimson;
		array[38] = StringTable.GetString2(-231425508);
		array[39] = ArgbColor.Cyan;
		array[40] = StringTable.GetString2(-231425513);
		array[41] = ArgbColor.DeepPink;
		array[42] = StringTable.GetString2(-231425306);
		array[43] = ArgbColor.DeepSkyBlue;
		array[44] = StringTable.GetString2(-231425296);
		array[45] = ArgbColor.DimGray;
		array[46] = StringTable.GetString2(-231425338);
		array[47] = ArgbColor.DarkBlue;
		array[48] = StringTable.GetString2(-231425323);
		array[49] = ArgbColor.DarkCyan;
		array[50] = StringTable.GetString2(-231425372);
		array[51] = ArgbColor.DarkGoldenrod;
		array[52] = StringTable.GetString2(-231425360);
		array[53] = ArgbColor.DarkGray;
		array[54] = StringTable.GetString2(-231425401);
		array[55] = ArgbColor.DarkGreen;
		array[56] = StringTable.GetString2(-231425385);
		array[57] = ArgbColor.DarkKhaki;
		array[58] = StringTable.GetString2(-231425689);
		array[59] = ArgbColor.DarkMagenta;
		array[60] = StringTable.GetString2(-231425679);
		array[61] = ArgbColor.DarkOliveGreen;
		array[62] = StringTable.GetString2(-231425698);
		array[63] = ArgbColor.DarkOrange;
		array[64] = StringTable.GetString2(-231425745);
		array[65] = ArgbColor.DarkOrchid;
		array[66] = StringTable.GetString2(-231425736);
		array[67] = ArgbColor.DarkRed;
		array[68] = StringTable.GetString2(-231425778);
		array[69] = ArgbColor.DarkSalmon;
		array[70] = StringTable.GetString2(-231425761);
		array[71] = ArgbColor.DarkSeaGreen;
		array[72] = StringTable.GetString2(-231425558);
		array[73] = ArgbColor.DarkSlateBlue;
		array[74] = StringTable.GetString2(-231425546);
		array[75] = ArgbColor.DarkSlateGray;
		array[76] = StringTable.GetString2(-231425598);
		array[77] = ArgbColor.DarkTurquoise;
		array[78] = StringTable.GetString2(-231425618);
		array[79] = ArgbColor.DarkViolet;
		array[80] = StringTable.GetString2(-231425601);
		array[81] = ArgbColor.DodgerBlue;
		array[82] = StringTable.GetString2(-231425656);
		array[83] = ArgbColor.Firebrick;
		array[84] = StringTable.GetString2(-231425640);
		array[85] = ArgbColor.FloralWhite;
		array[86] = StringTable.GetString2(-231425942);
		array[87] = ArgbColor.ForestGreen;
		array[88] = StringTable.GetString2(-231425932);
		array[89] = ArgbColor.Gainsboro;
		array[90] = StringTable.GetString2(-231425980);
		array[91] = ArgbColor.GhostWhite;
		array[92] = StringTable.GetString2(-231425963);
		array[93] = ArgbColor.Gold;
		array[94] = StringTable.GetString2(-231426008);
		array[95] = ArgbColor.GreenYellow;
		array[96] = StringTable.GetString2(-231425992);
		array[97] = ArgbColor.Goldenrod;
		array[98] = StringTable.GetString2(-231425997);
		array[99] = ArgbColor.Gray;
		array[100] = StringTable.GetString2(-231426041);
		array[101] = ArgbColor.Green;
		array[102] = StringTable.GetString2(-231426031);
		array[103] = ArgbColor.Honeydew;
		array[104] = StringTable.GetString2(-231425824);
		array[105] = ArgbColor.HotPink;
		array[106] = StringTable.GetString2(-231425802);
		array[107] = ArgbColor.IndianRed;
		array[108] = StringTable.GetString2(-231425850);
		array[109] = ArgbColor.Indigo;
		array[110] = StringTable.GetString2(-231425829);
		array[111] = ArgbColor.Ivory;
		array[112] = StringTable.GetString2(-231425873);
		array[113] = ArgbColor.Khaki;
		array[114] = StringTable.GetString2(-231425885);
		array[115] = ArgbColor.Lavender;
		// Entries do not follow strict name order (DeepPink comes before DarkBlue, and GreenYellow
		// before Goldenrod). Only the key-then-value pairing within each two slots is kept.
		array[116] = StringTable.GetString2(-231425870);
		array[117] = ArgbColor.LavenderBlush;
		array[118] = StringTable.GetString2(-231425890);
		array[119] = ArgbColor.LawnGreen;
		array[120] = StringTable.GetString2(-231426194);
		array[121] = ArgbColor.LemonChiffon;
		array[122] = StringTable.GetString2(-231426183);
		array[123] = ArgbColor.Lime;
		array[124] = StringTable.GetString2(-231426228);
		array[125] = ArgbColor.LimeGreen;
		array[126] = StringTable.GetString2(-231426212);
		array[127] = ArgbColor.Linen;
		array[128] = StringTable.GetString2(-231426224);
		array[129] = ArgbColor.LightBlue;
		array[130] = StringTable.GetString2(-231426272);
		array[131] = ArgbColor.LightCoral;
		array[132] = StringTable.GetString2(-231426255);
		array[133] = ArgbColor.LightCyan;
		array[134] = StringTable.GetString2(-231426303);
		array[135] = ArgbColor.LightGoldenrodYellow;
		array[136] = StringTable.GetString2(-231426076);
		array[137] = ArgbColor.LightGreen;
		array[138] = StringTable.GetString2(-231426060);
		array[139] = ArgbColor.LightGray;
		array[140] = StringTable.GetString2(-231426107);
		array[141] = ArgbColor.LightPink;
		array[142] = StringTable.GetString2(-231426091);
		array[143] = ArgbColor.LightSalmon;
		array[144] = StringTable.GetString2(-231426137);
		array[145] = ArgbColor.LightSeaGreen;
		array[146] = StringTable.GetString2(-231426125);
		array[147] = ArgbColor.LightSkyBlue;
		array[148] = StringTable.GetString2(-231426146);
		array[149] = ArgbColor.LightSlateGray;
		array[150] = StringTable.GetString2(-231426453);
		array[151] = ArgbColor.LightSteelBlue;
		array[152] = StringTable.GetString2(-231426448);
		array[153] = ArgbColor.LightYellow;
		array[154] = StringTable.GetString2(-231426494);
		array[155] = ArgbColor.Magenta;
		array[156] = StringTable.GetString2(-231426480);
		array[157] = ArgbColor.Maroon;
		array[158] = StringTable.GetString2(-231426523);
		array[159] = ArgbColor.MediumAquamarine;
		array[160] = StringTable.GetString2(-231426511);
		array[161] = ArgbColor.MediumBlue;
		array[162] = StringTable.GetString2(-231426553);
		array[163] = ArgbColor.MediumOrchid;
		array[164] = StringTable.GetString2(-231426537);
		array[165] = ArgbColor.MediumPurple;
		array[166] = StringTable.GetString2(-231426329);
		array[167] = ArgbColor.MediumSeaGreen;
		array[168] = StringTable.GetString2(-231426319);
		array[169] = ArgbColor.MediumSlateBlue;
		array[170] = StringTable.GetString2(-231426340);
		array[171] = ArgbColor.MediumSpringGreen;
		array[172] = StringTable.GetString2(-231426391);
		array[173] = ArgbColor.MediumTurquoise;
		array[174] = StringTable.GetString2(-231426380);
		array[175] = ArgbColor.MediumVioletRed;
		array[176] = StringTable.GetString2(-231426425);
		array[177] = ArgbColor.MidnightBlue;
		array[178] = StringTable.GetString2(-231426414);
		array[179] = ArgbColor.MintCream;
		array[180] = StringTable.GetString2(-231426718);
		array[181] = ArgbColor.MistyRose;
		array[182] = StringTable.GetString2(-231426702);
		array[183] = ArgbColor.Moccasin;
		array[184] = StringTable.GetString2(-231426751);
		array[185] = ArgbColor.NavajoWhite;
		array[186] = StringTable.GetString2(-231426733);
		array[187] = ArgbColor.Navy;
		array[188] = StringTable.GetString2(-231426778);
		array[189] = ArgbColor.OldLace;
		array[190] = StringTable.GetString2(-231426764);
		array[191] = ArgbColor.Olive;
		array[192] = StringTable.GetString2(-231426808);
		array[193] = ArgbColor.OliveDrab;
		array[194] = StringTable.GetString2(-231426792);
		array[195] = ArgbColor.Orange;
		array[196] = StringTable.GetString2(-231426579);
		array[197] = ArgbColor.OrangeRed;
		array[198] = StringTable.GetString2(-231426563);
		array[199] = ArgbColor.Orchid;
		array[200] = StringTable.GetString2(-231426574);
		array[201] = ArgbColor.PaleGoldenrod;
		array[202] = StringTable.GetString2(-231426594);
		array[203] = ArgbColor.PaleGreen;
		array[204] = StringTable.GetString2(-231426642);
		array[205] = ArgbColor.PaleTurquoise;
		array[206] = StringTable.GetString2(-231426630);
		array[207] = ArgbColor.PaleVioletRed;
		array[208] = StringTable.GetString2(-231426682);
		array[209] = ArgbColor.PapayaWhip;
		array[210] = StringTable.GetString2(-231426665);
		array[211] = ArgbColor.PeachPuff;
		array[212] = StringTable.GetString2(-231426969);
		array[213] = ArgbColor.Peru;
		array[214] = StringTable.GetString2(-231426950);
		array[215] = ArgbColor.Pink;
		array[216] = StringTable.GetString2(-231426995);
		array[217] = ArgbColor.Plum;
		array[218] = StringTable.GetString2(-231427008);
		array[219] = ArgbColor.PowderBlue;
		array[220] = StringTable.GetString2(-231426991);
		array[221] = ArgbColor.Purple;
		array[222] = StringTable.GetString2(-231427034);
		array[223] = ArgbColor.Red;
		array[224] = StringTable.GetString2(-231427016);
		array[225] = ArgbColor.RosyBrown;
		array[226] = StringTable.GetString2(-231427064);
		array[227] = ArgbColor.RoyalBlue;
		array[228] = StringTable.GetString2(-231427048);
		array[229] = ArgbColor.SaddleBrown;
		array[230] = StringTable.GetString2(-231426838);
		array[231] = ArgbColor.Salmon;
		array[232] = StringTable.GetString2(-231426817);
		array[233] = ArgbColor.SandyBrown;
		array[234] = StringTable.GetString2(-231426872);
		array[235] = ArgbColor.SeaGreen;
		array[236] = StringTable.GetString2(-231426849);
		array[237] = ArgbColor.SeaShell;
		array[238] = StringTable.GetString2(-231426898);
		array[239] = ArgbColor.Sienna;
		array[240] = StringTable.GetString2(-231426909);
		array[241] = ArgbColor.Silver;
		array[242] = StringTable.GetString2(-231426896);
		array[243] = ArgbColor.SkyBlue;
		array[244] = StringTable.GetString2(-231426938);
		array[245] = ArgbColor.SlateBlue;
		array[246] = StringTable.GetString2(-231426922);
		array[247] = ArgbColor.SlateGray;
		array[248] = StringTable.GetString2(-231427226);
		array[249] = ArgbColor.Snow;
		array[250] = StringTable.GetString2(-231427207);
		array[251] = ArgbColor.SpringGreen;
		array[252] = StringTable.GetString2(-231427253);
		array[253] = ArgbColor.SteelBlue;
		array[254] = StringTable.GetString2(-231427237);
		array[255] = ArgbColor.Tan;
		array[256] = StringTable.GetString2(-231427283);
		array[257] = ArgbColor.Teal;
		array[258] = StringTable.GetString2(-231427296);
		array[259] = ArgbColor.Thistle;
		array[260] = StringTable.GetString2(-231427274);
		array[261] = ArgbColor.Tomato;
		array[262] = StringTable.GetString2(-231427317);
		array[263] = ArgbColor.Turquoise;
		array[264] = StringTable.GetString2(-231427301);
		array[265] = ArgbColor.Violet;
		array[266] = StringTable.GetString2(-231427096);
		array[267] = ArgbColor.Wheat;
		array[268] = StringTable.GetString2(-231427076);
		array[269] = ArgbColor.White;
		array[270] = StringTable.GetString2(-231427088);
		array[271] = ArgbColor.WhiteSmoke;
		array[272] = StringTable.GetString2(-231427135);
		array[273] = ArgbColor.Yellow;
		// The last pair takes slots 274 and 275, the final valid indices of the 276-slot array.
		// One more pair without resizing would throw IndexOutOfRangeException here.
		array[274] = StringTable.GetString2(-231427114);
		array[275] = ArgbColor.YellowGreen;
		// This single call fills both maps from the same array, so they are built from identical
		// pairs. It comes last, after every slot is assigned.
		DictionaryUtil.AddAll(array, colorsByName, namesByColor);
	}

	/// <summary>
	/// Maps a string to its color. It checks two inputs that are redirected to other keys, then
	/// does one lookup. Only colorsByName is used, and unknown keys produce ArgbColor.Empty instead
	/// of an exception.
	/// </summary>
	public static ArgbColor Resolve(string name)
	{
		// The comparison goes through DataConversionHelper.EqualsByTextRule instead of ==, so what
		// counts as a match is that helper's rule, not plain ordinal equality.
		if (DataConversionHelper.EqualsByTextRule(name, StringTable.GetString2(-231427168)))
		{
			// The parameter itself is overwritten so that the single lookup at the end uses the
			// replacement key. For example, an input matching the first comparison string is
			// looked up as the string assigned here.
			name = StringTable.GetString2(-231427141);
		}
		else if (DataConversionHelper.EqualsByTextRule(name, StringTable.GetString2(-231427186)))
		{
			// Because this is an else-if, at most one rewrite happens per call. A value produced
			// by the first rewrite is never compared again here.
			name = StringTable.GetString2(-231427172);
		}
		// GetValueOr is given ArgbColor.Empty as the fallback, so a key missing from the table
		// yields Empty. The cast assumes every stored value is an ArgbColor, which holds for the
		// odd slots filled above.
		return (ArgbColor)DictionaryUtil.GetValueOr(colorsByName, name, ArgbColor.Empty);
	}
}
