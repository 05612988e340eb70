/// <summary>
/// Extends INodeInfo with accessors for field type, value, default, actions, parent, opacity,
/// border, appearance and highlight, plus four bool flags. Only value, required and checked have
/// setters.
/// </summary>
internal interface IFormField2 : INodeInfo
{
	IElementNode GetFieldType();

	IContentElement GetValue();

	void SetValue(IContentElement value);

	ArrayOperand GetActions();

	ISymbolMap GetParent();

	double GetOpacity();

	IIndexedCollection2 GetBorder();

	yvk GetAppearance();

	INumericLabel GetHighlight();

	IContentElement GetDefaultValue();

	bool IsRequired();

	void SetRequired(bool required);

	bool IsReadOnly();

	bool IsMultiline();

	bool IsChecked();

	void SetChecked(bool value);
}
