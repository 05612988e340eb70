/// <summary>
/// Conversion rule for checkbox input elements.
/// </summary>
/// <seealso cref="RuleBase2" />
internal sealed class CheckedActionRule : RuleBase2
{
	/// <summary>
	/// Writes the checkbox marker for the element, depending on whether it is checked.
	/// </summary>
	/// <param name="element">The input element.</param>
	/// <param name="scope">The current scope.</param>
	/// <returns>Always <see langword="false"/>.</returns>
	public override bool Execute(Element6 element, ScopeContext2 scope)
	{
		scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580709942));

		if (((HtmlInputElement)element).Checked)
		{
			scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580565930));
		}
		else
		{
			scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580706615));
		}

		scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580264450));
		return false;
	}
	
	/// <summary>
	/// Gets a value indicating whether the element is handled as a leaf.
	/// </summary>
	/// <returns>Always <see langword="true"/>.</returns>
	public override bool IsLeaf() => true;

	/// <summary>
	/// Gets the flags of the elements handled by this rule.
	/// </summary>
	/// <returns><see cref="NodeFlags.Input"/>.</returns>
	public override NodeFlags GetFlags()
	{
		return NodeFlags.Input;
	}
}
