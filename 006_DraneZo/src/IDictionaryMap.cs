/*
 * PDF resource dictionary contract: an enumerable, named collection of PdfObject values keyed by
 * string, with typed sub-collections for fonts, XObjects, graphics states, color spaces, patterns
 * and shadings.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IDictionaryMap : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
INamedNodeCollection GetFonts();
INamedNodeCollection GetXObjects();
INamedNodeCollection GetExtGStates();
INamedNodeCollection GetColorSpaces();
INamedNodeCollection GetPatterns();
INamedNodeCollection GetShadings();
IItemList3 GetProcSets();
ResourceMap<string, ResourceReference2> GetReferences();
/// <summary>
/// Returns the INamedValue tied to the added font, image or font reference.
/// </summary>
INamedValue AddFont(ITextRenderingState font);
INamedValue AddImage(PdfImage image);
INamedValue AddFontReference(FontObjectRef reference);
/// <summary>
/// Try-pattern lookups: a bool result, with the found name passed out.
/// </summary>
bool TryGetFontName(ITextRenderingState font, out INamedValue name);
bool TryGetImageName(PdfImage image, out INamedValue name);
}
