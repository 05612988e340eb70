/*
 * Property table indexed by string under the name Values, plus config, theme, scale calculator,
 * style and schema accessors.
 */
using System.Runtime.CompilerServices;

internal interface IPropertyTable
{
	[IndexerName("Values")]
	object this[string name] { get; set; }

	bji GetConfig();

	void SetConfig(bji value);

	Matrix22 GetTheme();

	ScaleCalculator GetScaleCalculator();

	FontFactory GetStyle();

	void SetStyle(FontFactory value);

	cyz GetSchema();
}
