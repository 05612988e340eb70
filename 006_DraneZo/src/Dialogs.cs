/*
 * Builds the default ConfigurationDialog from resource strings: one action with a label and seven
 * named options, each holding an option value. The dialog's own name key is also used as the name
 * of one of the options. The dialog is registered after all options are attached, and the same
 * instance is returned.
 */
using System;

internal sealed partial class Dialogs : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class ConfigurationDialog : CodeEnumBase, IDialog, ILocalizable, IIdentified
	{
		private static ConfigurationDialog CreateDefault()
		{
			// The resource key passed here is the same one used as the fifth option's name below.
			ConfigurationDialog dialog = new ConfigurationDialog(ResourceLookup.GetString(487768904));
			dialog.AddOptions(new ActionBase(ResourceLookup.GetString(487774270), (TextSource)new ILabel(ResourceLookup.GetString(487774677))), new NamedOption(ResourceLookup.GetString(487781457), new OptionValue(ResourceLookup.GetString(487774658))), new NamedOption(ResourceLookup.GetString(487781451), new OptionValue(ResourceLookup.GetString(487774695))), new NamedOption(ResourceLookup.GetString(487774603), new OptionValue(ResourceLookup.GetString(487774655))), new NamedOption(ResourceLookup.GetString(487774558), new OptionValue(ResourceLookup.GetString(487774579))), new NamedOption(ResourceLookup.GetString(487768904), new OptionValue(ResourceLookup.GetString(487774487))), new NamedOption(ResourceLookup.GetString(487768411), new OptionValue(ResourceLookup.GetString(487774519))), new NamedOption(ResourceLookup.GetString(487774939), new OptionValue(ResourceLookup.GetString(487774923))));
			dialog.Register();
			return dialog;
		}
	}
}
