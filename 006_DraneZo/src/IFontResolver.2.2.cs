/*
 * Finds an fnj by family name and FontStyle, exact or not, or returns a default.
 */
using System.Drawing;

internal interface IFontResolver {
    fnj Resolve(string familyName, FontStyle style, bool exactMatch);
    fnj ResolveDefault(FontStyle style);
    fnj GetDefault();
}
