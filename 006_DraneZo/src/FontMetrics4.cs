/*
 * Supplies fixed metrics for one font. The static constructor fills the tables once: names,
 * vertical measures, advance widths per character code and kerning adjustments. Every instance
 * shares these tables, and each instance holds only its own encoding object and symbolic flag. The
 * Scale methods and GetCharWidth multiply a caller's value by a stored metric. GetWidths copies
 * the first-to-last code range, and GetKerningPairs returns the nested map from first code to
 * second code to adjustment. Characters are mapped through the instance's encoding; unmapped ones
 * go to AddGuess and come back as GuessGame.Separator.
 */
using System;
using System.Collections.Generic;

internal sealed class FontMetrics4 : FontMetricsBase
{
  private static string fontName;
  private static string encodingName;
  private static List<string> aliases;
  private static string resourceName;
  /// <summary>
  /// These vertical metrics, and stem and slope below, are plain integers that the matching Scale
  /// methods multiply by their argument.
  /// </summary>
  private static int capHeight;
  private static int xHeight;
  private static int ascent;
  private static int descent;
  private static int firstChar;
  private static int lastChar;
  private static int stem;
  private static int slope;
  /// <summary>
  /// Indexed directly by character code, 0 to 255; any code the static constructor never assigns,
  /// such as 0 to 31, keeps the default width 0.
  /// </summary>
  private static int[] widths;
  /// <summary>
  /// The outer key is the first character code, the inner key is the following code, and the value
  /// is the adjustment; for example kerningPairs[80][46] is -135.
  /// </summary>
  private static Dictionary<int, Dictionary<int, int>> kerningPairs;

  /// <summary>
  /// Each instance builds its own encoding object from the same decoded string the static
  /// constructor stores in resourceName, and both MapCharacter and HasGlyph depend on it.
  /// </summary>
  private EncodingEntry encoding = EncodingEntry.FromName(StringDecoder2.GetString(1580230329));
  private bool symbolic;

  /// <summary>
  /// Runs once, before the type is first used, so every value set here is shared by all instances.
  /// </summary>
  static FontMetrics4 ( )
  {
    encodingName = StringDecoder2.GetString(1579547983);
    fontName = StringDecoder2.GetString(1580666615);
    resourceName = StringDecoder2.GetString(1580230329);
    aliases = new List<string> ();
    aliases.Add(StringDecoder2.GetString(1580224417));
    capHeight = 653;
    xHeight = 441;
    ascent = 683;
    descent = (-205);
    // firstChar and lastChar bound the slice that GetWidths returns: 32 through 255 gives 224
    // entries.
    firstChar = 32;
    lastChar = 255;
    stem = 928;
    slope = 293;
    // Sized 256 so that every byte code is a valid index.
    widths = new int[256];
    widths[65] = (611);
    widths[198] = (889);
    widths[193] = (611);
    widths[194] = (611);
    widths[196] = (611);
    widths[192] = (611);
    widths[197] = (611);
    widths[195] = (611);
    widths[66] = (611);
    widths[67] = (667);
    widths[199] = (667);
    widths[68] = (722);
    widths[69] = (611);
    widths[201] = (611);
    widths[202] = (611);
    widths[203] = (611);
    widths[200] = (611);
    widths[208] = (722);
    widths[128] = (500);
    widths[70] = (611);
    widths[71] = (722);
    widths[72] = (722);
    widths[73] = (333);
    widths[205] = (333);
    widths[206] = (333);
    widths[207] = (333);
    widths[204] = (333);
    widths[74] = (444);
    widths[75] = (667);
    widths[76] = (556);
    widths[77] = (833);
    widths[78] = (667);
    widths[209] = (667);
    widths[79] = (722);
    widths[140] = (944);
    widths[211] = (722);
    widths[212] = (722);
    widths[214] = (722);
    widths[210] = (722);
    widths[216] = (722);
    widths[213] = (722);
    widths[80] = (611);
    widths[81] = (722);
    widths[82] = (611);
    widths[83] = (500);
    widths[138] = (500);
    widths[84] = (556);
    widths[222] = (611);
    widths[85] = (722);
    widths[218] = (722);
    widths[219] = (722);
    widths[220] = (722);
    widths[217] = (722);
    widths[86] = (611);
    widths[87] = (833);
    widths[88] = (611);
    widths[89] = (556);
    widths[221] = (556);
    widths[159] = (556);
    widths[90] = (556);
    widths[142] = (556);
    widths[97] = (500);
    widths[225] = (500);
    widths[226] = (500);
    widths[180] = (333);
    widths[228] = (500);
    widths[230] = (667);
    widths[224] = (500);
    widths[38] = (778);
    widths[229] = (500);
    widths[94] = (422);
    widths[126] = (541);
    widths[42] = (500);
    widths[64] = (920);
    widths[227] = (500);
    widths[98] = (500);
    widths[92] = (278);
    widths[124] = (275);
    widths[123] = (400);
    widths[125] = (400);
    widths[91] = (389);
    widths[93] = (389);
    widths[166] = (275);
    widths[149] = (350);
    widths[99] = (444);
    widths[231] = (444);
    widths[184] = (333);
    widths[162] = (500);
    widths[136] = (333);
    widths[58] = (333);
    widths[44] = (250);
    widths[169] = (760);
    widths[164] = (500);
    widths[100] = (500);
    widths[134] = (500);
    widths[135] = (500);
    widths[176] = (400);
    widths[168] = (333);
    widths[247] = (675);
    widths[36] = (500);
    widths[101] = (444);
    widths[233] = (444);
    widths[234] = (444);
    widths[235] = (444);
    widths[232] = (444);
    widths[56] = (500);
    widths[133] = (889);
    widths[151] = (889);
    widths[150] = (500);
    widths[61] = (675);
    widths[240] = (500);
    widths[33] = (333);
    widths[161] = (389);
    widths[102] = (278);
    widths[53] = (500);
    widths[131] = (500);
    widths[52] = (500);
    widths[103] = (500);
    widths[223] = (500);
    widths[96] = (333);
    widths[62] = (675);
    widths[171] = (500);
    widths[187] = (500);
    widths[139] = (333);
    widths[155] = (333);
    widths[104] = (500);
    widths[45] = (333);
    widths[105] = (278);
    widths[237] = (278);
    widths[238] = (278);
    widths[239] = (278);
    widths[236] = (278);
    widths[106] = (278);
    widths[107] = (444);
    widths[108] = (278);
    widths[60] = (675);
    widths[172] = (675);
    widths[109] = (722);
    widths[175] = (333);
    widths[181] = (500);
    widths[215] = (675);
    widths[110] = (500);
    widths[57] = (500);
    widths[241] = (500);
    widths[35] = (500);
    widths[111] = (500);
    widths[243] = (500);
    widths[244] = (500);
    widths[246] = (500);
    widths[156] = (667);
    widths[242] = (500);
    widths[49] = (500);
    widths[189] = (750);
    widths[188] = (750);
    widths[185] = (300);
    widths[170] = (276);
    widths[186] = (310);
    widths[248] = (500);
    widths[245] = (500);
    widths[112] = (500);
    widths[182] = (523);
    widths[40] = (333);
    widths[41] = (333);
    widths[37] = (833);
    widths[46] = (250);
    widths[183] = (250);
    widths[137] = (1000);
    widths[43] = (675);
    widths[177] = (675);
    widths[113] = (500);
    widths[63] = (500);
    widths[191] = (500);
    widths[34] = (420);
    widths[132] = (556);
    widths[147] = (556);
    widths[148] = (556);
    widths[145] = (333);
    widths[146] = (333);
    widths[130] = (333);
    widths[39] = (214);
    widths[114] = (389);
    widths[174] = (760);
    widths[115] = (389);
    widths[154] = (389);
    widths[167] = (500);
    widths[59] = (333);
    widths[55] = (500);
    widths[54] = (500);
    widths[47] = (278);
    widths[32] = (250);
    widths[163] = (500);
    widths[116] = (278);
    widths[254] = (500);
    widths[51] = (500);
    widths[190] = (750);
    widths[179] = (300);
    widths[152] = (333);
    widths[153] = (980);
    widths[50] = (500);
    widths[178] = (300);
    widths[117] = (500);
    widths[250] = (500);
    widths[251] = (500);
    widths[252] = (500);
    widths[249] = (500);
    widths[95] = (500);
    widths[118] = (444);
    widths[119] = (667);
    widths[120] = (444);
    widths[121] = (444);
    widths[253] = (444);
    widths[255] = (444);
    widths[165] = (500);
    widths[122] = (389);
    widths[158] = (389);
    widths[48] = (500);
    // This must be created before the first AddKerning call, because AddKerning looks up the first
    // code in this dictionary.
    kerningPairs = new Dictionary<int, Dictionary<int, int>> ();
    // Each call passes a first code followed by alternating second-code and adjustment values;
    // zero adjustments are stored as entries too.
    AddKerning(79, 65, -55, 87, -50, 89, -50, 84, -40, 46, 0, 86, -50, 88, -40, 44, 0);
    AddKerning(107, 111, -10, 121, -10, 101, -10);
    AddKerning(112, 121, 0);
    AddKerning(80, 111, -80, 97, -80, 65, -90, 46, -135, 101, -80, 44, -135);
    AddKerning(86, 111, -111, 79, -30, 58, -65, 71, 0, 44, -129, 59, -74, 45, -55, 105, -74, 65, -60, 97, -111, 117, -74, 46, -129, 101, -111);
    AddKerning(118, 111, 0, 97, 0, 46, -74, 101, 0, 44, -74);
    AddKerning(32, 65, -18, 87, -40, 147, 0, 89, -75, 84, -18, 145, 0, 86, -35);
    AddKerning(97, 119, 0, 116, 0, 121, 0, 112, 0, 103, -10, 98, 0, 118, 0);
    AddKerning(70, 111, -105, 105, -45, 114, -55, 97, -75, 65, -115, 46, -135, 101, -75, 44, -135);
    AddKerning(85, 65, -40, 46, -25, 44, -25);
    AddKerning(100, 100, 0, 119, 0, 121, 0, 46, 0, 118, 0, 44, 0);
    AddKerning(83, 46, 0, 44, 0);
    AddKerning(122, 111, 0, 101, 0);
    AddKerning(68, 65, -35, 87, -40, 89, -40, 46, 0, 86, -40, 44, 0);
    AddKerning(146, 148, 0, 100, -25, 32, -111, 146, -111, 114, -25, 116, -30, 108, 0, 115, -40, 118, -10);
    AddKerning(58, 32, 0);
    AddKerning(119, 111, 0, 97, 0, 104, 0, 46, -74, 101, 0, 44, -74);
    AddKerning(75, 111, -40, 79, -50, 117, -40, 121, -40, 101, -35);
    AddKerning(82, 79, -40, 87, -18, 85, -40, 89, -18, 84, 0, 86, -18);
    AddKerning(145, 65, 0, 145, -111);
    AddKerning(103, 111, 0, 105, 0, 114, 0, 97, 0, 121, 0, 46, -15, 103, -10, 101, -10, 44, -10);
    AddKerning(66, 65, -25, 85, -10, 46, 0, 44, 0);
    AddKerning(98, 117, -20, 121, 0, 46, -40, 108, 0, 98, 0, 118, 0, 44, 0);
    AddKerning(81, 85, -10, 46, 0, 44, 0);
    AddKerning(44, 148, -140, 32, 0, 146, -140);
    AddKerning(102, 148, 0, 111, 0, 105, -20, 146, 92, 97, 0, 102, -18, 46, -15, 108, 0, 101, 0, 44, -10);
    AddKerning(84, 111, -92, 79, -18, 119, -74, 58, -55, 114, -55, 104, 0, 44, -74, 59, -65, 45, -74, 105, -55, 65, -50, 97, -92, 117, -55, 121, -74, 46, -74, 101, -92);
    AddKerning(121, 111, 0, 97, 0, 46, -55, 101, 0, 44, -55);
    AddKerning(120, 101, 0);
    AddKerning(101, 119, -15, 121, -30, 112, 0, 46, -15, 103, -40, 98, 0, 120, -20, 118, -15, 44, -10);
    AddKerning(99, 107, -20, 104, -15, 121, 0, 46, 0, 108, 0, 44, 0);
    AddKerning(87, 111, -92, 79, -25, 58, -65, 104, 0, 44, -92, 59, -65, 45, -37, 105, -55, 65, -60, 97, -92, 117, -55, 121, -70, 46, -92, 101, -92);
    AddKerning(104, 121, 0);
    AddKerning(71, 46, 0, 44, 0);
    AddKerning(105, 118, 0);
    AddKerning(65, 79, -40, 146, -37, 119, -55, 87, -95, 67, -30, 112, 0, 81, -40, 71, -35, 86, -105, 118, -55, 148, 0, 85, -50, 117, -20, 89, -55, 121, -55, 84, -37);
    AddKerning(147, 65, 0, 145, 0);
    AddKerning(78, 65, -27, 46, 0, 44, 0);
    AddKerning(115, 119, 0);
    AddKerning(111, 119, 0, 121, 0, 103, -10, 120, 0, 118, -10);
    AddKerning(114, 111, -45, 100, -37, 107, 0, 114, 0, 99, -37, 112, 0, 103, -37, 108, 0, 113, -37, 118, 0, 44, -111, 45, -20, 105, 0, 109, 0, 97, -15, 117, 0, 116, 0, 121, 0, 46, -111, 110, 0, 115, -10, 101, -37);
    AddKerning(108, 119, 0, 121, 0);
    AddKerning(76, 148, 0, 146, -37, 87, -55, 89, -20, 121, -30, 84, -20, 86, -55);
    AddKerning(148, 32, 0);
    AddKerning(109, 117, 0, 121, 0);
    AddKerning(89, 111, -92, 45, -74, 105, -74, 79, -15, 58, -65, 97, -92, 65, -50, 117, -92, 46, -92, 101, -92, 59, -65, 44, -92);
    AddKerning(74, 111, -25, 97, -35, 65, -40, 117, -35, 46, -25, 101, -25, 44, -25);
    AddKerning(46, 148, -140, 146, -140);
    AddKerning(110, 117, 0, 121, 0, 118, -40);
  }

  /// <summary>
  /// Reuses the inner map when the first code already has one, so several calls for the same first
  /// code merge into one map. Pairs are read two at a time, and the i + 1 &lt; pairs.Length test
  /// skips an odd trailing value. Dictionary.Add throws ArgumentException if a second code repeats
  /// under the same first code. Example: AddKerning(85, 65, -40, 46, -25, 44, -25) leaves
  /// kerningPairs[85] holding 65→-40, 46→-25 and 44→-25.
  /// </summary>
  private static void AddKerning ( int first , params int[] pairs )
  {
    Dictionary<int, int> innerMap = null;
    if(!kerningPairs.TryGetValue(first, out innerMap)) {
        innerMap = new Dictionary<int, int>();
        kerningPairs.Add(first, innerMap);
    }

    for (int i = 0; i + 1 < pairs.Length; i += 2) {
        innerMap.Add(pairs[i], pairs[i + 1]);
    }
  }
  
  /// <summary>
  /// Only the symbolic flag varies per instance; the encoding field initialiser has already run
  /// before this body.
  /// </summary>
  public FontMetrics4 ( bool symbolic ) 
  {
		this.symbolic = symbolic;
  }
  
    public override String GetResourceName() {
        return resourceName;
    }
    
    public override String GetFontName() {
        return fontName;
    }
    
    /// <summary>
    /// The display name is the same value that GetFontName returns.
    /// </summary>
    public override String GetDisplayName() {
		return GetFontName();
    }
    
    public override String GetEncodingName() {
        return encodingName;
    }
    
    /// <summary>
    /// Returns the shared static list itself, so any change a caller makes is seen by every
    /// instance.
    /// </summary>
    public override List<String> GetAliases() {
        return aliases;
    }
    
    public override TypeKind GetFontKind() {
        return TypeKind.Horizontal;
    }
    
    /// <summary>
    /// Multiplies the caller's value by the stored ascent; for example, 12 gives 12 * 683 = 8196.
    /// </summary>
    public override int ScaleAscent ( int output )
    {
		return output * ascent;
    }
    
    public override int ScaleCapHeight ( int output ) 
    {
		return output * capHeight;
    }
    /// <summary>
    /// descent is negative, so a positive input gives a negative result: 10 gives 10 * -205 =
    /// -2050.
    /// </summary>
    public override int ScaleDescent ( int output ) 
    {
		return output * descent;
    }
    
    public override int ScaleXHeight ( int output )
    {
		return output * xHeight;
    }
    
	/// <summary>
	/// This is not one of the base overrides; GetWidths uses it with LastCharCode to size and place
	/// its copy.
	/// </summary>
	public int FirstCharCode ( ) {
		return firstChar;
	}
	
	public int LastCharCode ( ) {
		return lastChar;
	}

  /// <summary>
  /// Reads the width table directly, so codePoint must lie in 0 to 255 or indexing throws
  /// IndexOutOfRangeException, and unassigned codes give 0. Example: code 65 at size 12 gives 611 *
  /// 12 = 7332.
  /// </summary>
  public override int GetCharWidth ( int codePoint , int fontSize )
  {
	int[] result = widths;
	int num1 = result[codePoint];
	int num2 = fontSize * num1;
	return num2;
  }
  
	/// <summary>
	/// Returns a new array on each call, holding widths[32] through widths[255]. temp[0] is
	/// therefore the width of code 32 (250), and callers cannot alter the shared table through the
	/// result.
	/// </summary>
	public override int[] GetWidths ( ) {
		int[] temp = new int[LastCharCode () - FirstCharCode () + 1];
		Array.Copy(widths, FirstCharCode (), temp, 0, LastCharCode () - FirstCharCode () + 1);
		return temp;
	}
	
    public override bool IsSymbolic ( ) {
		return this.symbolic;
    }
    
  /// <summary>
  /// Returns the shared nested dictionary itself, not a copy, so changes made by a caller affect
  /// every instance.
  /// </summary>
  public override Dictionary<int, Dictionary<int, int>> GetKerningPairs() => kerningPairs;
  
    /// <summary>
    /// Uses the same multiply pattern as the Scale methods above: 2 gives 2 * 293 = 586.
    /// </summary>
    public override int ScaleSlope(int code) {
		return code * slope;
    }
    
    /// <summary>
    /// 2 gives 2 * 928 = 1856.
    /// </summary>
    public override int ScaleStem(int code) {
		return code * stem;
    }
    
    /// <summary>
    /// Increment is called on every lookup, whether or not the character maps. A '\0' result from
    /// the encoding marks an unmapped character, which is handed to AddGuess while the caller
    /// receives GuessGame.Separator instead.
    /// </summary>
    public override char MapCharacter(char c) {
    Increment();
		char result = encoding.MapCharacter(c);
		if (result != '\0') {
			return result;
		}
    
		AddGuess(c);
    
		return GuessGame.Separator;
	}
	
    public override bool HasGlyph ( char code ) 
    {
		// Does the same encoding lookup as MapCharacter but without the Increment or AddGuess
		// calls; because char is unsigned, > '\0' is the same test as != '\0'.
		return encoding.MapCharacter ( code ) > '\0';
	}

}
