/// <summary>
/// Holds a process-wide catalog of prebuilt CSS values: lengths from CssLength3.Create, colors
/// parsed by ColorParser.Parse, colors built from three fixed channel bytes by
/// CssColorValue.Create, and one empty StrokeNode. All text comes from StringDecoder2.GetString
/// with a fixed integer id, so two fields that use the same id get the same text. Palette owns the
/// values. Lookups.Tables indexes a few of them by the string each was parsed from, and KeyChecks
/// tests a key against six fixed strings. Nothing is built per call: each nested class fills its
/// fields once, when that class is first initialized.
/// </summary>
internal static class ValueCatalog
{
	/// <summary>
	/// Set from Config2.Default when ValueCatalog's own static fields are initialized. That happens
	/// apart from the nested classes: reading ValueCatalog.Palette.Red does not run this
	/// initializer, and reading this field does not build the palette. The field is readonly, so if
	/// Config2.Default is later made to refer to something else, this field keeps the reference it
	/// got first. Whether the NullableText object itself can change depends on that type.
	/// </summary>
	public static readonly NullableText DefaultPalette = Config2.Default;

	/// <summary>
	/// Read once from StringDecoder2.GetString(1580698802) during ValueCatalog's type
	/// initialization and then kept. The id appears nowhere else in this catalog. So this text is
	/// neither a key of ByName or Aliases nor one of the six strings IsReservedKey compares
	/// against, unless GetString gives equal text for different ids.
	/// </summary>
	public static readonly string DefaultKey = StringDecoder2.GetString(1580698802);

	/// <summary>
	/// Holds no fields and no cached state. Calling IsReservedKey does not touch Palette or
	/// Lookups, so it does not start the parsing of several hundred colors.
	/// </summary>
	internal static class KeyChecks
	{
		/// <summary>
		/// Returns true when key equals one of six strings obtained from StringDecoder2.GetString,
		/// and false otherwise. The test is C#'s string ==, which is ordinal and case-sensitive.
		/// Text that differs only in letter case, or by surrounding whitespace, is therefore not
		/// reserved; normalize it before calling if that matters. A null key matches only if one of
		/// the six lookups itself returns null.
		/// </summary>
		public static bool IsReservedKey(string key)
		{
			// The six ids are compared left to right, and || stops at the first match. A key equal
			// to the first string costs one GetString call; a non-reserved key costs all six.
			// Nothing is cached, so every call repeats the lookups. The first two ids, 1580674625
			// and 1580716898, are the ones Palette.Keyword318 and Keyword319 are parsed from, so
			// the texts behind those two fields count as reserved. The other four ids occur
			// nowhere else in this catalog.
			if (key == StringDecoder2.GetString(1580674625) || key == StringDecoder2.GetString(1580716898) || key == StringDecoder2.GetString(1580666699)
				|| key == StringDecoder2.GetString(1580410930) || key == StringDecoder2.GetString(1580411103) || key == StringDecoder2.GetString(1580411118))
			{
				// Reached on the first equal string, and the remaining comparisons are skipped.
				// Example: for a key equal to the text of 1580716898, GetString runs twice (for
				// 1580674625, then 1580716898) and the method returns here.
				return true;
			}

			// Reached only after all six comparisons fail. There is no fallback such as a prefix
			// or case-insensitive match, so reserving another key means adding one more operand to
			// the condition above.
			return false;
		}
	}

	/// <summary>
	/// Only groups Tables and has no members of its own. Initialization starts when Tables' members
	/// are read, not when Lookups is named.
	/// </summary>
	internal static class Lookups
	{
		/// <summary>
		/// Two registries from string to CssValue3, filled from existing Palette fields rather than
		/// from fresh parses. Tables declares an explicit static constructor, so both registries
		/// are filled once, on the first read of ByName or Aliases. That first read also forces
		/// Palette to finish initializing.
		/// </summary>
		internal static class Tables
		{
			/// <summary>
			/// Receives ten Add calls in the static constructor. Each key is the string for the
			/// same id that the added Palette field was parsed from, so looking up that text yields
			/// the value ColorParser.Parse produced for it. The field is internal static but not
			/// readonly, so code in this assembly can assign another registry after initialization.
			/// Readers that kept the old reference go on seeing the old one.
			/// </summary>
			internal static Registry2<CssValue3> ByName;

			/// <summary>
			/// Receives three Add calls, for Keyword37, Keyword38 and Keyword39, each keyed by the
			/// id its value was parsed from. It is a registry apart from ByName, so a key added
			/// only here is not found by a ByName lookup. A caller that wants both has to consult
			/// each.
			/// </summary>
			internal static Registry2<CssValue3> Aliases;

			/// <summary>
			/// Runs once per application domain, before the first read of ByName or Aliases, and
			/// the runtime makes other threads wait until it finishes, so no reader sees a
			/// half-filled registry. If anything here throws, including Palette's own
			/// initialization or a Registry2.Add call, the runtime wraps it in
			/// TypeInitializationException. Every later access to Tables then throws the same way;
			/// the constructor is not retried.
			/// </summary>
			static Tables()
			{
				// ByName is built and filled completely before Aliases is created. If one of
				// ByName's ten Add calls throws, Aliases is never created and the whole type fails
				// to initialize.
				ByName = new Registry2<CssValue3>();
				// Reading ValueCatalog.Palette.Keyword7 here forces Palette's type initialization.
				// So every Palette field initializer, several hundred GetString, Parse and Create
				// calls, runs before this first Add returns. Key and value share id 1580699529:
				// the key is the raw text, and Keyword7 is what ColorParser.Parse made of that
				// same text.
				ByName.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Keyword7);
				// The next nine entries pair ids with Keyword110 through Keyword118 in order. Each
				// key is again the text its value was parsed from: 1580664456 for Keyword110,
				// 1580722214 for Keyword111, and so on. To register another field, reuse the id
				// that field is parsed from, so the key keeps matching its text.
				ByName.Add(StringDecoder2.GetString(1580664456), ValueCatalog.Palette.Keyword110);
				ByName.Add(StringDecoder2.GetString(1580722214), ValueCatalog.Palette.Keyword111);
				ByName.Add(StringDecoder2.GetString(1580722229), ValueCatalog.Palette.Keyword112);
				ByName.Add(StringDecoder2.GetString(1580722376), ValueCatalog.Palette.Keyword113);
				ByName.Add(StringDecoder2.GetString(1580722396), ValueCatalog.Palette.Keyword114);
				ByName.Add(StringDecoder2.GetString(1580722387), ValueCatalog.Palette.Keyword115);
				ByName.Add(StringDecoder2.GetString(1580722313), ValueCatalog.Palette.Keyword116);
				ByName.Add(StringDecoder2.GetString(1580722406), ValueCatalog.Palette.Keyword117);
				ByName.Add(StringDecoder2.GetString(1580722426), ValueCatalog.Palette.Keyword118);
				// Created only after all ten ByName entries are in place.
				Aliases = new Registry2<CssValue3>();
				// The ids 1580679294, 1580679283 and 1580679174 are the ones Keyword37, Keyword38
				// and Keyword39 are parsed from, so keys and values line up as they do in ByName.
				// None of these three ids is also a ByName key.
				Aliases.Add(StringDecoder2.GetString(1580679294), ValueCatalog.Palette.Keyword37);
				Aliases.Add(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.Keyword38);
				Aliases.Add(StringDecoder2.GetString(1580679174), ValueCatalog.Palette.Keyword39);
			}
		}
	}

	/// <summary>
	/// Every field is static readonly and set by an initializer, and the class has no explicit
	/// static constructor. The whole class is therefore built in one pass, no later than the first
	/// read of any field, whether that read comes from Tables' constructor or from direct use. C#
	/// runs these initializers in textual order, so a new field whose initializer reads another
	/// Palette field must be placed below it; placed above, it would see null. If any one
	/// GetString, Parse or Create call throws, the type fails to initialize. Every Palette field,
	/// including the plain lengths, then throws TypeInitializationException.
	/// </summary>
	internal static class Palette
	{
		/// <summary>
		/// Typed as the general CssValue3 rather than CssPrimitiveValue because it is a StrokeNode,
		/// not a length or a color. The field is readonly, so it always refers to this one
		/// instance, and a caller holding that same object can recognise it with a reference
		/// comparison against EmptyValue.
		/// </summary>
		public static readonly CssValue3 EmptyValue = new StrokeNode();

		/// <summary>
		/// A zero with unit code 1, the code used by the Value1 to Value900 series below.
		/// Value0Unit2 and Value0Unit11 hold the same magnitude 0 with unit codes 2 and 11. Choose
		/// among the three by unit code, not by number.
		/// </summary>
		public static readonly CssPrimitiveValue Standard2 = CssLength3.Create(0f, 1);

		/// <summary>
		/// Starts the unit-code-1 series. Each field's name gives the float passed as the first
		/// argument, so Value1 is CssLength3.Create(1f, 1) and Value900 is CssLength3.Create(900f,
		/// 1).
		/// </summary>
		public static readonly CssPrimitiveValue Value1 = CssLength3.Create(1f, 1);

		/// <summary>
		/// Value2, Value4 and Value8 step by doubling. There are no fields for 3, 5, 6 or 7, so
		/// other small magnitudes must be created with CssLength3.Create where they are needed.
		/// </summary>
		public static readonly CssPrimitiveValue Value2 = CssLength3.Create(2f, 1);

		public static readonly CssPrimitiveValue Value4 = CssLength3.Create(4f, 1);

		public static readonly CssPrimitiveValue Value8 = CssLength3.Create(8f, 1);

		/// <summary>
		/// Value50 and Value80 are, with Value255, the only unit-code-1 magnitudes between 8 and
		/// 100. A caller needing 60, for example, builds its own value.
		/// </summary>
		public static readonly CssPrimitiveValue Value50 = CssLength3.Create(50f, 1);

		public static readonly CssPrimitiveValue Value80 = CssLength3.Create(80f, 1);

		/// <summary>
		/// Declared between Value80 and Value100 but otherwise ordinary. No length initializer
		/// reads another field, so the order of these declarations does not change their values.
		/// </summary>
		public static readonly CssPrimitiveValue Value255 = CssLength3.Create(255f, 1);

		/// <summary>
		/// Value100 through Value900 rise in steps of 100 (100, 200, 300 … 900). Value120 and
		/// Value180 are the two extras between 100 and 200.
		/// </summary>
		public static readonly CssPrimitiveValue Value100 = CssLength3.Create(100f, 1);

		public static readonly CssPrimitiveValue Value120 = CssLength3.Create(120f, 1);

		public static readonly CssPrimitiveValue Value180 = CssLength3.Create(180f, 1);

		public static readonly CssPrimitiveValue Value200 = CssLength3.Create(200f, 1);

		public static readonly CssPrimitiveValue Value300 = CssLength3.Create(300f, 1);

		public static readonly CssPrimitiveValue Value400 = CssLength3.Create(400f, 1);

		public static readonly CssPrimitiveValue Value500 = CssLength3.Create(500f, 1);

		public static readonly CssPrimitiveValue Value600 = CssLength3.Create(600f, 1);

		public static readonly CssPrimitiveValue Value700 = CssLength3.Create(700f, 1);

		public static readonly CssPrimitiveValue Value800 = CssLength3.Create(800f, 1);

		/// <summary>
		/// The largest magnitude held for unit code 1. Every magnitude here is a small whole-number
		/// float, such as 900f, and each is represented exactly.
		/// </summary>
		public static readonly CssPrimitiveValue Value900 = CssLength3.Create(900f, 1);

		/// <summary>
		/// Value0Unit2, Value50Unit2 and Value100Unit2 reuse the magnitudes 0, 50 and 100 under
		/// unit code 2. The name gives both arguments: Value50Unit2 is CssLength3.Create(50f, 2).
		/// </summary>
		public static readonly CssPrimitiveValue Value0Unit2 = CssLength3.Create(0f, 2);

		public static readonly CssPrimitiveValue Value50Unit2 = CssLength3.Create(50f, 2);

		/// <summary>
		/// The last unit-code-2 entry. Together with Value0Unit2 and Value50Unit2 it gives three
		/// points, 0, 50 and 100, in that unit and no others.
		/// </summary>
		public static readonly CssPrimitiveValue Value100Unit2 = CssLength3.Create(100f, 2);

		/// <summary>
		/// Unit code 11 appears only here, with magnitude 0.
		/// </summary>
		public static readonly CssPrimitiveValue Value0Unit11 = CssLength3.Create(0f, 11);

		/// <summary>
		/// Value1Unit30 and Value1Unit3 both have magnitude 1, with unit codes 30 and 3. The digits
		/// after "Unit" are the literal second argument, not a scale factor.
		/// </summary>
		public static readonly CssPrimitiveValue Value1Unit30 = CssLength3.Create(1f, 30);

		public static readonly CssPrimitiveValue Value1Unit3 = CssLength3.Create(1f, 3);

		/// <summary>
		/// Begins 392 fields, Keyword1 to Keyword392. Each is what ColorParser.Parse returns for
		/// the string StringDecoder2.GetString gives for its id. The number in a field's name is
		/// only its position in this run and has no arithmetic link to the id. Each Parse call runs
		/// once, during Palette initialization, so its cost is paid on first use of any Palette
		/// field and never again.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword1 = ColorParser.Parse(StringDecoder2.GetString(1580709144));

		public static readonly CssPrimitiveValue Keyword2 = ColorParser.Parse(StringDecoder2.GetString(1580681050));

		public static readonly CssPrimitiveValue Keyword3 = ColorParser.Parse(StringDecoder2.GetString(1580457781));

		public static readonly CssPrimitiveValue Keyword4 = ColorParser.Parse(StringDecoder2.GetString(1580722351));

		public static readonly CssPrimitiveValue Keyword5 = ColorParser.Parse(StringDecoder2.GetString(1580457929));

		public static readonly CssPrimitiveValue Keyword6 = ColorParser.Parse(StringDecoder2.GetString(1580457945));

		/// <summary>
		/// Its id, 1580699529, is also the first ByName key, so Tables maps this field's own source
		/// text to this value.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword7 = ColorParser.Parse(StringDecoder2.GetString(1580699529));

		public static readonly CssPrimitiveValue Keyword8 = ColorParser.Parse(StringDecoder2.GetString(1580671978));

		public static readonly CssPrimitiveValue Keyword9 = ColorParser.Parse(StringDecoder2.GetString(1580457966));

		public static readonly CssPrimitiveValue Keyword10 = ColorParser.Parse(StringDecoder2.GetString(1580457982));

		public static readonly CssPrimitiveValue Keyword11 = ColorParser.Parse(StringDecoder2.GetString(1580725851));

		public static readonly CssPrimitiveValue Keyword12 = ColorParser.Parse(StringDecoder2.GetString(1580448100));

		public static readonly CssPrimitiveValue Keyword13 = ColorParser.Parse(StringDecoder2.GetString(1580457871));

		public static readonly CssPrimitiveValue Keyword14 = ColorParser.Parse(StringDecoder2.GetString(1580718322));

		public static readonly CssPrimitiveValue Keyword15 = ColorParser.Parse(StringDecoder2.GetString(1580448089));

		public static readonly CssPrimitiveValue Keyword16 = ColorParser.Parse(StringDecoder2.GetString(1580457881));

		public static readonly CssPrimitiveValue Keyword17 = ColorParser.Parse(StringDecoder2.GetString(1580457913));

		public static readonly CssPrimitiveValue Keyword18 = ColorParser.Parse(StringDecoder2.GetString(1580719903));

		public static readonly CssPrimitiveValue Keyword19 = ColorParser.Parse(StringDecoder2.GetString(1580448113));

		public static readonly CssPrimitiveValue Keyword20 = ColorParser.Parse(StringDecoder2.GetString(1580457546));

		public static readonly CssPrimitiveValue Keyword21 = ColorParser.Parse(StringDecoder2.GetString(1580457562));

		public static readonly CssPrimitiveValue Keyword22 = ColorParser.Parse(StringDecoder2.GetString(1580457573));

		public static readonly CssPrimitiveValue Keyword23 = ColorParser.Parse(StringDecoder2.GetString(1580457592));

		public static readonly CssPrimitiveValue Keyword24 = ColorParser.Parse(StringDecoder2.GetString(1580457480));

		public static readonly CssPrimitiveValue Keyword25 = ColorParser.Parse(StringDecoder2.GetString(1580457499));

		public static readonly CssPrimitiveValue Keyword26 = ColorParser.Parse(StringDecoder2.GetString(1580457519));

		public static readonly CssPrimitiveValue Keyword27 = ColorParser.Parse(StringDecoder2.GetString(1580696434));

		public static readonly CssPrimitiveValue Keyword28 = ColorParser.Parse(StringDecoder2.GetString(1580666349));

		public static readonly CssPrimitiveValue Keyword29 = ColorParser.Parse(StringDecoder2.GetString(1580666362));

		public static readonly CssPrimitiveValue Keyword30 = ColorParser.Parse(StringDecoder2.GetString(1580697898));

		public static readonly CssPrimitiveValue Keyword31 = ColorParser.Parse(StringDecoder2.GetString(1580719880));

		public static readonly CssPrimitiveValue Keyword32 = ColorParser.Parse(StringDecoder2.GetString(1580457533));

		public static readonly CssPrimitiveValue Keyword33 = ColorParser.Parse(StringDecoder2.GetString(1580681131));

		public static readonly CssPrimitiveValue Keyword34 = ColorParser.Parse(StringDecoder2.GetString(1580454572));

		public static readonly CssPrimitiveValue Keyword35 = ColorParser.Parse(StringDecoder2.GetString(1580719199));

		public static readonly CssPrimitiveValue Keyword36 = ColorParser.Parse(StringDecoder2.GetString(1580674877));

		/// <summary>
		/// Keyword37, Keyword38 and Keyword39 are the three values in Aliases, and their ids
		/// 1580679294, 1580679283 and 1580679174 are also the alias keys.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword37 = ColorParser.Parse(StringDecoder2.GetString(1580679294));

		public static readonly CssPrimitiveValue Keyword38 = ColorParser.Parse(StringDecoder2.GetString(1580679283));

		public static readonly CssPrimitiveValue Keyword39 = ColorParser.Parse(StringDecoder2.GetString(1580679174));

		public static readonly CssPrimitiveValue Keyword40 = ColorParser.Parse(StringDecoder2.GetString(1580457523));

		public static readonly CssPrimitiveValue Keyword41 = ColorParser.Parse(StringDecoder2.GetString(1580691475));

		public static readonly CssPrimitiveValue Keyword42 = ColorParser.Parse(StringDecoder2.GetString(1580457665));

		public static readonly CssPrimitiveValue Keyword43 = ColorParser.Parse(StringDecoder2.GetString(1580457680));

		public static readonly CssPrimitiveValue Keyword44 = ColorParser.Parse(StringDecoder2.GetString(1580457304));

		public static readonly CssPrimitiveValue Keyword45 = ColorParser.Parse(StringDecoder2.GetString(1580454837));

		public static readonly CssPrimitiveValue Keyword46 = ColorParser.Parse(StringDecoder2.GetString(1580691494));

		public static readonly CssPrimitiveValue Keyword47 = ColorParser.Parse(StringDecoder2.GetString(1580457726));

		public static readonly CssPrimitiveValue Keyword48 = ColorParser.Parse(StringDecoder2.GetString(1580691576));

		/// <summary>
		/// The same instance is handed to every caller that reads this field. A readonly field
		/// fixes only the reference, so if CssPrimitiveValue has members that change state, a
		/// change made by one caller is seen by all others for the life of the process.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword49 = ColorParser.Parse(StringDecoder2.GetString(1580691466));

		public static readonly CssPrimitiveValue Keyword50 = ColorParser.Parse(StringDecoder2.GetString(1580718132));

		public static readonly CssPrimitiveValue Keyword51 = ColorParser.Parse(StringDecoder2.GetString(1580457609));

		public static readonly CssPrimitiveValue Keyword52 = ColorParser.Parse(StringDecoder2.GetString(1580457627));

		public static readonly CssPrimitiveValue Keyword53 = ColorParser.Parse(StringDecoder2.GetString(1580457641));

		public static readonly CssPrimitiveValue Keyword54 = ColorParser.Parse(StringDecoder2.GetString(1580457661));

		public static readonly CssPrimitiveValue Keyword55 = ColorParser.Parse(StringDecoder2.GetString(1580633270));

		public static readonly CssPrimitiveValue Keyword56 = ColorParser.Parse(StringDecoder2.GetString(1580457649));

		public static readonly CssPrimitiveValue Keyword57 = ColorParser.Parse(StringDecoder2.GetString(1580456261));

		public static readonly CssPrimitiveValue Keyword58 = ColorParser.Parse(StringDecoder2.GetString(1580456280));

		public static readonly CssPrimitiveValue Keyword59 = ColorParser.Parse(StringDecoder2.GetString(1580657219));

		public static readonly CssPrimitiveValue Keyword60 = ColorParser.Parse(StringDecoder2.GetString(1580657232));

		public static readonly CssPrimitiveValue Keyword61 = ColorParser.Parse(StringDecoder2.GetString(1580657278));

		public static readonly CssPrimitiveValue Keyword62 = ColorParser.Parse(StringDecoder2.GetString(1580657266));

		public static readonly CssPrimitiveValue Keyword63 = ColorParser.Parse(StringDecoder2.GetString(1580657177));

		public static readonly CssPrimitiveValue Keyword64 = ColorParser.Parse(StringDecoder2.GetString(1580657190));

		public static readonly CssPrimitiveValue Keyword65 = ColorParser.Parse(StringDecoder2.GetString(1580456300));

		public static readonly CssPrimitiveValue Keyword66 = ColorParser.Parse(StringDecoder2.GetString(1580657358));

		public static readonly CssPrimitiveValue Keyword67 = ColorParser.Parse(StringDecoder2.GetString(1580657373));

		public static readonly CssPrimitiveValue Keyword68 = ColorParser.Parse(StringDecoder2.GetString(1580456316));

		public static readonly CssPrimitiveValue Keyword69 = ColorParser.Parse(StringDecoder2.GetString(1580456304));

		public static readonly CssPrimitiveValue Keyword70 = ColorParser.Parse(StringDecoder2.GetString(1580456202));

		public static readonly CssPrimitiveValue Keyword71 = ColorParser.Parse(StringDecoder2.GetString(1580456223));

		public static readonly CssPrimitiveValue Keyword72 = ColorParser.Parse(StringDecoder2.GetString(1580456210));

		public static readonly CssPrimitiveValue Keyword73 = ColorParser.Parse(StringDecoder2.GetString(1580456225));

		public static readonly CssPrimitiveValue Keyword74 = ColorParser.Parse(StringDecoder2.GetString(1580456250));

		public static readonly CssPrimitiveValue Keyword75 = ColorParser.Parse(StringDecoder2.GetString(1580456399));

		public static readonly CssPrimitiveValue Keyword76 = ColorParser.Parse(StringDecoder2.GetString(1580456386));

		public static readonly CssPrimitiveValue Keyword77 = ColorParser.Parse(StringDecoder2.GetString(1580456401));

		public static readonly CssPrimitiveValue Keyword78 = ColorParser.Parse(StringDecoder2.GetString(1580456426));

		/// <summary>
		/// The runtime runs static initialization once and publishes the result to all threads.
		/// Concurrent first reads of this or any other Palette field therefore do not parse the
		/// same text twice.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword79 = ColorParser.Parse(StringDecoder2.GetString(1580456447));

		public static readonly CssPrimitiveValue Keyword80 = ColorParser.Parse(StringDecoder2.GetString(1580456434));

		public static readonly CssPrimitiveValue Keyword81 = ColorParser.Parse(StringDecoder2.GetString(1580456321));

		public static readonly CssPrimitiveValue Keyword82 = ColorParser.Parse(StringDecoder2.GetString(1580456340));

		public static readonly CssPrimitiveValue Keyword83 = ColorParser.Parse(StringDecoder2.GetString(1580456363));

		public static readonly CssPrimitiveValue Keyword84 = ColorParser.Parse(StringDecoder2.GetString(1580486897));

		public static readonly CssPrimitiveValue Keyword85 = ColorParser.Parse(StringDecoder2.GetString(1580456380));

		public static readonly CssPrimitiveValue Keyword86 = ColorParser.Parse(StringDecoder2.GetString(1580456013));

		public static readonly CssPrimitiveValue Keyword87 = ColorParser.Parse(StringDecoder2.GetString(1580697670));

		public static readonly CssPrimitiveValue Keyword88 = ColorParser.Parse(StringDecoder2.GetString(1580456006));

		public static readonly CssPrimitiveValue Keyword89 = ColorParser.Parse(StringDecoder2.GetString(1580665988));

		public static readonly CssPrimitiveValue Keyword90 = ColorParser.Parse(StringDecoder2.GetString(1580690723));

		public static readonly CssPrimitiveValue Keyword91 = ColorParser.Parse(StringDecoder2.GetString(1580650739));

		public static readonly CssPrimitiveValue Keyword92 = ColorParser.Parse(StringDecoder2.GetString(1580456020));

		public static readonly CssPrimitiveValue Keyword93 = ColorParser.Parse(StringDecoder2.GetString(1580467970));

		public static readonly CssPrimitiveValue Keyword94 = ColorParser.Parse(StringDecoder2.GetString(1580456040));

		public static readonly CssPrimitiveValue Keyword95 = ColorParser.Parse(StringDecoder2.GetString(1580456057));

		public static readonly CssPrimitiveValue Keyword96 = ColorParser.Parse(StringDecoder2.GetString(1580455947));

		public static readonly CssPrimitiveValue Keyword97 = ColorParser.Parse(StringDecoder2.GetString(1580694787));

		public static readonly CssPrimitiveValue Keyword98 = ColorParser.Parse(StringDecoder2.GetString(1580455965));

		public static readonly CssPrimitiveValue Keyword99 = ColorParser.Parse(StringDecoder2.GetString(1580455981));

		public static readonly CssPrimitiveValue Keyword100 = ColorParser.Parse(StringDecoder2.GetString(1580455994));

		public static readonly CssPrimitiveValue Keyword101 = ColorParser.Parse(StringDecoder2.GetString(1580456139));

		public static readonly CssPrimitiveValue Keyword102 = ColorParser.Parse(StringDecoder2.GetString(1580456147));

		public static readonly CssPrimitiveValue Keyword103 = ColorParser.Parse(StringDecoder2.GetString(1580456167));

		public static readonly CssPrimitiveValue Keyword104 = ColorParser.Parse(StringDecoder2.GetString(1580719004));

		public static readonly CssPrimitiveValue Keyword105 = ColorParser.Parse(StringDecoder2.GetString(1580456183));

		public static readonly CssPrimitiveValue Keyword106 = ColorParser.Parse(StringDecoder2.GetString(1580456070));

		public static readonly CssPrimitiveValue Keyword107 = ColorParser.Parse(StringDecoder2.GetString(1580456091));

		public static readonly CssPrimitiveValue Keyword108 = ColorParser.Parse(StringDecoder2.GetString(1580456104));

		public static readonly CssPrimitiveValue Keyword109 = ColorParser.Parse(StringDecoder2.GetString(1580456121));

		/// <summary>
		/// First of nine consecutive fields registered in ByName. Keyword110 to Keyword118 form one
		/// unbroken run, and ByName adds them in that same order.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword110 = ColorParser.Parse(StringDecoder2.GetString(1580664456));

		public static readonly CssPrimitiveValue Keyword111 = ColorParser.Parse(StringDecoder2.GetString(1580722214));

		public static readonly CssPrimitiveValue Keyword112 = ColorParser.Parse(StringDecoder2.GetString(1580722229));

		public static readonly CssPrimitiveValue Keyword113 = ColorParser.Parse(StringDecoder2.GetString(1580722376));

		public static readonly CssPrimitiveValue Keyword114 = ColorParser.Parse(StringDecoder2.GetString(1580722396));

		public static readonly CssPrimitiveValue Keyword115 = ColorParser.Parse(StringDecoder2.GetString(1580722387));

		public static readonly CssPrimitiveValue Keyword116 = ColorParser.Parse(StringDecoder2.GetString(1580722313));

		public static readonly CssPrimitiveValue Keyword117 = ColorParser.Parse(StringDecoder2.GetString(1580722406));

		public static readonly CssPrimitiveValue Keyword118 = ColorParser.Parse(StringDecoder2.GetString(1580722426));

		/// <summary>
		/// ByName ends at Keyword118. This field and those after it are not in either Tables
		/// registry, so code reaches them only by field name.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword119 = ColorParser.Parse(StringDecoder2.GetString(1580679383));

		public static readonly CssPrimitiveValue Keyword120 = ColorParser.Parse(StringDecoder2.GetString(1580456777));

		public static readonly CssPrimitiveValue Keyword121 = ColorParser.Parse(StringDecoder2.GetString(1580609096));

		public static readonly CssPrimitiveValue Keyword122 = ColorParser.Parse(StringDecoder2.GetString(1580696323));

		public static readonly CssPrimitiveValue Keyword123 = ColorParser.Parse(StringDecoder2.GetString(1580698659));

		public static readonly CssPrimitiveValue Keyword124 = ColorParser.Parse(StringDecoder2.GetString(1580456798));

		public static readonly CssPrimitiveValue Keyword125 = ColorParser.Parse(StringDecoder2.GetString(1580708682));

		public static readonly CssPrimitiveValue Keyword126 = ColorParser.Parse(StringDecoder2.GetString(1580456814));

		public static readonly CssPrimitiveValue Keyword127 = ColorParser.Parse(StringDecoder2.GetString(1580456828));

		public static readonly CssPrimitiveValue Keyword128 = ColorParser.Parse(StringDecoder2.GetString(1580456817));

		public static readonly CssPrimitiveValue Keyword129 = ColorParser.Parse(StringDecoder2.GetString(1580456710));

		public static readonly CssPrimitiveValue Keyword130 = ColorParser.Parse(StringDecoder2.GetString(1580456726));

		public static readonly CssPrimitiveValue Keyword131 = ColorParser.Parse(StringDecoder2.GetString(1580456742));

		public static readonly CssPrimitiveValue Keyword132 = ColorParser.Parse(StringDecoder2.GetString(1580456759));

		public static readonly CssPrimitiveValue Keyword133 = ColorParser.Parse(StringDecoder2.GetString(1580456903));

		public static readonly CssPrimitiveValue Keyword134 = ColorParser.Parse(StringDecoder2.GetString(1580456919));

		public static readonly CssPrimitiveValue Keyword135 = ColorParser.Parse(StringDecoder2.GetString(1580456932));

		public static readonly CssPrimitiveValue Keyword136 = ColorParser.Parse(StringDecoder2.GetString(1580669769));

		public static readonly CssPrimitiveValue Keyword137 = ColorParser.Parse(StringDecoder2.GetString(1580456949));

		public static readonly CssPrimitiveValue Keyword138 = ColorParser.Parse(StringDecoder2.GetString(1580456846));

		public static readonly CssPrimitiveValue Keyword139 = ColorParser.Parse(StringDecoder2.GetString(1580433889));

		public static readonly CssPrimitiveValue Keyword140 = ColorParser.Parse(StringDecoder2.GetString(1580698015));

		public static readonly CssPrimitiveValue Keyword141 = ColorParser.Parse(StringDecoder2.GetString(1580696413));

		public static readonly CssPrimitiveValue Keyword142 = ColorParser.Parse(StringDecoder2.GetString(1580672018));

		public static readonly CssPrimitiveValue Keyword143 = ColorParser.Parse(StringDecoder2.GetString(1580456835));

		public static readonly CssPrimitiveValue Keyword144 = ColorParser.Parse(StringDecoder2.GetString(1580696401));

		public static readonly CssPrimitiveValue Keyword145 = ColorParser.Parse(StringDecoder2.GetString(1580663181));

		public static readonly CssPrimitiveValue Keyword146 = ColorParser.Parse(StringDecoder2.GetString(1580456854));

		public static readonly CssPrimitiveValue Keyword147 = ColorParser.Parse(StringDecoder2.GetString(1580456867));

		public static readonly CssPrimitiveValue Keyword148 = ColorParser.Parse(StringDecoder2.GetString(1580456521));

		/// <summary>
		/// Other code refers to these fields by name. A new entry goes at the end of its run under
		/// a fresh number rather than shifting existing names; renumbering would silently change
		/// which value every caller gets.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword149 = ColorParser.Parse(StringDecoder2.GetString(1580456528));

		public static readonly CssPrimitiveValue Keyword150 = ColorParser.Parse(StringDecoder2.GetString(1580666196));

		public static readonly CssPrimitiveValue Keyword151 = ColorParser.Parse(StringDecoder2.GetString(1580456571));

		public static readonly CssPrimitiveValue Keyword152 = ColorParser.Parse(StringDecoder2.GetString(1580719780));

		public static readonly CssPrimitiveValue Keyword153 = ColorParser.Parse(StringDecoder2.GetString(1580663370));

		public static readonly CssPrimitiveValue Keyword154 = ColorParser.Parse(StringDecoder2.GetString(1580695228));

		public static readonly CssPrimitiveValue Keyword155 = ColorParser.Parse(StringDecoder2.GetString(1580456450));

		public static readonly CssPrimitiveValue Keyword156 = ColorParser.Parse(StringDecoder2.GetString(1580579277));

		public static readonly CssPrimitiveValue Keyword157 = ColorParser.Parse(StringDecoder2.GetString(1580697989));

		public static readonly CssPrimitiveValue Keyword158 = ColorParser.Parse(StringDecoder2.GetString(1580674161));

		public static readonly CssPrimitiveValue Keyword159 = ColorParser.Parse(StringDecoder2.GetString(1580456471));

		public static readonly CssPrimitiveValue Keyword160 = ColorParser.Parse(StringDecoder2.GetString(1580456491));

		public static readonly CssPrimitiveValue Keyword161 = ColorParser.Parse(StringDecoder2.GetString(1580456510));

		public static readonly CssPrimitiveValue Keyword162 = ColorParser.Parse(StringDecoder2.GetString(1580456655));

		public static readonly CssPrimitiveValue Keyword163 = ColorParser.Parse(StringDecoder2.GetString(1580633946));

		public static readonly CssPrimitiveValue Keyword164 = ColorParser.Parse(StringDecoder2.GetString(1580633967));

		public static readonly CssPrimitiveValue Keyword165 = ColorParser.Parse(StringDecoder2.GetString(1580456671));

		public static readonly CssPrimitiveValue Keyword166 = ColorParser.Parse(StringDecoder2.GetString(1580692577));

		public static readonly CssPrimitiveValue Keyword167 = ColorParser.Parse(StringDecoder2.GetString(1580692508));

		public static readonly CssPrimitiveValue Keyword168 = ColorParser.Parse(StringDecoder2.GetString(1580456658));

		public static readonly CssPrimitiveValue Keyword169 = ColorParser.Parse(StringDecoder2.GetString(1580584386));

		public static readonly CssPrimitiveValue Keyword170 = ColorParser.Parse(StringDecoder2.GetString(1580454560));

		public static readonly CssPrimitiveValue Keyword171 = ColorParser.Parse(StringDecoder2.GetString(1580449328));

		public static readonly CssPrimitiveValue Keyword172 = ColorParser.Parse(StringDecoder2.GetString(1580456679));

		public static readonly CssPrimitiveValue Keyword173 = ColorParser.Parse(StringDecoder2.GetString(1580449506));

		public static readonly CssPrimitiveValue Keyword174 = ColorParser.Parse(StringDecoder2.GetString(1580449420));

		public static readonly CssPrimitiveValue Keyword175 = ColorParser.Parse(StringDecoder2.GetString(1580456584));

		public static readonly CssPrimitiveValue Keyword176 = ColorParser.Parse(StringDecoder2.GetString(1580456602));

		public static readonly CssPrimitiveValue Keyword177 = ColorParser.Parse(StringDecoder2.GetString(1580456612));

		public static readonly CssPrimitiveValue Keyword178 = ColorParser.Parse(StringDecoder2.GetString(1580456630));

		public static readonly CssPrimitiveValue Keyword179 = ColorParser.Parse(StringDecoder2.GetString(1580410183));

		public static readonly CssPrimitiveValue Keyword180 = ColorParser.Parse(StringDecoder2.GetString(1580449478));

		public static readonly CssPrimitiveValue Keyword181 = ColorParser.Parse(StringDecoder2.GetString(1580449488));

		public static readonly CssPrimitiveValue Keyword182 = ColorParser.Parse(StringDecoder2.GetString(1580410196));

		public static readonly CssPrimitiveValue Keyword183 = ColorParser.Parse(StringDecoder2.GetString(1580694045));

		public static readonly CssPrimitiveValue Keyword184 = ColorParser.Parse(StringDecoder2.GetString(1580698672));

		public static readonly CssPrimitiveValue Keyword185 = ColorParser.Parse(StringDecoder2.GetString(1580410219));

		public static readonly CssPrimitiveValue Keyword186 = ColorParser.Parse(StringDecoder2.GetString(1580410232));

		public static readonly CssPrimitiveValue Keyword187 = ColorParser.Parse(StringDecoder2.GetString(1580700866));

		public static readonly CssPrimitiveValue Keyword188 = ColorParser.Parse(StringDecoder2.GetString(1580697638));

		public static readonly CssPrimitiveValue Keyword189 = ColorParser.Parse(StringDecoder2.GetString(1580691522));

		public static readonly CssPrimitiveValue Keyword190 = ColorParser.Parse(StringDecoder2.GetString(1580697654));

		public static readonly CssPrimitiveValue Keyword191 = ColorParser.Parse(StringDecoder2.GetString(1580487599));

		public static readonly CssPrimitiveValue Keyword192 = ColorParser.Parse(StringDecoder2.GetString(1580410121));

		public static readonly CssPrimitiveValue Keyword193 = ColorParser.Parse(StringDecoder2.GetString(1580442277));

		public static readonly CssPrimitiveValue Keyword194 = ColorParser.Parse(StringDecoder2.GetString(1580680820));

		public static readonly CssPrimitiveValue Keyword195 = ColorParser.Parse(StringDecoder2.GetString(1580410114));

		public static readonly CssPrimitiveValue Keyword196 = ColorParser.Parse(StringDecoder2.GetString(1580410128));

		public static readonly CssPrimitiveValue Keyword197 = ColorParser.Parse(StringDecoder2.GetString(1580581439));

		public static readonly CssPrimitiveValue Keyword198 = ColorParser.Parse(StringDecoder2.GetString(1580581573));

		/// <summary>
		/// The id is an int literal passed directly to GetString. Editing the digits changes which
		/// text is parsed, with no error at compile time, so check any id change against its twin
		/// and against the Tables keys.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword199 = ColorParser.Parse(StringDecoder2.GetString(1580439821));

		public static readonly CssPrimitiveValue Keyword200 = ColorParser.Parse(StringDecoder2.GetString(1580410169));

		public static readonly CssPrimitiveValue Keyword201 = ColorParser.Parse(StringDecoder2.GetString(1580410314));

		public static readonly CssPrimitiveValue Keyword202 = ColorParser.Parse(StringDecoder2.GetString(1580672149));

		public static readonly CssPrimitiveValue Keyword203 = ColorParser.Parse(StringDecoder2.GetString(1580410321));

		public static readonly CssPrimitiveValue Keyword204 = ColorParser.Parse(StringDecoder2.GetString(1580410341));

		public static readonly CssPrimitiveValue Keyword205 = ColorParser.Parse(StringDecoder2.GetString(1580454619));

		public static readonly CssPrimitiveValue Keyword206 = ColorParser.Parse(StringDecoder2.GetString(1580671892));

		public static readonly CssPrimitiveValue Keyword207 = ColorParser.Parse(StringDecoder2.GetString(1580410360));

		public static readonly CssPrimitiveValue Keyword208 = ColorParser.Parse(StringDecoder2.GetString(1580410247));

		public static readonly CssPrimitiveValue Keyword209 = ColorParser.Parse(StringDecoder2.GetString(1580410257));

		public static readonly CssPrimitiveValue Keyword210 = ColorParser.Parse(StringDecoder2.GetString(1580410303));

		public static readonly CssPrimitiveValue Keyword211 = ColorParser.Parse(StringDecoder2.GetString(1580409933));

		public static readonly CssPrimitiveValue Keyword212 = ColorParser.Parse(StringDecoder2.GetString(1580409950));

		public static readonly CssPrimitiveValue Keyword213 = ColorParser.Parse(StringDecoder2.GetString(1580409938));

		public static readonly CssPrimitiveValue Keyword214 = ColorParser.Parse(StringDecoder2.GetString(1580409958));

		public static readonly CssPrimitiveValue Keyword215 = ColorParser.Parse(StringDecoder2.GetString(1580409978));

		public static readonly CssPrimitiveValue Keyword216 = ColorParser.Parse(StringDecoder2.GetString(1580409870));

		public static readonly CssPrimitiveValue Keyword217 = ColorParser.Parse(StringDecoder2.GetString(1580409881));

		public static readonly CssPrimitiveValue Keyword218 = ColorParser.Parse(StringDecoder2.GetString(1580409899));

		public static readonly CssPrimitiveValue Keyword219 = ColorParser.Parse(StringDecoder2.GetString(1580409914));

		public static readonly CssPrimitiveValue Keyword220 = ColorParser.Parse(StringDecoder2.GetString(1580446834));

		public static readonly CssPrimitiveValue Keyword221 = ColorParser.Parse(StringDecoder2.GetString(1580410077));

		public static readonly CssPrimitiveValue Keyword222 = ColorParser.Parse(StringDecoder2.GetString(1580410093));

		public static readonly CssPrimitiveValue Keyword223 = ColorParser.Parse(StringDecoder2.GetString(1580410109));

		public static readonly CssPrimitiveValue Keyword224 = ColorParser.Parse(StringDecoder2.GetString(1580409991));

		public static readonly CssPrimitiveValue Keyword225 = ColorParser.Parse(StringDecoder2.GetString(1580410025));

		public static readonly CssPrimitiveValue Keyword226 = ColorParser.Parse(StringDecoder2.GetString(1580410038));

		public static readonly CssPrimitiveValue Keyword227 = ColorParser.Parse(StringDecoder2.GetString(1580410712));

		public static readonly CssPrimitiveValue Keyword228 = ColorParser.Parse(StringDecoder2.GetString(1580410750));

		public static readonly CssPrimitiveValue Keyword229 = ColorParser.Parse(StringDecoder2.GetString(1580410649));

		public static readonly CssPrimitiveValue Keyword230 = ColorParser.Parse(StringDecoder2.GetString(1580410658));

		public static readonly CssPrimitiveValue Keyword231 = ColorParser.Parse(StringDecoder2.GetString(1580410816));

		public static readonly CssPrimitiveValue Keyword232 = ColorParser.Parse(StringDecoder2.GetString(1580410835));

		public static readonly CssPrimitiveValue Keyword233 = ColorParser.Parse(StringDecoder2.GetString(1580410879));

		public static readonly CssPrimitiveValue Keyword234 = ColorParser.Parse(StringDecoder2.GetString(1580410761));

		public static readonly CssPrimitiveValue Keyword235 = ColorParser.Parse(StringDecoder2.GetString(1580410773));

		public static readonly CssPrimitiveValue Keyword236 = ColorParser.Parse(StringDecoder2.GetString(1580410813));

		public static readonly CssPrimitiveValue Keyword237 = ColorParser.Parse(StringDecoder2.GetString(1580410446));

		public static readonly CssPrimitiveValue Keyword238 = ColorParser.Parse(StringDecoder2.GetString(1580410449));

		public static readonly CssPrimitiveValue Keyword239 = ColorParser.Parse(StringDecoder2.GetString(1580410489));

		public static readonly CssPrimitiveValue Keyword240 = ColorParser.Parse(StringDecoder2.GetString(1580410383));

		public static readonly CssPrimitiveValue Keyword241 = ColorParser.Parse(StringDecoder2.GetString(1580697696));

		public static readonly CssPrimitiveValue Keyword242 = ColorParser.Parse(StringDecoder2.GetString(1580669411));

		public static readonly CssPrimitiveValue Keyword243 = ColorParser.Parse(StringDecoder2.GetString(1580657396));

		public static readonly CssPrimitiveValue Keyword244 = ColorParser.Parse(StringDecoder2.GetString(1580657282));

		public static readonly CssPrimitiveValue Keyword245 = ColorParser.Parse(StringDecoder2.GetString(1580657320));

		public static readonly CssPrimitiveValue Keyword246 = ColorParser.Parse(StringDecoder2.GetString(1580657336));

		public static readonly CssPrimitiveValue Keyword247 = ColorParser.Parse(StringDecoder2.GetString(1580660039));

		public static readonly CssPrimitiveValue Keyword248 = ColorParser.Parse(StringDecoder2.GetString(1580660051));

		public static readonly CssPrimitiveValue Keyword249 = ColorParser.Parse(StringDecoder2.GetString(1580660064));

		public static readonly CssPrimitiveValue Keyword250 = ColorParser.Parse(StringDecoder2.GetString(1580659983));

		public static readonly CssPrimitiveValue Keyword251 = ColorParser.Parse(StringDecoder2.GetString(1580410392));

		public static readonly CssPrimitiveValue Keyword252 = ColorParser.Parse(StringDecoder2.GetString(1580410415));

		public static readonly CssPrimitiveValue Keyword253 = ColorParser.Parse(StringDecoder2.GetString(1580694298));

		public static readonly CssPrimitiveValue Keyword254 = ColorParser.Parse(StringDecoder2.GetString(1580671876));

		public static readonly CssPrimitiveValue Keyword255 = ColorParser.Parse(StringDecoder2.GetString(1580694309));

		public static readonly CssPrimitiveValue Keyword256 = ColorParser.Parse(StringDecoder2.GetString(1580410430));

		public static readonly CssPrimitiveValue Keyword257 = ColorParser.Parse(StringDecoder2.GetString(1580410569));

		public static readonly CssPrimitiveValue Keyword258 = ColorParser.Parse(StringDecoder2.GetString(1580410587));

		public static readonly CssPrimitiveValue Keyword259 = ColorParser.Parse(StringDecoder2.GetString(1580410599));

		public static readonly CssPrimitiveValue Keyword260 = ColorParser.Parse(StringDecoder2.GetString(1580410610));

		public static readonly CssPrimitiveValue Keyword261 = ColorParser.Parse(StringDecoder2.GetString(1580410503));

		public static readonly CssPrimitiveValue Keyword262 = ColorParser.Parse(StringDecoder2.GetString(1580671431));

		public static readonly CssPrimitiveValue Keyword263 = ColorParser.Parse(StringDecoder2.GetString(1580410519));

		public static readonly CssPrimitiveValue Keyword264 = ColorParser.Parse(StringDecoder2.GetString(1580410535));

		public static readonly CssPrimitiveValue Keyword265 = ColorParser.Parse(StringDecoder2.GetString(1580410549));

		public static readonly CssPrimitiveValue Keyword266 = ColorParser.Parse(StringDecoder2.GetString(1580409162));

		public static readonly CssPrimitiveValue Keyword267 = ColorParser.Parse(StringDecoder2.GetString(1580409179));

		public static readonly CssPrimitiveValue Keyword268 = ColorParser.Parse(StringDecoder2.GetString(1580409191));

		public static readonly CssPrimitiveValue Keyword269 = ColorParser.Parse(StringDecoder2.GetString(1580409203));

		public static readonly CssPrimitiveValue Keyword270 = ColorParser.Parse(StringDecoder2.GetString(1580409117));

		public static readonly CssPrimitiveValue Keyword271 = ColorParser.Parse(StringDecoder2.GetString(1580409135));

		public static readonly CssPrimitiveValue Keyword272 = ColorParser.Parse(StringDecoder2.GetString(1580409145));

		public static readonly CssPrimitiveValue Keyword273 = ColorParser.Parse(StringDecoder2.GetString(1580409291));

		public static readonly CssPrimitiveValue Keyword274 = ColorParser.Parse(StringDecoder2.GetString(1580578991));

		public static readonly CssPrimitiveValue Keyword275 = ColorParser.Parse(StringDecoder2.GetString(1580409282));

		public static readonly CssPrimitiveValue Keyword276 = ColorParser.Parse(StringDecoder2.GetString(1580409301));

		public static readonly CssPrimitiveValue Keyword277 = ColorParser.Parse(StringDecoder2.GetString(1580409321));

		public static readonly CssPrimitiveValue Keyword278 = ColorParser.Parse(StringDecoder2.GetString(1580409312));

		public static readonly CssPrimitiveValue Keyword279 = ColorParser.Parse(StringDecoder2.GetString(1580409332));

		public static readonly CssPrimitiveValue Keyword280 = ColorParser.Parse(StringDecoder2.GetString(1580409226));

		public static readonly CssPrimitiveValue Keyword281 = ColorParser.Parse(StringDecoder2.GetString(1580409241));

		public static readonly CssPrimitiveValue Keyword282 = ColorParser.Parse(StringDecoder2.GetString(1580409235));

		public static readonly CssPrimitiveValue Keyword283 = ColorParser.Parse(StringDecoder2.GetString(1580409255));

		public static readonly CssPrimitiveValue Keyword284 = ColorParser.Parse(StringDecoder2.GetString(1580409266));

		public static readonly CssPrimitiveValue Keyword285 = ColorParser.Parse(StringDecoder2.GetString(1580440014));

		public static readonly CssPrimitiveValue Keyword286 = ColorParser.Parse(StringDecoder2.GetString(1580671637));

		public static readonly CssPrimitiveValue Keyword287 = ColorParser.Parse(StringDecoder2.GetString(1580408897));

		public static readonly CssPrimitiveValue Keyword288 = ColorParser.Parse(StringDecoder2.GetString(1580408941));

		public static readonly CssPrimitiveValue Keyword289 = ColorParser.Parse(StringDecoder2.GetString(1580408930));

		public static readonly CssPrimitiveValue Keyword290 = ColorParser.Parse(StringDecoder2.GetString(1580408945));

		public static readonly CssPrimitiveValue Keyword291 = ColorParser.Parse(StringDecoder2.GetString(1580408842));

		public static readonly CssPrimitiveValue Keyword292 = ColorParser.Parse(StringDecoder2.GetString(1580408862));

		public static readonly CssPrimitiveValue Keyword293 = ColorParser.Parse(StringDecoder2.GetString(1580726392));

		public static readonly CssPrimitiveValue Keyword294 = ColorParser.Parse(StringDecoder2.GetString(1580408878));

		public static readonly CssPrimitiveValue Keyword295 = ColorParser.Parse(StringDecoder2.GetString(1580408867));

		public static readonly CssPrimitiveValue Keyword296 = ColorParser.Parse(StringDecoder2.GetString(1580409037));

		public static readonly CssPrimitiveValue Keyword297 = ColorParser.Parse(StringDecoder2.GetString(1580409027));

		public static readonly CssPrimitiveValue Keyword298 = ColorParser.Parse(StringDecoder2.GetString(1580409043));

		public static readonly CssPrimitiveValue Keyword299 = ColorParser.Parse(StringDecoder2.GetString(1580409059));

		public static readonly CssPrimitiveValue Keyword300 = ColorParser.Parse(StringDecoder2.GetString(1580726406));

		public static readonly CssPrimitiveValue Keyword301 = ColorParser.Parse(StringDecoder2.GetString(1580409074));

		public static readonly CssPrimitiveValue Keyword302 = ColorParser.Parse(StringDecoder2.GetString(1580408984));

		public static readonly CssPrimitiveValue Keyword303 = ColorParser.Parse(StringDecoder2.GetString(1580409004));

		public static readonly CssPrimitiveValue Keyword304 = ColorParser.Parse(StringDecoder2.GetString(1580408994));

		public static readonly CssPrimitiveValue Keyword305 = ColorParser.Parse(StringDecoder2.GetString(1580409673));

		public static readonly CssPrimitiveValue Keyword306 = ColorParser.Parse(StringDecoder2.GetString(1580409685));

		public static readonly CssPrimitiveValue Keyword307 = ColorParser.Parse(StringDecoder2.GetString(1580409706));

		public static readonly CssPrimitiveValue Keyword308 = ColorParser.Parse(StringDecoder2.GetString(1580718625));

		public static readonly CssPrimitiveValue Keyword309 = ColorParser.Parse(StringDecoder2.GetString(1580668665));

		public static readonly CssPrimitiveValue Keyword310 = ColorParser.Parse(StringDecoder2.GetString(1580409614));

		public static readonly CssPrimitiveValue Keyword311 = ColorParser.Parse(StringDecoder2.GetString(1580409629));

		public static readonly CssPrimitiveValue Keyword312 = ColorParser.Parse(StringDecoder2.GetString(1580409644));

		public static readonly CssPrimitiveValue Keyword313 = ColorParser.Parse(StringDecoder2.GetString(1580409663));

		public static readonly CssPrimitiveValue Keyword314 = ColorParser.Parse(StringDecoder2.GetString(1580409793));

		public static readonly CssPrimitiveValue Keyword315 = ColorParser.Parse(StringDecoder2.GetString(1580409836));

		public static readonly CssPrimitiveValue Keyword316 = ColorParser.Parse(StringDecoder2.GetString(1580409844));

		public static readonly CssPrimitiveValue Keyword317 = ColorParser.Parse(StringDecoder2.GetString(1580409757));

		/// <summary>
		/// Parsed from 1580674625, the first id compared in KeyChecks.IsReservedKey. Changing the
		/// id here without changing it there breaks the link between this field and that reserved
		/// key.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword318 = ColorParser.Parse(StringDecoder2.GetString(1580674625));

		/// <summary>
		/// Parsed from 1580716898, the second id in IsReservedKey, so this field and that reserved
		/// key share a text.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword319 = ColorParser.Parse(StringDecoder2.GetString(1580716898));

		public static readonly CssPrimitiveValue Keyword320 = ColorParser.Parse(StringDecoder2.GetString(1580409773));

		public static readonly CssPrimitiveValue Keyword321 = ColorParser.Parse(StringDecoder2.GetString(1580409787));

		public static readonly CssPrimitiveValue Keyword322 = ColorParser.Parse(StringDecoder2.GetString(1580448251));

		public static readonly CssPrimitiveValue Keyword323 = ColorParser.Parse(StringDecoder2.GetString(1580451763));

		public static readonly CssPrimitiveValue Keyword324 = ColorParser.Parse(StringDecoder2.GetString(1580451746));

		public static readonly CssPrimitiveValue Keyword325 = ColorParser.Parse(StringDecoder2.GetString(1580596178));

		public static readonly CssPrimitiveValue Keyword326 = ColorParser.Parse(StringDecoder2.GetString(1580596187));

		public static readonly CssPrimitiveValue Keyword327 = ColorParser.Parse(StringDecoder2.GetString(1580596160));

		public static readonly CssPrimitiveValue Keyword328 = ColorParser.Parse(StringDecoder2.GetString(1580409420));

		public static readonly CssPrimitiveValue Keyword329 = ColorParser.Parse(StringDecoder2.GetString(1580409415));

		public static readonly CssPrimitiveValue Keyword330 = ColorParser.Parse(StringDecoder2.GetString(1580409438));

		public static readonly CssPrimitiveValue Keyword331 = ColorParser.Parse(StringDecoder2.GetString(1580409453));

		public static readonly CssPrimitiveValue Keyword332 = ColorParser.Parse(StringDecoder2.GetString(1580409441));

		public static readonly CssPrimitiveValue Keyword333 = ColorParser.Parse(StringDecoder2.GetString(1580719449));

		public static readonly CssPrimitiveValue Keyword334 = ColorParser.Parse(StringDecoder2.GetString(1580409460));

		public static readonly CssPrimitiveValue Keyword335 = ColorParser.Parse(StringDecoder2.GetString(1580409352));

		public static readonly CssPrimitiveValue Keyword336 = ColorParser.Parse(StringDecoder2.GetString(1580671650));

		public static readonly CssPrimitiveValue Keyword337 = ColorParser.Parse(StringDecoder2.GetString(1580449541));

		public static readonly CssPrimitiveValue Keyword338 = ColorParser.Parse(StringDecoder2.GetString(1580409372));

		public static readonly CssPrimitiveValue Keyword339 = ColorParser.Parse(StringDecoder2.GetString(1580409391));

		public static readonly CssPrimitiveValue Keyword340 = ColorParser.Parse(StringDecoder2.GetString(1580409400));

		public static readonly CssPrimitiveValue Keyword341 = ColorParser.Parse(StringDecoder2.GetString(1580409541));

		public static readonly CssPrimitiveValue Keyword342 = ColorParser.Parse(StringDecoder2.GetString(1580409563));

		public static readonly CssPrimitiveValue Keyword343 = ColorParser.Parse(StringDecoder2.GetString(1580409577));

		public static readonly CssPrimitiveValue Keyword344 = ColorParser.Parse(StringDecoder2.GetString(1580409599));

		public static readonly CssPrimitiveValue Keyword345 = ColorParser.Parse(StringDecoder2.GetString(1580409587));

		public static readonly CssPrimitiveValue Keyword346 = ColorParser.Parse(StringDecoder2.GetString(1580409475));

		public static readonly CssPrimitiveValue Keyword347 = ColorParser.Parse(StringDecoder2.GetString(1580409488));

		public static readonly CssPrimitiveValue Keyword348 = ColorParser.Parse(StringDecoder2.GetString(1580409504));

		public static readonly CssPrimitiveValue Keyword349 = ColorParser.Parse(StringDecoder2.GetString(1580726158));

		public static readonly CssPrimitiveValue Keyword350 = ColorParser.Parse(StringDecoder2.GetString(1580409523));

		public static readonly CssPrimitiveValue Keyword351 = ColorParser.Parse(StringDecoder2.GetString(1580412227));

		public static readonly CssPrimitiveValue Keyword352 = ColorParser.Parse(StringDecoder2.GetString(1580412240));

		public static readonly CssPrimitiveValue Keyword353 = ColorParser.Parse(StringDecoder2.GetString(1580412285));

		public static readonly CssPrimitiveValue Keyword354 = ColorParser.Parse(StringDecoder2.GetString(1580412174));

		public static readonly CssPrimitiveValue Keyword355 = ColorParser.Parse(StringDecoder2.GetString(1580412180));

		public static readonly CssPrimitiveValue Keyword356 = ColorParser.Parse(StringDecoder2.GetString(1580412221));

		public static readonly CssPrimitiveValue Keyword357 = ColorParser.Parse(StringDecoder2.GetString(1580412356));

		public static readonly CssPrimitiveValue Keyword358 = ColorParser.Parse(StringDecoder2.GetString(1580657738));

		public static readonly CssPrimitiveValue Keyword359 = ColorParser.Parse(StringDecoder2.GetString(1580412396));

		public static readonly CssPrimitiveValue Keyword360 = ColorParser.Parse(StringDecoder2.GetString(1580412414));

		/// <summary>
		/// Its id, 1580440342, is also used by WindowKeyword and Window. This field and
		/// WindowKeyword come from two separate Parse calls on one text, so whether they are the
		/// same object depends on ColorParser.Parse.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword361 = ColorParser.Parse(StringDecoder2.GetString(1580440342));

		public static readonly CssPrimitiveValue Keyword362 = ColorParser.Parse(StringDecoder2.GetString(1580671747));

		public static readonly CssPrimitiveValue Keyword363 = ColorParser.Parse(StringDecoder2.GetString(1580412297));

		public static readonly CssPrimitiveValue Keyword364 = ColorParser.Parse(StringDecoder2.GetString(1580412317));

		public static readonly CssPrimitiveValue Keyword365 = ColorParser.Parse(StringDecoder2.GetString(1580412310));

		public static readonly CssPrimitiveValue Keyword366 = ColorParser.Parse(StringDecoder2.GetString(1580412321));

		public static readonly CssPrimitiveValue Keyword367 = ColorParser.Parse(StringDecoder2.GetString(1580412339));

		public static readonly CssPrimitiveValue Keyword368 = ColorParser.Parse(StringDecoder2.GetString(1580446265));

		public static readonly CssPrimitiveValue Keyword369 = ColorParser.Parse(StringDecoder2.GetString(1580411997));

		/// <summary>
		/// Its id, 1580411990, is also used by MenuKeyword and Menu, so three fields are built from
		/// one text: two through separate Parse calls, and one from fixed bytes.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword370 = ColorParser.Parse(StringDecoder2.GetString(1580411990));

		public static readonly CssPrimitiveValue Keyword371 = ColorParser.Parse(StringDecoder2.GetString(1580412011));

		public static readonly CssPrimitiveValue Keyword372 = ColorParser.Parse(StringDecoder2.GetString(1580412021));

		public static readonly CssPrimitiveValue Keyword373 = ColorParser.Parse(StringDecoder2.GetString(1580411905));

		public static readonly CssPrimitiveValue Keyword374 = ColorParser.Parse(StringDecoder2.GetString(1580411920));

		public static readonly CssPrimitiveValue Keyword375 = ColorParser.Parse(StringDecoder2.GetString(1580411939));

		public static readonly CssPrimitiveValue Keyword376 = ColorParser.Parse(StringDecoder2.GetString(1580411952));

		public static readonly CssPrimitiveValue Keyword377 = ColorParser.Parse(StringDecoder2.GetString(1580412099));

		public static readonly CssPrimitiveValue Keyword378 = ColorParser.Parse(StringDecoder2.GetString(1580572098));

		public static readonly CssPrimitiveValue Keyword379 = ColorParser.Parse(StringDecoder2.GetString(1580412112));

		public static readonly CssPrimitiveValue Keyword380 = ColorParser.Parse(StringDecoder2.GetString(1580725538));

		public static readonly CssPrimitiveValue Keyword381 = ColorParser.Parse(StringDecoder2.GetString(1580689186));

		public static readonly CssPrimitiveValue Keyword382 = ColorParser.Parse(StringDecoder2.GetString(1580412130));

		public static readonly CssPrimitiveValue Keyword383 = ColorParser.Parse(StringDecoder2.GetString(1580412044));

		public static readonly CssPrimitiveValue Keyword384 = ColorParser.Parse(StringDecoder2.GetString(1580412059));

		public static readonly CssPrimitiveValue Keyword385 = ColorParser.Parse(StringDecoder2.GetString(1580719670));

		public static readonly CssPrimitiveValue Keyword386 = ColorParser.Parse(StringDecoder2.GetString(1580412078));

		public static readonly CssPrimitiveValue Keyword387 = ColorParser.Parse(StringDecoder2.GetString(1580412091));

		public static readonly CssPrimitiveValue Keyword388 = ColorParser.Parse(StringDecoder2.GetString(1580412743));

		public static readonly CssPrimitiveValue Keyword389 = ColorParser.Parse(StringDecoder2.GetString(1580412752));

		public static readonly CssPrimitiveValue Keyword390 = ColorParser.Parse(StringDecoder2.GetString(1580698838));

		public static readonly CssPrimitiveValue Keyword391 = ColorParser.Parse(StringDecoder2.GetString(1580412797));

		/// <summary>
		/// Last of the first numbered run. The named fields below follow the same Parse pattern,
		/// and numbering resumes at Keyword393 only after the fixed-byte colors.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword392 = ColorParser.Parse(StringDecoder2.GetString(1580412785));

		/// <summary>
		/// Starts 176 named fields, AliceBlueKeyword through TransparentKeyword, built by
		/// ColorParser.Parse. Each has a twin without the "Keyword" suffix exactly 176 declarations
		/// further down, built by CssColorValue.Create from the same id. AliceBlueKeyword and
		/// AliceBlue both use 1580679859. One text thus yields two values built apart: whatever the
		/// parser returns, and fixed bytes 240, 248, 255. Keep the ids of each pair in step when
		/// editing either one.
		/// </summary>
		public static readonly CssPrimitiveValue AliceBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580679859));

		public static readonly CssPrimitiveValue AntiqueWhiteKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682563));

		public static readonly CssPrimitiveValue AquaKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682604));

		public static readonly CssPrimitiveValue AquamarineKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682593));

		public static readonly CssPrimitiveValue AzureKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682608));

		public static readonly CssPrimitiveValue BeigeKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682500));

		public static readonly CssPrimitiveValue BisqueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682520));

		/// <summary>
		/// BlackKeyword and Black share 1580718449. Code that needs what the parser makes of the
		/// text reads this field; code that needs the bytes 0, 0, 0 set in this file reads Black.
		/// </summary>
		public static readonly CssPrimitiveValue BlackKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718449));

		public static readonly CssPrimitiveValue BlanchedAlmondKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682543));

		public static readonly CssPrimitiveValue BlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718341));

		public static readonly CssPrimitiveValue BlueVioletKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682554));

		public static readonly CssPrimitiveValue BrownKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682693));

		public static readonly CssPrimitiveValue BurlyWoodKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682713));

		public static readonly CssPrimitiveValue CadetBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682729));

		public static readonly CssPrimitiveValue ChartreuseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682745));

		public static readonly CssPrimitiveValue ChocolateKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682632));

		public static readonly CssPrimitiveValue CoralKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682648));

		public static readonly CssPrimitiveValue CornflowerBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682668));

		public static readonly CssPrimitiveValue CornsilkKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682683));

		public static readonly CssPrimitiveValue CrimsonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682312));

		/// <summary>
		/// CyanKeyword (1580682334) and AquaKeyword (1580682604) are parsed from different ids, yet
		/// their twins Cyan and Aqua carry the same bytes, 0, 255, 255.
		/// </summary>
		public static readonly CssPrimitiveValue CyanKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682334));

		public static readonly CssPrimitiveValue DarkBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682323));

		public static readonly CssPrimitiveValue DarkCyanKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682336));

		public static readonly CssPrimitiveValue DarkGoldenrodKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682353));

		/// <summary>
		/// DarkGrayKeyword (1580682269) and DarkGreyKeyword (1580682274) use different ids, so they
		/// are parsed from different texts. Their twins, DarkGray and DarkGrey, hold identical
		/// bytes 169, 169, 169. A comparison by channels sees the twins as equal; a comparison by
		/// text sees them as different.
		/// </summary>
		public static readonly CssPrimitiveValue DarkGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682269));

		public static readonly CssPrimitiveValue DarkGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682258));

		public static readonly CssPrimitiveValue DarkGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682274));

		public static readonly CssPrimitiveValue DarkKhakiKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682291));

		public static readonly CssPrimitiveValue DarkMagentaKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682435));

		public static readonly CssPrimitiveValue DarkOliveGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682477));

		public static readonly CssPrimitiveValue DarkOrangeKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682488));

		public static readonly CssPrimitiveValue DarkOrchidKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682379));

		public static readonly CssPrimitiveValue DarkRedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682394));

		public static readonly CssPrimitiveValue DarkSalmonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682408));

		public static readonly CssPrimitiveValue DarkSeaGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682427));

		public static readonly CssPrimitiveValue DarkSlateBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683076));

		public static readonly CssPrimitiveValue DarkSlateGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683088));

		public static readonly CssPrimitiveValue DarkSlateGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683132));

		public static readonly CssPrimitiveValue DarkTurquoiseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683016));

		public static readonly CssPrimitiveValue DarkVioletKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683028));

		public static readonly CssPrimitiveValue DeepPinkKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683047));

		public static readonly CssPrimitiveValue DeepSkyBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683060));

		public static readonly CssPrimitiveValue DimGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683206));

		public static readonly CssPrimitiveValue DimGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683220));

		public static readonly CssPrimitiveValue DodgerBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683242));

		public static readonly CssPrimitiveValue FirebrickKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683253));

		public static readonly CssPrimitiveValue FloralWhiteKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683141));

		public static readonly CssPrimitiveValue ForestGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683159));

		/// <summary>
		/// FuchsiaKeyword (1580683169) and MagentaKeyword (1580682886) have separate ids, while
		/// their twins Fuchsia and Magenta both carry 255, 0, 255.
		/// </summary>
		public static readonly CssPrimitiveValue FuchsiaKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683169));

		public static readonly CssPrimitiveValue GainsboroKeyword = ColorParser.Parse(StringDecoder2.GetString(1580683191));

		public static readonly CssPrimitiveValue GhostWhiteKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681996));

		public static readonly CssPrimitiveValue GoldKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682015));

		public static readonly CssPrimitiveValue GoldenrodKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682000));

		public static readonly CssPrimitiveValue GrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580719606));

		public static readonly CssPrimitiveValue GreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682037));

		public static readonly CssPrimitiveValue GreenYellowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682185));

		/// <summary>
		/// GreyKeyword uses 1580682016 and GoldKeyword uses 1580682015. Ids one apart are still
		/// unrelated texts, so no field can be derived from a neighbour's id by adding or
		/// subtracting.
		/// </summary>
		public static readonly CssPrimitiveValue GreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682016));

		public static readonly CssPrimitiveValue HoneydewKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682203));

		public static readonly CssPrimitiveValue HotPinkKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682216));

		public static readonly CssPrimitiveValue IndianRedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682238));

		public static readonly CssPrimitiveValue IndigoKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682126));

		public static readonly CssPrimitiveValue IvoryKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682141));

		public static readonly CssPrimitiveValue KhakiKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682129));

		public static readonly CssPrimitiveValue LavenderKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682149));

		public static readonly CssPrimitiveValue LavenderBlushKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682170));

		public static readonly CssPrimitiveValue LawnGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681798));

		public static readonly CssPrimitiveValue LemonChiffonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681814));

		public static readonly CssPrimitiveValue LightBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681827));

		public static readonly CssPrimitiveValue LightCoralKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681843));

		public static readonly CssPrimitiveValue LightCyanKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681730));

		public static readonly CssPrimitiveValue LightGoldenrodYellowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681746));

		public static readonly CssPrimitiveValue LightGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681783));

		public static readonly CssPrimitiveValue LightGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681927));

		public static readonly CssPrimitiveValue LightGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681942));

		public static readonly CssPrimitiveValue LightPinkKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682823));

		public static readonly CssPrimitiveValue LightSalmonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682839));

		public static readonly CssPrimitiveValue LightSeaGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682849));

		public static readonly CssPrimitiveValue LightSkyBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682765));

		public static readonly CssPrimitiveValue LightSlateGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682782));

		public static readonly CssPrimitiveValue LightSlateGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682789));

		public static readonly CssPrimitiveValue LightSteelBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682800));

		public static readonly CssPrimitiveValue LightYellowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682975));

		public static readonly CssPrimitiveValue LimeKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682985));

		public static readonly CssPrimitiveValue LimeGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682978));

		public static readonly CssPrimitiveValue LinenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682994));

		public static readonly CssPrimitiveValue MagentaKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682886));

		public static readonly CssPrimitiveValue MaroonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682900));

		public static readonly CssPrimitiveValue MediumAquamarineKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682923));

		public static readonly CssPrimitiveValue MediumBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682928));

		public static readonly CssPrimitiveValue MediumOrchidKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681539));

		public static readonly CssPrimitiveValue MediumPurpleKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681580));

		public static readonly CssPrimitiveValue MediumSeaGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681593));

		public static readonly CssPrimitiveValue MediumSlateBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681476));

		public static readonly CssPrimitiveValue MediumSpringGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681490));

		public static readonly CssPrimitiveValue MediumTurquoiseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681530));

		public static readonly CssPrimitiveValue MediumVioletRedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681664));

		public static readonly CssPrimitiveValue MidnightBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681710));

		public static readonly CssPrimitiveValue MintCreamKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681723));

		public static readonly CssPrimitiveValue MistyRoseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681611));

		public static readonly CssPrimitiveValue MoccasinKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681627));

		public static readonly CssPrimitiveValue NavajoWhiteKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681640));

		public static readonly CssPrimitiveValue NavyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681658));

		public static readonly CssPrimitiveValue OldLaceKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681295));

		public static readonly CssPrimitiveValue OliveKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681309));

		public static readonly CssPrimitiveValue OliveDrabKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681297));

		public static readonly CssPrimitiveValue OrangeKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681313));

		public static readonly CssPrimitiveValue OrangeRedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681332));

		public static readonly CssPrimitiveValue OrchidKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681220));

		public static readonly CssPrimitiveValue PaleGoldenrodKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681243));

		public static readonly CssPrimitiveValue PaleGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681255));

		public static readonly CssPrimitiveValue PaleTurquoiseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681271));

		public static readonly CssPrimitiveValue PaleVioletRedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681411));

		public static readonly CssPrimitiveValue PapayaWhipKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681455));

		public static readonly CssPrimitiveValue PeachPuffKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681470));

		public static readonly CssPrimitiveValue PeruKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681358));

		public static readonly CssPrimitiveValue PinkKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681347));

		public static readonly CssPrimitiveValue PlumKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681364));

		public static readonly CssPrimitiveValue PowderBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681385));

		public static readonly CssPrimitiveValue PurpleKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681400));

		/// <summary>
		/// RedKeyword and Red share 1580718384. Use this field for the parsed form and Red when the
		/// bytes 255, 0, 0 must be exactly those set here.
		/// </summary>
		public static readonly CssPrimitiveValue RedKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718384));

		public static readonly CssPrimitiveValue RosyBrownKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682063));

		public static readonly CssPrimitiveValue RoyalBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682079));

		public static readonly CssPrimitiveValue SaddleBrownKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682095));

		public static readonly CssPrimitiveValue SalmonKeyword = ColorParser.Parse(StringDecoder2.GetString(1580682105));

		public static readonly CssPrimitiveValue SandyBrownKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681958));

		public static readonly CssPrimitiveValue SeaGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681969));

		public static readonly CssPrimitiveValue SeaShellKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681862));

		public static readonly CssPrimitiveValue SiennaKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681879));

		public static readonly CssPrimitiveValue SilverKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681898));

		public static readonly CssPrimitiveValue SkyBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580681913));

		public static readonly CssPrimitiveValue SlateBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684623));

		public static readonly CssPrimitiveValue SlateGrayKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684639));

		public static readonly CssPrimitiveValue SlateGreyKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684655));

		public static readonly CssPrimitiveValue SnowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684671));

		public static readonly CssPrimitiveValue SpringGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684656));

		public static readonly CssPrimitiveValue SteelBlueKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684546));

		public static readonly CssPrimitiveValue TanKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684562));

		public static readonly CssPrimitiveValue TealKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684580));

		public static readonly CssPrimitiveValue ThistleKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684601));

		public static readonly CssPrimitiveValue TomatoKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684751));

		public static readonly CssPrimitiveValue TurquoiseKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684738));

		public static readonly CssPrimitiveValue VioletKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684754));

		public static readonly CssPrimitiveValue WheatKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684769));

		public static readonly CssPrimitiveValue WhiteKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718553));

		public static readonly CssPrimitiveValue WhiteSmokeKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684789));

		public static readonly CssPrimitiveValue YellowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718538));

		public static readonly CssPrimitiveValue YellowGreenKeyword = ColorParser.Parse(StringDecoder2.GetString(1580684676));

		/// <summary>
		/// Begins the named parsed fields whose twins, ActiveBorder through WindowText, carry fixed
		/// bytes written in this file. Those twins therefore never follow a desktop setting;
		/// whether the parsed fields here do depends on ColorParser.Parse.
		/// </summary>
		public static readonly CssPrimitiveValue ActiveBorderKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412682));

		public static readonly CssPrimitiveValue ActiveCaptionKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412695));

		public static readonly CssPrimitiveValue AppWorkspaceKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412707));

		public static readonly CssPrimitiveValue BackgroundKeyword = ColorParser.Parse(StringDecoder2.GetString(1580655000));

		public static readonly CssPrimitiveValue ButtonFaceKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412876));

		public static readonly CssPrimitiveValue ButtonHighlightKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412895));

		public static readonly CssPrimitiveValue ButtonShadowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412901));

		public static readonly CssPrimitiveValue ButtonTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412918));

		public static readonly CssPrimitiveValue CaptionTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412801));

		public static readonly CssPrimitiveValue GrayTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412819));

		public static readonly CssPrimitiveValue HighlightKeyword = ColorParser.Parse(StringDecoder2.GetString(1580674466));

		public static readonly CssPrimitiveValue HighlightTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412832));

		public static readonly CssPrimitiveValue InactiveBorderKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412492));

		public static readonly CssPrimitiveValue InactiveCaptionKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412507));

		public static readonly CssPrimitiveValue InactiveCaptionTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412513));

		public static readonly CssPrimitiveValue InfoBackgroundKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412427));

		public static readonly CssPrimitiveValue InfoTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412438));

		/// <summary>
		/// Parsed from 1580411990, the same id as Keyword370, so this field repeats that parse of
		/// the same text. Its twin Menu uses the id as well.
		/// </summary>
		public static readonly CssPrimitiveValue MenuKeyword = ColorParser.Parse(StringDecoder2.GetString(1580411990));

		public static readonly CssPrimitiveValue MenuTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412455));

		public static readonly CssPrimitiveValue ScrollbarKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412468));

		public static readonly CssPrimitiveValue ThreeDDarkShadowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412612));

		public static readonly CssPrimitiveValue ThreeDFaceKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412653));

		public static readonly CssPrimitiveValue ThreeDHighlightKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412668));

		public static readonly CssPrimitiveValue ThreeDLightShadowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412554));

		public static readonly CssPrimitiveValue ThreeDShadowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412562));

		/// <summary>
		/// Shares 1580440342 with Keyword361 and with its twin Window. Changing it here alone
		/// breaks the link to both.
		/// </summary>
		public static readonly CssPrimitiveValue WindowKeyword = ColorParser.Parse(StringDecoder2.GetString(1580440342));

		public static readonly CssPrimitiveValue WindowFrameKeyword = ColorParser.Parse(StringDecoder2.GetString(1580412607));

		public static readonly CssPrimitiveValue WindowTextKeyword = ColorParser.Parse(StringDecoder2.GetString(1580411209));

		/// <summary>
		/// Last of the named parsed fields. Its twin, Transparent, is the only field below built
		/// with the five-argument CssColorValue.Create.
		/// </summary>
		public static readonly CssPrimitiveValue TransparentKeyword = ColorParser.Parse(StringDecoder2.GetString(1580718173));

		/// <summary>
		/// Starts the 176 fixed-byte twins. CssColorValue.Create gets three channel bytes plus the
		/// name text, here 240, 248 and byte.MaxValue (255) with the text for 1580679859. Nothing
		/// is parsed, so these values do not depend on how ColorParser.Parse reads the text; only
		/// GetString and Create run.
		/// </summary>
		public static readonly CssPrimitiveValue AliceBlue = CssColorValue.Create((byte)240, (byte)248, byte.MaxValue, StringDecoder2.GetString(1580679859));

		/// <summary>
		/// Each channel literal is cast with (byte). These are constant conversions, so a value
		/// outside 0 to 255, such as (byte)256, is a compile-time error rather than a silent wrap.
		/// byte.MaxValue is the constant 255.
		/// </summary>
		public static readonly CssPrimitiveValue AntiqueWhite = CssColorValue.Create((byte)250, (byte)235, (byte)215, StringDecoder2.GetString(1580682563));

		/// <summary>
		/// Aqua and Cyan share the bytes 0, 255, 255 but keep separate ids. They are two objects
		/// that differ only in name text, and whether they compare equal depends on whether
		/// CssColorValue compares channels or text.
		/// </summary>
		public static readonly CssPrimitiveValue Aqua = CssColorValue.Create((byte)0, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580682604));

		public static readonly CssPrimitiveValue Aquamarine = CssColorValue.Create((byte)127, byte.MaxValue, (byte)212, StringDecoder2.GetString(1580682593));

		public static readonly CssPrimitiveValue Azure = CssColorValue.Create((byte)240, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580682608));

		public static readonly CssPrimitiveValue Beige = CssColorValue.Create((byte)245, (byte)245, (byte)220, StringDecoder2.GetString(1580682500));

		public static readonly CssPrimitiveValue Bisque = CssColorValue.Create(byte.MaxValue, (byte)228, (byte)196, StringDecoder2.GetString(1580682520));

		/// <summary>
		/// All three bytes are 0. Background, ButtonText, CaptionText, InfoText, MenuText and
		/// WindowText below use the same three zeros under other ids, so mapping bytes back to a
		/// field cannot tell them apart from Black.
		/// </summary>
		public static readonly CssPrimitiveValue Black = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580718449));

		public static readonly CssPrimitiveValue BlanchedAlmond = CssColorValue.Create(byte.MaxValue, (byte)235, (byte)205, StringDecoder2.GetString(1580682543));

		public static readonly CssPrimitiveValue Blue = CssColorValue.Create((byte)0, (byte)0, byte.MaxValue, StringDecoder2.GetString(1580718341));

		public static readonly CssPrimitiveValue BlueViolet = CssColorValue.Create((byte)138, (byte)43, (byte)226, StringDecoder2.GetString(1580682554));

		public static readonly CssPrimitiveValue Brown = CssColorValue.Create((byte)165, (byte)42, (byte)42, StringDecoder2.GetString(1580682693));

		public static readonly CssPrimitiveValue BurlyWood = CssColorValue.Create((byte)222, (byte)184, (byte)135, StringDecoder2.GetString(1580682713));

		public static readonly CssPrimitiveValue CadetBlue = CssColorValue.Create((byte)95, (byte)158, (byte)160, StringDecoder2.GetString(1580682729));

		public static readonly CssPrimitiveValue Chartreuse = CssColorValue.Create((byte)127, byte.MaxValue, (byte)0, StringDecoder2.GetString(1580682745));

		public static readonly CssPrimitiveValue Chocolate = CssColorValue.Create((byte)210, (byte)105, (byte)30, StringDecoder2.GetString(1580682632));

		public static readonly CssPrimitiveValue Coral = CssColorValue.Create(byte.MaxValue, (byte)127, (byte)80, StringDecoder2.GetString(1580682648));

		public static readonly CssPrimitiveValue CornflowerBlue = CssColorValue.Create((byte)100, (byte)149, (byte)237, StringDecoder2.GetString(1580682668));

		public static readonly CssPrimitiveValue Cornsilk = CssColorValue.Create(byte.MaxValue, (byte)248, (byte)220, StringDecoder2.GetString(1580682683));

		public static readonly CssPrimitiveValue Crimson = CssColorValue.Create((byte)220, (byte)20, (byte)60, StringDecoder2.GetString(1580682312));

		public static readonly CssPrimitiveValue Cyan = CssColorValue.Create((byte)0, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580682334));

		public static readonly CssPrimitiveValue DarkBlue = CssColorValue.Create((byte)0, (byte)0, (byte)139, StringDecoder2.GetString(1580682323));

		public static readonly CssPrimitiveValue DarkCyan = CssColorValue.Create((byte)0, (byte)139, (byte)139, StringDecoder2.GetString(1580682336));

		public static readonly CssPrimitiveValue DarkGoldenrod = CssColorValue.Create((byte)184, (byte)134, (byte)11, StringDecoder2.GetString(1580682353));

		/// <summary>
		/// DarkGray and DarkGrey repeat 169, 169, 169. The same doubling holds for Gray/Grey at
		/// 128, DimGray/DimGrey at 105, LightGray/LightGrey at 211 and the three Slate pairs.
		/// Editing one spelling's bytes without the other makes the two drift apart.
		/// </summary>
		public static readonly CssPrimitiveValue DarkGray = CssColorValue.Create((byte)169, (byte)169, (byte)169, StringDecoder2.GetString(1580682269));

		public static readonly CssPrimitiveValue DarkGreen = CssColorValue.Create((byte)0, (byte)100, (byte)0, StringDecoder2.GetString(1580682258));

		public static readonly CssPrimitiveValue DarkGrey = CssColorValue.Create((byte)169, (byte)169, (byte)169, StringDecoder2.GetString(1580682274));

		public static readonly CssPrimitiveValue DarkKhaki = CssColorValue.Create((byte)189, (byte)183, (byte)107, StringDecoder2.GetString(1580682291));

		public static readonly CssPrimitiveValue DarkMagenta = CssColorValue.Create((byte)139, (byte)0, (byte)139, StringDecoder2.GetString(1580682435));

		public static readonly CssPrimitiveValue DarkOliveGreen = CssColorValue.Create((byte)85, (byte)107, (byte)47, StringDecoder2.GetString(1580682477));

		public static readonly CssPrimitiveValue DarkOrange = CssColorValue.Create(byte.MaxValue, (byte)140, (byte)0, StringDecoder2.GetString(1580682488));

		public static readonly CssPrimitiveValue DarkOrchid = CssColorValue.Create((byte)153, (byte)50, (byte)204, StringDecoder2.GetString(1580682379));

		public static readonly CssPrimitiveValue DarkRed = CssColorValue.Create((byte)139, (byte)0, (byte)0, StringDecoder2.GetString(1580682394));

		public static readonly CssPrimitiveValue DarkSalmon = CssColorValue.Create((byte)233, (byte)150, (byte)122, StringDecoder2.GetString(1580682408));

		public static readonly CssPrimitiveValue DarkSeaGreen = CssColorValue.Create((byte)143, (byte)188, (byte)143, StringDecoder2.GetString(1580682427));

		public static readonly CssPrimitiveValue DarkSlateBlue = CssColorValue.Create((byte)72, (byte)61, (byte)139, StringDecoder2.GetString(1580683076));

		public static readonly CssPrimitiveValue DarkSlateGray = CssColorValue.Create((byte)47, (byte)79, (byte)79, StringDecoder2.GetString(1580683088));

		public static readonly CssPrimitiveValue DarkSlateGrey = CssColorValue.Create((byte)47, (byte)79, (byte)79, StringDecoder2.GetString(1580683132));

		public static readonly CssPrimitiveValue DarkTurquoise = CssColorValue.Create((byte)0, (byte)206, (byte)209, StringDecoder2.GetString(1580683016));

		public static readonly CssPrimitiveValue DarkViolet = CssColorValue.Create((byte)148, (byte)0, (byte)211, StringDecoder2.GetString(1580683028));

		public static readonly CssPrimitiveValue DeepPink = CssColorValue.Create(byte.MaxValue, (byte)20, (byte)147, StringDecoder2.GetString(1580683047));

		public static readonly CssPrimitiveValue DeepSkyBlue = CssColorValue.Create((byte)0, (byte)191, byte.MaxValue, StringDecoder2.GetString(1580683060));

		public static readonly CssPrimitiveValue DimGray = CssColorValue.Create((byte)105, (byte)105, (byte)105, StringDecoder2.GetString(1580683206));

		public static readonly CssPrimitiveValue DimGrey = CssColorValue.Create((byte)105, (byte)105, (byte)105, StringDecoder2.GetString(1580683220));

		public static readonly CssPrimitiveValue DodgerBlue = CssColorValue.Create((byte)30, (byte)144, byte.MaxValue, StringDecoder2.GetString(1580683242));

		public static readonly CssPrimitiveValue Firebrick = CssColorValue.Create((byte)178, (byte)34, (byte)34, StringDecoder2.GetString(1580683253));

		public static readonly CssPrimitiveValue FloralWhite = CssColorValue.Create(byte.MaxValue, (byte)250, (byte)240, StringDecoder2.GetString(1580683141));

		public static readonly CssPrimitiveValue ForestGreen = CssColorValue.Create((byte)34, (byte)139, (byte)34, StringDecoder2.GetString(1580683159));

		/// <summary>
		/// Fuchsia and Magenta both hold 255, 0, 255 under ids 1580683169 and 1580682886.
		/// </summary>
		public static readonly CssPrimitiveValue Fuchsia = CssColorValue.Create(byte.MaxValue, (byte)0, byte.MaxValue, StringDecoder2.GetString(1580683169));

		public static readonly CssPrimitiveValue Gainsboro = CssColorValue.Create((byte)220, (byte)220, (byte)220, StringDecoder2.GetString(1580683191));

		public static readonly CssPrimitiveValue GhostWhite = CssColorValue.Create((byte)248, (byte)248, byte.MaxValue, StringDecoder2.GetString(1580681996));

		public static readonly CssPrimitiveValue Gold = CssColorValue.Create(byte.MaxValue, (byte)215, (byte)0, StringDecoder2.GetString(1580682015));

		public static readonly CssPrimitiveValue Goldenrod = CssColorValue.Create((byte)218, (byte)165, (byte)32, StringDecoder2.GetString(1580682000));

		public static readonly CssPrimitiveValue Gray = CssColorValue.Create((byte)128, (byte)128, (byte)128, StringDecoder2.GetString(1580719606));

		/// <summary>
		/// Green is 0, 128, 0, while Lime is 0, 255, 0. A caller wanting the second byte at 255
		/// with the others at 0 reads Lime, not Green.
		/// </summary>
		public static readonly CssPrimitiveValue Green = CssColorValue.Create((byte)0, (byte)128, (byte)0, StringDecoder2.GetString(1580682037));

		public static readonly CssPrimitiveValue GreenYellow = CssColorValue.Create((byte)173, byte.MaxValue, (byte)47, StringDecoder2.GetString(1580682185));

		public static readonly CssPrimitiveValue Grey = CssColorValue.Create((byte)128, (byte)128, (byte)128, StringDecoder2.GetString(1580682016));

		public static readonly CssPrimitiveValue Honeydew = CssColorValue.Create((byte)240, byte.MaxValue, (byte)240, StringDecoder2.GetString(1580682203));

		public static readonly CssPrimitiveValue HotPink = CssColorValue.Create(byte.MaxValue, (byte)105, (byte)180, StringDecoder2.GetString(1580682216));

		public static readonly CssPrimitiveValue IndianRed = CssColorValue.Create((byte)205, (byte)92, (byte)92, StringDecoder2.GetString(1580682238));

		public static readonly CssPrimitiveValue Indigo = CssColorValue.Create((byte)75, (byte)0, (byte)130, StringDecoder2.GetString(1580682126));

		public static readonly CssPrimitiveValue Ivory = CssColorValue.Create(byte.MaxValue, byte.MaxValue, (byte)240, StringDecoder2.GetString(1580682141));

		public static readonly CssPrimitiveValue Khaki = CssColorValue.Create((byte)240, (byte)230, (byte)140, StringDecoder2.GetString(1580682129));

		public static readonly CssPrimitiveValue Lavender = CssColorValue.Create((byte)230, (byte)230, (byte)250, StringDecoder2.GetString(1580682149));

		public static readonly CssPrimitiveValue LavenderBlush = CssColorValue.Create(byte.MaxValue, (byte)240, (byte)245, StringDecoder2.GetString(1580682170));

		public static readonly CssPrimitiveValue LawnGreen = CssColorValue.Create((byte)124, (byte)252, (byte)0, StringDecoder2.GetString(1580681798));

		public static readonly CssPrimitiveValue LemonChiffon = CssColorValue.Create(byte.MaxValue, (byte)250, (byte)205, StringDecoder2.GetString(1580681814));

		public static readonly CssPrimitiveValue LightBlue = CssColorValue.Create((byte)173, (byte)216, (byte)230, StringDecoder2.GetString(1580681827));

		public static readonly CssPrimitiveValue LightCoral = CssColorValue.Create((byte)240, (byte)128, (byte)128, StringDecoder2.GetString(1580681843));

		public static readonly CssPrimitiveValue LightCyan = CssColorValue.Create((byte)224, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580681730));

		public static readonly CssPrimitiveValue LightGoldenrodYellow = CssColorValue.Create((byte)250, (byte)250, (byte)210, StringDecoder2.GetString(1580681746));

		public static readonly CssPrimitiveValue LightGray = CssColorValue.Create((byte)211, (byte)211, (byte)211, StringDecoder2.GetString(1580681783));

		public static readonly CssPrimitiveValue LightGreen = CssColorValue.Create((byte)144, (byte)238, (byte)144, StringDecoder2.GetString(1580681927));

		public static readonly CssPrimitiveValue LightGrey = CssColorValue.Create((byte)211, (byte)211, (byte)211, StringDecoder2.GetString(1580681942));

		public static readonly CssPrimitiveValue LightPink = CssColorValue.Create(byte.MaxValue, (byte)182, (byte)193, StringDecoder2.GetString(1580682823));

		public static readonly CssPrimitiveValue LightSalmon = CssColorValue.Create(byte.MaxValue, (byte)160, (byte)122, StringDecoder2.GetString(1580682839));

		public static readonly CssPrimitiveValue LightSeaGreen = CssColorValue.Create((byte)32, (byte)178, (byte)170, StringDecoder2.GetString(1580682849));

		public static readonly CssPrimitiveValue LightSkyBlue = CssColorValue.Create((byte)135, (byte)206, (byte)250, StringDecoder2.GetString(1580682765));

		public static readonly CssPrimitiveValue LightSlateGray = CssColorValue.Create((byte)119, (byte)136, (byte)153, StringDecoder2.GetString(1580682782));

		public static readonly CssPrimitiveValue LightSlateGrey = CssColorValue.Create((byte)119, (byte)136, (byte)153, StringDecoder2.GetString(1580682789));

		public static readonly CssPrimitiveValue LightSteelBlue = CssColorValue.Create((byte)176, (byte)196, (byte)222, StringDecoder2.GetString(1580682800));

		public static readonly CssPrimitiveValue LightYellow = CssColorValue.Create(byte.MaxValue, byte.MaxValue, (byte)224, StringDecoder2.GetString(1580682975));

		public static readonly CssPrimitiveValue Lime = CssColorValue.Create((byte)0, byte.MaxValue, (byte)0, StringDecoder2.GetString(1580682985));

		public static readonly CssPrimitiveValue LimeGreen = CssColorValue.Create((byte)50, (byte)205, (byte)50, StringDecoder2.GetString(1580682978));

		public static readonly CssPrimitiveValue Linen = CssColorValue.Create((byte)250, (byte)240, (byte)230, StringDecoder2.GetString(1580682994));

		public static readonly CssPrimitiveValue Magenta = CssColorValue.Create(byte.MaxValue, (byte)0, byte.MaxValue, StringDecoder2.GetString(1580682886));

		public static readonly CssPrimitiveValue Maroon = CssColorValue.Create((byte)128, (byte)0, (byte)0, StringDecoder2.GetString(1580682900));

		public static readonly CssPrimitiveValue MediumAquamarine = CssColorValue.Create((byte)102, (byte)205, (byte)170, StringDecoder2.GetString(1580682923));

		public static readonly CssPrimitiveValue MediumBlue = CssColorValue.Create((byte)0, (byte)0, (byte)205, StringDecoder2.GetString(1580682928));

		public static readonly CssPrimitiveValue MediumOrchid = CssColorValue.Create((byte)186, (byte)85, (byte)211, StringDecoder2.GetString(1580681539));

		public static readonly CssPrimitiveValue MediumPurple = CssColorValue.Create((byte)147, (byte)112, (byte)219, StringDecoder2.GetString(1580681580));

		public static readonly CssPrimitiveValue MediumSeaGreen = CssColorValue.Create((byte)60, (byte)179, (byte)113, StringDecoder2.GetString(1580681593));

		public static readonly CssPrimitiveValue MediumSlateBlue = CssColorValue.Create((byte)123, (byte)104, (byte)238, StringDecoder2.GetString(1580681476));

		public static readonly CssPrimitiveValue MediumSpringGreen = CssColorValue.Create((byte)0, (byte)250, (byte)154, StringDecoder2.GetString(1580681490));

		public static readonly CssPrimitiveValue MediumTurquoise = CssColorValue.Create((byte)72, (byte)209, (byte)204, StringDecoder2.GetString(1580681530));

		public static readonly CssPrimitiveValue MediumVioletRed = CssColorValue.Create((byte)199, (byte)21, (byte)133, StringDecoder2.GetString(1580681664));

		public static readonly CssPrimitiveValue MidnightBlue = CssColorValue.Create((byte)25, (byte)25, (byte)112, StringDecoder2.GetString(1580681710));

		public static readonly CssPrimitiveValue MintCream = CssColorValue.Create((byte)245, byte.MaxValue, (byte)250, StringDecoder2.GetString(1580681723));

		public static readonly CssPrimitiveValue MistyRose = CssColorValue.Create(byte.MaxValue, (byte)228, (byte)225, StringDecoder2.GetString(1580681611));

		public static readonly CssPrimitiveValue Moccasin = CssColorValue.Create(byte.MaxValue, (byte)228, (byte)181, StringDecoder2.GetString(1580681627));

		public static readonly CssPrimitiveValue NavajoWhite = CssColorValue.Create(byte.MaxValue, (byte)222, (byte)173, StringDecoder2.GetString(1580681640));

		public static readonly CssPrimitiveValue Navy = CssColorValue.Create((byte)0, (byte)0, (byte)128, StringDecoder2.GetString(1580681658));

		public static readonly CssPrimitiveValue OldLace = CssColorValue.Create((byte)253, (byte)245, (byte)230, StringDecoder2.GetString(1580681295));

		public static readonly CssPrimitiveValue Olive = CssColorValue.Create((byte)128, (byte)128, (byte)0, StringDecoder2.GetString(1580681309));

		public static readonly CssPrimitiveValue OliveDrab = CssColorValue.Create((byte)107, (byte)142, (byte)35, StringDecoder2.GetString(1580681297));

		public static readonly CssPrimitiveValue Orange = CssColorValue.Create(byte.MaxValue, (byte)165, (byte)0, StringDecoder2.GetString(1580681313));

		public static readonly CssPrimitiveValue OrangeRed = CssColorValue.Create(byte.MaxValue, (byte)69, (byte)0, StringDecoder2.GetString(1580681332));

		public static readonly CssPrimitiveValue Orchid = CssColorValue.Create((byte)218, (byte)112, (byte)214, StringDecoder2.GetString(1580681220));

		public static readonly CssPrimitiveValue PaleGoldenrod = CssColorValue.Create((byte)238, (byte)232, (byte)170, StringDecoder2.GetString(1580681243));

		public static readonly CssPrimitiveValue PaleGreen = CssColorValue.Create((byte)152, (byte)251, (byte)152, StringDecoder2.GetString(1580681255));

		public static readonly CssPrimitiveValue PaleTurquoise = CssColorValue.Create((byte)175, (byte)238, (byte)238, StringDecoder2.GetString(1580681271));

		public static readonly CssPrimitiveValue PaleVioletRed = CssColorValue.Create((byte)219, (byte)112, (byte)147, StringDecoder2.GetString(1580681411));

		public static readonly CssPrimitiveValue PapayaWhip = CssColorValue.Create(byte.MaxValue, (byte)239, (byte)213, StringDecoder2.GetString(1580681455));

		public static readonly CssPrimitiveValue PeachPuff = CssColorValue.Create(byte.MaxValue, (byte)218, (byte)185, StringDecoder2.GetString(1580681470));

		public static readonly CssPrimitiveValue Peru = CssColorValue.Create((byte)205, (byte)133, (byte)63, StringDecoder2.GetString(1580681358));

		public static readonly CssPrimitiveValue Pink = CssColorValue.Create(byte.MaxValue, (byte)192, (byte)203, StringDecoder2.GetString(1580681347));

		public static readonly CssPrimitiveValue Plum = CssColorValue.Create((byte)221, (byte)160, (byte)221, StringDecoder2.GetString(1580681364));

		public static readonly CssPrimitiveValue PowderBlue = CssColorValue.Create((byte)176, (byte)224, (byte)230, StringDecoder2.GetString(1580681385));

		public static readonly CssPrimitiveValue Purple = CssColorValue.Create((byte)128, (byte)0, (byte)128, StringDecoder2.GetString(1580681400));

		public static readonly CssPrimitiveValue Red = CssColorValue.Create(byte.MaxValue, (byte)0, (byte)0, StringDecoder2.GetString(1580718384));

		public static readonly CssPrimitiveValue RosyBrown = CssColorValue.Create((byte)188, (byte)143, (byte)143, StringDecoder2.GetString(1580682063));

		public static readonly CssPrimitiveValue RoyalBlue = CssColorValue.Create((byte)65, (byte)105, (byte)225, StringDecoder2.GetString(1580682079));

		public static readonly CssPrimitiveValue SaddleBrown = CssColorValue.Create((byte)139, (byte)69, (byte)19, StringDecoder2.GetString(1580682095));

		public static readonly CssPrimitiveValue Salmon = CssColorValue.Create((byte)250, (byte)128, (byte)114, StringDecoder2.GetString(1580682105));

		public static readonly CssPrimitiveValue SandyBrown = CssColorValue.Create((byte)244, (byte)164, (byte)96, StringDecoder2.GetString(1580681958));

		public static readonly CssPrimitiveValue SeaGreen = CssColorValue.Create((byte)46, (byte)139, (byte)87, StringDecoder2.GetString(1580681969));

		public static readonly CssPrimitiveValue SeaShell = CssColorValue.Create(byte.MaxValue, (byte)245, (byte)238, StringDecoder2.GetString(1580681862));

		public static readonly CssPrimitiveValue Sienna = CssColorValue.Create((byte)160, (byte)82, (byte)45, StringDecoder2.GetString(1580681879));

		public static readonly CssPrimitiveValue Silver = CssColorValue.Create((byte)192, (byte)192, (byte)192, StringDecoder2.GetString(1580681898));

		public static readonly CssPrimitiveValue SkyBlue = CssColorValue.Create((byte)135, (byte)206, (byte)235, StringDecoder2.GetString(1580681913));

		public static readonly CssPrimitiveValue SlateBlue = CssColorValue.Create((byte)106, (byte)90, (byte)205, StringDecoder2.GetString(1580684623));

		public static readonly CssPrimitiveValue SlateGray = CssColorValue.Create((byte)112, (byte)128, (byte)144, StringDecoder2.GetString(1580684639));

		public static readonly CssPrimitiveValue SlateGrey = CssColorValue.Create((byte)112, (byte)128, (byte)144, StringDecoder2.GetString(1580684655));

		public static readonly CssPrimitiveValue Snow = CssColorValue.Create(byte.MaxValue, (byte)250, (byte)250, StringDecoder2.GetString(1580684671));

		public static readonly CssPrimitiveValue SpringGreen = CssColorValue.Create((byte)0, byte.MaxValue, (byte)127, StringDecoder2.GetString(1580684656));

		public static readonly CssPrimitiveValue SteelBlue = CssColorValue.Create((byte)70, (byte)130, (byte)180, StringDecoder2.GetString(1580684546));

		public static readonly CssPrimitiveValue Tan = CssColorValue.Create((byte)210, (byte)180, (byte)140, StringDecoder2.GetString(1580684562));

		public static readonly CssPrimitiveValue Teal = CssColorValue.Create((byte)0, (byte)128, (byte)128, StringDecoder2.GetString(1580684580));

		public static readonly CssPrimitiveValue Thistle = CssColorValue.Create((byte)216, (byte)191, (byte)216, StringDecoder2.GetString(1580684601));

		public static readonly CssPrimitiveValue Tomato = CssColorValue.Create(byte.MaxValue, (byte)99, (byte)71, StringDecoder2.GetString(1580684751));

		public static readonly CssPrimitiveValue Turquoise = CssColorValue.Create((byte)64, (byte)224, (byte)208, StringDecoder2.GetString(1580684738));

		public static readonly CssPrimitiveValue Violet = CssColorValue.Create((byte)238, (byte)130, (byte)238, StringDecoder2.GetString(1580684754));

		public static readonly CssPrimitiveValue Wheat = CssColorValue.Create((byte)245, (byte)222, (byte)179, StringDecoder2.GetString(1580684769));

		/// <summary>
		/// All three bytes are 255. ButtonHighlight, HighlightText, ThreeDHighlight and Window
		/// below repeat these bytes under their own ids.
		/// </summary>
		public static readonly CssPrimitiveValue White = CssColorValue.Create(byte.MaxValue, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580718553));

		public static readonly CssPrimitiveValue WhiteSmoke = CssColorValue.Create((byte)245, (byte)245, (byte)245, StringDecoder2.GetString(1580684789));

		public static readonly CssPrimitiveValue Yellow = CssColorValue.Create(byte.MaxValue, byte.MaxValue, (byte)0, StringDecoder2.GetString(1580718538));

		public static readonly CssPrimitiveValue YellowGreen = CssColorValue.Create((byte)154, (byte)205, (byte)50, StringDecoder2.GetString(1580684676));

		/// <summary>
		/// First fixed-byte twin of the ActiveBorderKeyword group: 180, 180, 180. Like the rest of
		/// the group, the bytes come from these literals on every run.
		/// </summary>
		public static readonly CssPrimitiveValue ActiveBorder = CssColorValue.Create((byte)180, (byte)180, (byte)180, StringDecoder2.GetString(1580412682));

		public static readonly CssPrimitiveValue ActiveCaption = CssColorValue.Create((byte)153, (byte)180, (byte)209, StringDecoder2.GetString(1580412695));

		public static readonly CssPrimitiveValue AppWorkspace = CssColorValue.Create((byte)171, (byte)171, (byte)171, StringDecoder2.GetString(1580412707));

		/// <summary>
		/// 0, 0, 0, the same bytes as Black. Its id, 1580655000, differs from Black's 1580718449,
		/// so it is a separate object with a different name text.
		/// </summary>
		public static readonly CssPrimitiveValue Background = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580655000));

		/// <summary>
		/// 240, 240, 240, shared by Menu and ThreeDFace. ButtonShadow and ThreeDShadow likewise
		/// share 160, 160, 160.
		/// </summary>
		public static readonly CssPrimitiveValue ButtonFace = CssColorValue.Create((byte)240, (byte)240, (byte)240, StringDecoder2.GetString(1580412876));

		public static readonly CssPrimitiveValue ButtonHighlight = CssColorValue.Create(byte.MaxValue, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580412895));

		public static readonly CssPrimitiveValue ButtonShadow = CssColorValue.Create((byte)160, (byte)160, (byte)160, StringDecoder2.GetString(1580412901));

		public static readonly CssPrimitiveValue ButtonText = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580412918));

		public static readonly CssPrimitiveValue CaptionText = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580412801));

		public static readonly CssPrimitiveValue GrayText = CssColorValue.Create((byte)109, (byte)109, (byte)109, StringDecoder2.GetString(1580412819));

		public static readonly CssPrimitiveValue Highlight = CssColorValue.Create((byte)51, (byte)153, byte.MaxValue, StringDecoder2.GetString(1580674466));

		public static readonly CssPrimitiveValue HighlightText = CssColorValue.Create(byte.MaxValue, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580412832));

		public static readonly CssPrimitiveValue InactiveBorder = CssColorValue.Create((byte)244, (byte)247, (byte)252, StringDecoder2.GetString(1580412492));

		public static readonly CssPrimitiveValue InactiveCaption = CssColorValue.Create((byte)191, (byte)205, (byte)219, StringDecoder2.GetString(1580412507));

		public static readonly CssPrimitiveValue InactiveCaptionText = CssColorValue.Create((byte)67, (byte)78, (byte)84, StringDecoder2.GetString(1580412513));

		public static readonly CssPrimitiveValue InfoBackground = CssColorValue.Create(byte.MaxValue, byte.MaxValue, (byte)225, StringDecoder2.GetString(1580412427));

		public static readonly CssPrimitiveValue InfoText = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580412438));

		/// <summary>
		/// Uses 1580411990, the id shared with MenuKeyword and Keyword370. Of the three, this is
		/// the only one whose bytes, 240, 240, 240, are fixed here rather than left to the parser.
		/// </summary>
		public static readonly CssPrimitiveValue Menu = CssColorValue.Create((byte)240, (byte)240, (byte)240, StringDecoder2.GetString(1580411990));

		public static readonly CssPrimitiveValue MenuText = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580412455));

		public static readonly CssPrimitiveValue Scrollbar = CssColorValue.Create((byte)200, (byte)200, (byte)200, StringDecoder2.GetString(1580412468));

		/// <summary>
		/// 105, 105, 105, the same bytes as DimGray and DimGrey above.
		/// </summary>
		public static readonly CssPrimitiveValue ThreeDDarkShadow = CssColorValue.Create((byte)105, (byte)105, (byte)105, StringDecoder2.GetString(1580412612));

		public static readonly CssPrimitiveValue ThreeDFace = CssColorValue.Create((byte)240, (byte)240, (byte)240, StringDecoder2.GetString(1580412653));

		public static readonly CssPrimitiveValue ThreeDHighlight = CssColorValue.Create(byte.MaxValue, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580412668));

		public static readonly CssPrimitiveValue ThreeDLightShadow = CssColorValue.Create((byte)227, (byte)227, (byte)227, StringDecoder2.GetString(1580412554));

		public static readonly CssPrimitiveValue ThreeDShadow = CssColorValue.Create((byte)160, (byte)160, (byte)160, StringDecoder2.GetString(1580412562));

		/// <summary>
		/// Id 1580440342 is shared with WindowKeyword and Keyword361, so three fields come from one
		/// text. Two come from separate ColorParser.Parse calls; this one has fixed bytes 255, 255,
		/// 255.
		/// </summary>
		public static readonly CssPrimitiveValue Window = CssColorValue.Create(byte.MaxValue, byte.MaxValue, byte.MaxValue, StringDecoder2.GetString(1580440342));

		public static readonly CssPrimitiveValue WindowFrame = CssColorValue.Create((byte)100, (byte)100, (byte)100, StringDecoder2.GetString(1580412607));

		public static readonly CssPrimitiveValue WindowText = CssColorValue.Create((byte)0, (byte)0, (byte)0, StringDecoder2.GetString(1580411209));

		/// <summary>
		/// Unlike every other fixed-byte color, this uses the five-argument Create, with a fourth
		/// byte of 255 after 0, 255, 255. The first three bytes match Aqua and Cyan, so what sets
		/// Transparent apart from them rests on that extra byte and on how CssColorValue.Create
		/// uses it.
		/// </summary>
		public static readonly CssPrimitiveValue Transparent = CssColorValue.Create((byte)0, byte.MaxValue, byte.MaxValue, (byte)255, StringDecoder2.GetString(1580718173));

		/// <summary>
		/// Numbering resumes here. Keyword393 to Keyword422, thirty fields, use the same Parse
		/// pattern as Keyword1 to Keyword392 but are declared last, so they are initialized after
		/// every fixed-byte color. Their initializers may read any field above, but no field above
		/// may read them.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword393 = ColorParser.Parse(StringDecoder2.GetString(1580411224));

		public static readonly CssPrimitiveValue Keyword394 = ColorParser.Parse(StringDecoder2.GetString(1580411237));

		public static readonly CssPrimitiveValue Keyword395 = ColorParser.Parse(StringDecoder2.GetString(1580457336));

		public static readonly CssPrimitiveValue Keyword396 = ColorParser.Parse(StringDecoder2.GetString(1580457322));

		public static readonly CssPrimitiveValue Keyword397 = ColorParser.Parse(StringDecoder2.GetString(1580411262));

		public static readonly CssPrimitiveValue Keyword398 = ColorParser.Parse(StringDecoder2.GetString(1580411145));

		public static readonly CssPrimitiveValue Keyword399 = ColorParser.Parse(StringDecoder2.GetString(1580411156));

		public static readonly CssPrimitiveValue Keyword400 = ColorParser.Parse(StringDecoder2.GetString(1580411174));

		public static readonly CssPrimitiveValue Keyword401 = ColorParser.Parse(StringDecoder2.GetString(1580411186));

		public static readonly CssPrimitiveValue Keyword402 = ColorParser.Parse(StringDecoder2.GetString(1580455509));

		public static readonly CssPrimitiveValue Keyword403 = ColorParser.Parse(StringDecoder2.GetString(1580411328));

		public static readonly CssPrimitiveValue Keyword404 = ColorParser.Parse(StringDecoder2.GetString(1580411349));

		public static readonly CssPrimitiveValue Keyword405 = ColorParser.Parse(StringDecoder2.GetString(1580411365));

		public static readonly CssPrimitiveValue Keyword406 = ColorParser.Parse(StringDecoder2.GetString(1580411377));

		public static readonly CssPrimitiveValue Keyword407 = ColorParser.Parse(StringDecoder2.GetString(1580411295));

		public static readonly CssPrimitiveValue Keyword408 = ColorParser.Parse(StringDecoder2.GetString(1580411302));

		public static readonly CssPrimitiveValue Keyword409 = ColorParser.Parse(StringDecoder2.GetString(1580411313));

		public static readonly CssPrimitiveValue Keyword410 = ColorParser.Parse(StringDecoder2.GetString(1580454486));

		public static readonly CssPrimitiveValue Keyword411 = ColorParser.Parse(StringDecoder2.GetString(1580410968));

		public static readonly CssPrimitiveValue Keyword412 = ColorParser.Parse(StringDecoder2.GetString(1580454507));

		public static readonly CssPrimitiveValue Keyword413 = ColorParser.Parse(StringDecoder2.GetString(1580454583));

		public static readonly CssPrimitiveValue Keyword414 = ColorParser.Parse(StringDecoder2.GetString(1580410987));

		public static readonly CssPrimitiveValue Keyword415 = ColorParser.Parse(StringDecoder2.GetString(1580411004));

		public static readonly CssPrimitiveValue Keyword416 = ColorParser.Parse(StringDecoder2.GetString(1580410994));

		public static readonly CssPrimitiveValue Keyword417 = ColorParser.Parse(StringDecoder2.GetString(1580410908));

		public static readonly CssPrimitiveValue Keyword418 = ColorParser.Parse(StringDecoder2.GetString(1580694163));

		public static readonly CssPrimitiveValue Keyword419 = ColorParser.Parse(StringDecoder2.GetString(1580726051));

		public static readonly CssPrimitiveValue Keyword420 = ColorParser.Parse(StringDecoder2.GetString(1580566122));

		public static readonly CssPrimitiveValue Keyword421 = ColorParser.Parse(StringDecoder2.GetString(1580410926));

		/// <summary>
		/// The last initializer in Palette, so it runs last when the class is first touched. Only
		/// after it returns is Palette initialized, and only then can Tables' constructor move past
		/// its first Add.
		/// </summary>
		public static readonly CssPrimitiveValue Keyword422 = ColorParser.Parse(StringDecoder2.GetString(1580410914));
	}
}
