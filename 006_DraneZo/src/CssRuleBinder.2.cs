/// <summary>
/// Exposes a style rule to scripts. Scripts can read its type, parent style sheet and parent rule,
/// and can both read and write its CSS text. Parent objects are wrapped for the current script
/// context, or returned as null.
/// </summary>
internal sealed class CssRuleBinder : StylePropertyGroupBase<CssRule> {

	public override string ElementName() {
		return ResourceStrings.GetString(990597423);
	}

	protected override void BindProperties(PropertyCollectionBase<CssRule>.PropertyRegistrar registrar) {
		// Only the CSS text property is ReadWrite; the other three have null setters.
		registrar.AddProperty(ResourceStrings.GetString(990416495), ValueKind.Read, new PropertyGetter<CssRule, CssValue>(GetRuleType), null);
		registrar.AddProperty(ResourceStrings.GetString(990597270), ValueKind.ReadWrite, new PropertyGetter<CssRule, CssValue>((CssRule rule) => {
			return CreateValue(rule.CSSText);
		}), new PropertySetter<CssRule, CssValue>(SetCssText));
		registrar.AddProperty(ResourceStrings.GetString(990597252), ValueKind.Read, new PropertyGetter<CssRule, CssValue>(GetParentStyleSheet), null);
		registrar.AddProperty(ResourceStrings.GetString(990597363), ValueKind.Read, new PropertyGetter<CssRule, CssValue>(GetParentRule), null);
	}

	private CssValue GetRuleType(CssRule rule) {
		return CreateValue(rule.Type);
	}

	private CssValue GetCssText(CssRule rule) {
		return CreateValue(rule.CSSText);
	}

	private void SetCssText(CssRule rule, CssValue value) {
		// Convert.ChangeType turns any IConvertible value into a string, so the number 5 becomes
		// "5". A null object converts to a null string, but a null CssValue throws when ToObject
		// is called on it.
		rule.CSSText = (string)System.Convert.ChangeType(value.ToObject(), typeof(string));
	}

	private CssValue GetParentStyleSheet(CssRule rule) {
		// The "as" cast means a parent that is missing, or that is not a FormInfo, both give a
		// null script value.
		FormInfo parent = rule.GetParentStyleSheet() as FormInfo;
		if (parent == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(parent, GetContext()).ToValue();
	}

	private CssValue GetParentRule(CssRule rule) {
		FormInfo parent = rule.ParentRule as FormInfo;
		if (parent == null) {
			return null;
		}
		return CollectionWrapperFactory.Create(parent, GetContext()).ToValue();
	}
}
