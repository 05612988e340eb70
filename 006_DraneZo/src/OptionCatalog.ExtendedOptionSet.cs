internal sealed partial class OptionCatalog : IOptionReader, IOptionWriter, IOptionValidator, IDisplayNamed, IOptionStore, IOptionProvider
{
	public sealed class OptionSet : OptionBase
	{
		/// <summary>
		/// Starts with no items; unless complete is false, the set is finalized right here, and the
		/// caller must call Complete itself.
		/// </summary>
		private OptionSet(string name, bool complete = true)
			: base(name, System.Array.Empty<OptionItem>())
		{
			bool flag = complete;
			if (flag)
			{
				Complete();
			}
		}

		public static OptionSet Primary = new OptionSet(StringTable.GetString(-1036173760));
		public static OptionSet Extended = CreateExtended();
		private static OptionSet CreateExtended()
		{
			// Finalizing is deferred so the seven entries below can be added first; Complete runs
			// only after AddItems.
			OptionSet optionSet = new OptionSet(StringTable.GetString(-1036177476), complete: false);
			optionSet.AddItems(new OptionItem[] { new OptionEntry(StringTable.GetString(-1036173740), new OptionValue(StringTable.GetString(-1036173708))), new OptionEntry(StringTable.GetString(-1036173775), new OptionValue(StringTable.GetString(-1036173623))), new OptionEntry(StringTable.GetString(-1036173570), new OptionValue(StringTable.GetString(-1036173658))), new OptionEntry(StringTable.GetString(-1036174997), new OptionValue(StringTable.GetString(-1036175085))), new OptionEntry(StringTable.GetString(-1036174888), new OptionValue(StringTable.GetString(-1036174975))), new OptionEntry(StringTable.GetString(-1036175289), new OptionValue(StringTable.GetString(-1036175255))), new OptionEntry(StringTable.GetString(-1036175320), new OptionValue(StringTable.GetString(-1036175158))) });
			optionSet.Complete();
			return optionSet;
		}
	}
}
