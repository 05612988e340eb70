/*
 * Font description giving family name, ascent, descent, weight, stretch and style, plus a size
 * test.
 */
using System.Diagnostics.CodeAnalysis;

internal interface IFontDescriptor
{
	string FamilyName();

	float Ascent();

	float Descent();

	int Weight();

	int Stretch();

	int Style();

	bool MatchesSize(double size);
}
