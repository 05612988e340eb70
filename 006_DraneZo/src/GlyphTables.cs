/*
 * Holds thirty-five static lookup tables that map strings to integers and are shared by the whole
 * process. Each field starts null and stays null until some code assigns a dictionary to it.
 */
using System.Collections.Generic;

/// <summary>
/// Has no instance state; every map is reached through the type, and a lookup on a map that was
/// never assigned throws NullReferenceException.
/// </summary>
internal sealed class GlyphTables {
	/// <summary>
	/// Keys compare with case-sensitive ordinal string equality unless the assigned dictionary was
	/// built with another comparer. Dictionary is not synchronized, so filling a map while other
	/// threads read it needs outside locking.
	/// </summary>
	internal static Dictionary<string, int> GlyphMap01;
	internal static Dictionary<string, int> GlyphMap02;
	internal static Dictionary<string, int> GlyphMap03;
	internal static Dictionary<string, int> GlyphMap04;
	internal static Dictionary<string, int> GlyphMap05;
	internal static Dictionary<string, int> GlyphMap06;
	internal static Dictionary<string, int> GlyphMap07;
	internal static Dictionary<string, int> GlyphMap08;
	internal static Dictionary<string, int> GlyphMap09;
	internal static Dictionary<string, int> GlyphMap10;
	internal static Dictionary<string, int> GlyphMap11;
	internal static Dictionary<string, int> GlyphMap12;
	internal static Dictionary<string, int> GlyphMap13;
	internal static Dictionary<string, int> GlyphMap14;
	internal static Dictionary<string, int> GlyphMap15;
	internal static Dictionary<string, int> GlyphMap16;
	internal static Dictionary<string, int> GlyphMap17;
	internal static Dictionary<string, int> GlyphMap18;
	internal static Dictionary<string, int> GlyphMap19;
	internal static Dictionary<string, int> GlyphMap20;
	internal static Dictionary<string, int> GlyphMap21;
	internal static Dictionary<string, int> GlyphMap22;
	internal static Dictionary<string, int> GlyphMap23;
	internal static Dictionary<string, int> GlyphMap24;
	internal static Dictionary<string, int> GlyphMap25;
	internal static Dictionary<string, int> GlyphMap26;
	internal static Dictionary<string, int> GlyphMap27;
	internal static Dictionary<string, int> GlyphMap28;
	internal static Dictionary<string, int> GlyphMap29;
	internal static Dictionary<string, int> GlyphMap30;
	internal static Dictionary<string, int> GlyphMap31;
	internal static Dictionary<string, int> GlyphMap32;
	internal static Dictionary<string, int> GlyphMap33;
	internal static Dictionary<string, int> GlyphMap34;
	internal static Dictionary<string, int> GlyphMap35;
}
