/// <summary>
/// Declares a fluent style builder whose four methods all return IStyleBuilder, so the name, value,
/// properties and Build calls can be chained.
/// </summary>
internal interface IStyleBuilder : IElementBuilder
{
	IStyleBuilder WithName(string name);

	IStyleBuilder Build();

	IStyleBuilder WithValue(string value);

	IStyleBuilder WithProperties(string name, System.Collections.Generic.Dictionary<string, ContentArgument> properties);
}
