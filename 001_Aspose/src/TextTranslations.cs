/*
 * Keeps one process-wide Hashtable that maps keys to replacement strings, with both keys and
 * values fetched from StringTable.xjd by id. The default table is built when the type is first
 * used. SetTranslations swaps in a whole table for every later caller, and GetTranslations hands
 * out the live instance, so edits made through it are seen everywhere.
 */
using System.Collections;

internal sealed class TextTranslations
{
	/// <summary>
	/// Initialized on first use of the type. Any exception from the builder, such as a duplicate
	/// key, surfaces as a TypeInitializationException.
	/// </summary>
	private static Hashtable translations = CreateDefaultTranslations();

	/// <summary>
	/// Returns the stored reference itself, not a copy, and returns null if SetTranslations was
	/// last given null.
	/// </summary>
	public static Hashtable GetTranslations()
	{
		return translations;
	}

	/// <summary>
	/// Replaces the table outright with no null check or merge, so default entries are kept only if
	/// the caller's table includes them.
	/// </summary>
	public static void SetTranslations(Hashtable table)
	{
		translations = table;
	}

	private static Hashtable CreateDefaultTranslations()
	{
		// Holds 48 entries added through the collection initializer's Add, which throws
		// ArgumentException if two ids yield the same key string. Several value ids are shared:
		// -301365065 serves eleven keys, and -301354286 and -301210936 serve seven each, so many
		// keys translate to the same text. Lookups use the keys' own Equals and GetHashCode, which
		// for strings is case-sensitive ordinal comparison.
		return new Hashtable
		{
			{
				StringTable.xjd(-301943582),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-300941495),
				StringTable.xjd(-301311507)
			},
			{
				StringTable.xjd(-301176426),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-301288839),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301351487),
				StringTable.xjd(-301283886)
			},
			{
				StringTable.xjd(-301943607),
				StringTable.xjd(-301943753)
			},
			{
				StringTable.xjd(-301943764),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-301333125),
				StringTable.xjd(-301264299)
			},
			{
				StringTable.xjd(-301255878),
				StringTable.xjd(-301261767)
			},
			{
				StringTable.xjd(-301943786),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-301943682),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-301252996),
				StringTable.xjd(-301283886)
			},
			{
				StringTable.xjd(-301288566),
				StringTable.xjd(-301362082)
			},
			{
				StringTable.xjd(-300942898),
				StringTable.xjd(-301943703)
			},
			{
				StringTable.xjd(-301333727),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301256632),
				StringTable.xjd(-301943717)
			},
			{
				StringTable.xjd(-301943728),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301943367),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-301256134),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-300941423),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-301256168),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-300941544),
				StringTable.xjd(-301261664)
			},
			{
				StringTable.xjd(-301943378),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-301943411),
				StringTable.xjd(-301210936)
			},
			{
				StringTable.xjd(-300942174),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-301082651),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301311859),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-300944733),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301311232),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-300941642),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301288750),
				StringTable.xjd(-301355666)
			},
			{
				StringTable.xjd(-301321658),
				StringTable.xjd(-301362082)
			},
			{
				StringTable.xjd(-301288755),
				StringTable.xjd(-301283886)
			},
			{
				StringTable.xjd(-301288900),
				StringTable.xjd(-301362082)
			},
			{
				StringTable.xjd(-301286145),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301286369),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-300943042),
				StringTable.xjd(-301355666)
			},
			{
				StringTable.xjd(-301286206),
				StringTable.xjd(-300942985)
			},
			{
				StringTable.xjd(-301286347),
				StringTable.xjd(-301132960)
			},
			{
				StringTable.xjd(-301943297),
				StringTable.xjd(-301293011)
			},
			{
				StringTable.xjd(-301286166),
				StringTable.xjd(-301362082)
			},
			{
				StringTable.xjd(-301286179),
				StringTable.xjd(-301362082)
			},
			{
				StringTable.xjd(-300941351),
				StringTable.xjd(-301266941)
			},
			{
				StringTable.xjd(-301255865),
				StringTable.xjd(-301365065)
			},
			{
				StringTable.xjd(-301943321),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-301333567),
				StringTable.xjd(-301208570)
			},
			{
				StringTable.xjd(-300942202),
				StringTable.xjd(-301354286)
			},
			{
				StringTable.xjd(-301261107),
				StringTable.xjd(-301943340)
			}
		};
	}
}
