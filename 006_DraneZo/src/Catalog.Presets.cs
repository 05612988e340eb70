/*
 * Declares the named option values that catalog presets are built from, and the presets
 * themselves. Unit, length, orientation and size kinds are plain static instances, each named by a
 * looked-up resource string. A Preset pairs a name with an array of those parts and registers
 * itself while its field is initialized. C# runs these initializers in textual order within a
 * class, so the Register calls follow the order the preset fields are written. Reading a field
 * such as UnitKind.Default makes sure UnitKind's fields are initialized before the value is used.
 */
using System;

internal sealed partial class Catalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class UnitKind : KindBase, Catalog.IPresetPart, CommandOption, IIdentified
	{
		/// <summary>
		/// The six unit kinds use the same six resource ids, in the same order, as the six
		/// orientation kinds below. So Primary and Alpha, Secondary and Beta, Tertiary and Gamma,
		/// Default and Delta, Minor and Epsilon, and Major and Zeta are each named from an
		/// identical lookup.
		/// </summary>
		public static UnitKind Primary = new UnitKind(ResourceLookup.GetString(487771901));

		public static UnitKind Secondary = new UnitKind(ResourceLookup.GetString(487771880));

		public static UnitKind Tertiary = new UnitKind(ResourceLookup.GetString(487771800));

		/// <summary>
		/// Default is the unit kind of every preset here that has parts. Its id 488192481 is also
		/// used for OrientationKind.Delta and LengthUnit.Narrow.
		/// </summary>
		public static UnitKind Default = new UnitKind(ResourceLookup.GetString(488192481));

		public static UnitKind Minor = new UnitKind(ResourceLookup.GetString(487771780));

		public static UnitKind Major = new UnitKind(ResourceLookup.GetString(487771824));
	}

	public sealed partial class LengthUnit : KindBase, Catalog.IPresetPart, CommandOption, IIdentified
	{
		/// <summary>
		/// Narrow is the length unit of every non-empty preset except Pale, which uses Compact.
		/// </summary>
		public static LengthUnit Narrow = new LengthUnit(ResourceLookup.GetString(488192481));

		public static LengthUnit Wide = new LengthUnit(ResourceLookup.GetString(487768427));

		public static LengthUnit Compact = new LengthUnit(ResourceLookup.GetString(487768346));
	}

	public sealed partial class Preset : CodeEnumBase, Catalog.IPreset, ILocalizable, IIdentified
	{
		private static string[] presetNames = new string[]
		{
			ResourceLookup.GetString(487771851), ResourceLookup.GetString(487771808), ResourceLookup.GetString(487771737), ResourceLookup.GetString(487772118), ResourceLookup.GetString(487772105), ResourceLookup.GetString(487772156), ResourceLookup.GetString(487772049)
		};

		/// <summary>
		/// Empty registers with a zero-length part array, so it carries no unit, orientation, size,
		/// length, scale or weight setting.
		/// </summary>
		public static Preset Empty = (Preset)new Preset(ResourceLookup.GetString(488497315), new Catalog.IPresetPart[0]).Register();

		/// <summary>
		/// Standard lists its parts in the order every other non-empty preset keeps: unit,
		/// orientation, size, length, scale, weight. Its combination of Default, Delta, Kappa,
		/// Narrow, Normal and Regular is the common baseline, and the comments below note only
		/// where a preset departs from it.
		/// </summary>
		public static Preset Standard = (Preset)new Preset(ResourceLookup.GetString(487772032), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Alternate differs from Standard only in size, using Iota instead of Kappa; Frame makes
		/// the same change.
		/// </summary>
		public static Preset Alternate = (Preset)new Preset(ResourceLookup.GetString(487772085), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Iota, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Variant, Extended, Extra, Plus and Basic carry exactly Standard's parts, so they differ
		/// from it only by name and registration position.
		/// </summary>
		public static Preset Variant = (Preset)new Preset(ResourceLookup.GetString(487772077), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Extended = (Preset)new Preset(ResourceLookup.GetString(487771998), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Extra = (Preset)new Preset(ResourceLookup.GetString(487772018), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Plus = (Preset)new Preset(ResourceLookup.GetString(487772006), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Basic = (Preset)new Preset(ResourceLookup.GetString(487771934), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Outline is the only preset with size Lambda.
		/// </summary>
		public static Preset Outline = (Preset)new Preset(ResourceLookup.GetString(487771957), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Lambda, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Shadow through Faded repeat Standard's parts unchanged.
		/// </summary>
		public static Preset Shadow = (Preset)new Preset(ResourceLookup.GetString(487771940), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Accent = (Preset)new Preset(ResourceLookup.GetString(487768259), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Highlight = (Preset)new Preset(ResourceLookup.GetString(487768307), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Muted = (Preset)new Preset(ResourceLookup.GetString(487768298), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Faded = (Preset)new Preset(ResourceLookup.GetString(487768194), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Frame = (Preset)new Preset(ResourceLookup.GetString(487768251), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Iota, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Bold, Italic, Light, Dim and Soft keep the baseline except for orientation, taking
		/// Alpha, Beta, Gamma, Epsilon and Zeta in turn. Because those orientation kinds share
		/// resource ids with the unit kinds, Bold's orientation and UnitKind.Primary are looked up
		/// with the same id.
		/// </summary>
		public static Preset Bold = (Preset)new Preset(ResourceLookup.GetString(487768144), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Alpha, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Italic = (Preset)new Preset(ResourceLookup.GetString(487768179), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Beta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Light = (Preset)new Preset(ResourceLookup.GetString(487768083), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Gamma, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Dim = (Preset)new Preset(ResourceLookup.GetString(487768067), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Epsilon, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Soft = (Preset)new Preset(ResourceLookup.GetString(487768127), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Zeta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Vivid, Solid, Glow and Plain use Standard's parts unchanged.
		/// </summary>
		public static Preset Vivid = (Preset)new Preset(ResourceLookup.GetString(487768543), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Bright, Deep and Pale are the only presets passed through WithLevel(0), and the only
		/// ones with size Theta. WithLevel is applied to the new preset, and Register is called on
		/// what WithLevel returns.
		/// </summary>
		public static Preset Bright = (Preset)new Preset(ResourceLookup.GetString(487768527), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Theta, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).WithLevel(0).Register();

		public static Preset Deep = (Preset)new Preset(ResourceLookup.GetString(487768574), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Theta, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).WithLevel(0).Register();

		/// <summary>
		/// Pale is the one preset with LengthUnit.Compact; its other parts match Bright and Deep.
		/// </summary>
		public static Preset Pale = (Preset)new Preset(ResourceLookup.GetString(487768464), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Theta, LengthUnit.Compact, ScaleKind.Normal, WeightKind.Regular }).WithLevel(0).Register();

		public static Preset Solid = (Preset)new Preset(ResourceLookup.GetString(487768459), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Glow = (Preset)new Preset(ResourceLookup.GetString(487768508), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Rich is the only preset with size Mu.
		/// </summary>
		public static Preset Rich = (Preset)new Preset(ResourceLookup.GetString(487768411), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Mu, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		public static Preset Plain = (Preset)new Preset(ResourceLookup.GetString(487768396), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, SizeKind.Kappa, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();

		/// <summary>
		/// Simple lists five parts and leaves out a size kind, so it is the one non-empty preset
		/// without one. Its resource id is also used for ItemType.Beryl and MarkerKind.Start.
		/// </summary>
		public static Preset Simple = (Preset)new Preset(ResourceLookup.GetString(487779730), new Catalog.IPresetPart[] { UnitKind.Default, OrientationKind.Delta, LengthUnit.Narrow, ScaleKind.Normal, WeightKind.Regular }).Register();
	}

	public sealed partial class OrientationKind : KindBase, Catalog.IPresetPart, CommandOption, IIdentified
	{
		/// <summary>
		/// These supply the orientation part of a preset. Delta is the baseline, and each of the
		/// other five is used by exactly one preset.
		/// </summary>
		public static OrientationKind Alpha = new OrientationKind(ResourceLookup.GetString(487771901));

		public static OrientationKind Beta = new OrientationKind(ResourceLookup.GetString(487771880));

		public static OrientationKind Gamma = new OrientationKind(ResourceLookup.GetString(487771800));

		public static OrientationKind Delta = new OrientationKind(ResourceLookup.GetString(488192481));

		public static OrientationKind Epsilon = new OrientationKind(ResourceLookup.GetString(487771780));

		public static OrientationKind Zeta = new OrientationKind(ResourceLookup.GetString(487771824));
	}

	public sealed partial class SizeKind : KindBase, Catalog.IPresetPart, CommandOption, IIdentified
	{
		/// <summary>
		/// Seven size kinds, each named from its own resource id. Kappa is the baseline size, and
		/// Theta, Iota, Lambda and Mu are the alternatives the presets pick.
		/// </summary>
		public static SizeKind Eta = new SizeKind(ResourceLookup.GetString(487771726));

		public static SizeKind Theta = new SizeKind(ResourceLookup.GetString(487771775));

		public static SizeKind Iota = new SizeKind(ResourceLookup.GetString(487771753));

		public static SizeKind Kappa = new SizeKind(ResourceLookup.GetString(487771675));

		public static SizeKind Lambda = new SizeKind(ResourceLookup.GetString(487771655));

		public static SizeKind Mu = new SizeKind(ResourceLookup.GetString(487771703));

		public static SizeKind Nu = new SizeKind(ResourceLookup.GetString(487771684));
	}
}
