/*
 * Exposes PromptDialog objects to the scripting engine with a read-only form and a read-write
 * prompt text. GetForm returns null when the dialog has no form; otherwise it returns the form
 * wrapped through CollectionWrapperFactory with eeiq.
 */
using System;

internal sealed class PromptMapping : StylePropertyGroupBase<PromptDialog>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990687394);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Description()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void RegisterMembers(PropertyCollectionBase<PromptDialog>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990690037), ValueKind.ReadOnly, new PropertyGetter<PromptDialog, CssValue>(GetForm), null);
		registrar.elgc(ResourceStrings.yfi(990493588), ValueKind.ReadWrite, new PropertyGetter<PromptDialog, CssValue>(GetPrompt), new PropertySetter<PromptDialog, CssValue>(SetPrompt));
	}

	private CssValue GetForm(PromptDialog dialog)
	{
		FormInfo form = dialog.Form;
		if (form == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(form, eeiq()).eyxn();
	}

	private CssValue GetPrompt(PromptDialog dialog)
	{
		return elfy(dialog.Prompt);
	}

	private void SetPrompt(PromptDialog dialog, CssValue value)
	{
		// The unwrapped value is converted, not cast, so a number such as 5 becomes "5". A null
		// value gives null, because ChangeType returns null when the target is a reference type.
		dialog.Prompt = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
	}
}
