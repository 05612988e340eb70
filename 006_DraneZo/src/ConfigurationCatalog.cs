internal sealed partial class ConfigurationCatalog : gan, sgp, ceq, yxw, aaec, pre
{
	public sealed partial class ConfigurationPreset : hjt, ConfigurationCatalog.glw, aaed, yxw
	{
		/// <summary>
		/// Static initializers run in declaration order, so these two composed presets are built
		/// before the simple ones below.
		/// </summary>
		public static ConfigurationPreset DefaultPreset = CreateDefaultPreset();
		public static ConfigurationPreset AlternatePreset = CreateAlternatePreset();
		/// <summary>
		/// The simple presets pass true, while the composed presets pass false.
		/// </summary>
		public static ConfigurationPreset Standard = new ConfigurationPreset("drawable", true);
		public static ConfigurationPreset Variant1 = new ConfigurationPreset("animator", true);
		public static ConfigurationPreset Variant2 = new ConfigurationPreset("color", true);
		public static ConfigurationPreset Variant3 = new ConfigurationPreset("dimen", true);
		public static ConfigurationPreset Custom = new ConfigurationPreset("bool", true);

		private static ConfigurationPreset CreateDefaultPreset()
		{
			var preset = new ConfigurationPreset(twm.ezih(937183637), false);
			// The default preset gets four entries. The alternate preset shares the first two and
			// adds one of its own.
			preset.cbch(new ofb[]
			{
				new paf(twm.ezih(937169329), new ifh(twm.ezih(937169243))),
				new paf(twm.ezih(937169274), new ifh(twm.ezih(937169155))),
				new paf(twm.ezih(937169185), new ifh(twm.ezih(937169204))),
				new paf(twm.ezih(937169620), new ifh(twm.ezih(937169662)))
			});
			// cbci runs only after cbch has received the entries.
			preset.cbci();
			return preset;
		}

		private static ConfigurationPreset CreateAlternatePreset()
		{
			var preset = new ConfigurationPreset(twm.ezih(937169565), false);
			preset.cbch(new ofb[]
			{
				new paf(twm.ezih(937169329), new ifh(twm.ezih(937169243))),
				new paf(twm.ezih(937169274), new ifh(twm.ezih(937169155))),
				new paf(twm.ezih(937169574), new ifh(twm.ezih(937169590)))
			});
			preset.cbci();
			return preset;
		}
	}

	public sealed partial class OptionKind : hjt
	{
		public static OptionKind Option1 = new OptionKind("state_pressed");
		public static OptionKind Option2 = new OptionKind("state_checkable");
		/// <summary>
		/// Option2, Option3 and Option9 carry the same name but are separate instances.
		/// </summary>
		public static OptionKind Option3 = new OptionKind("state_checkable");
		public static OptionKind Option4 = new OptionKind("state_checked");
		public static OptionKind Option5 = new OptionKind("state_selected");
		public static OptionKind Option6 = new OptionKind("state_focused");
		public static OptionKind Option7 = new OptionKind("state_window_focused");
		public static OptionKind Option8 = new OptionKind("state_enabled");
		public static OptionKind Option9 = new OptionKind("state_checkable");
	}
}
