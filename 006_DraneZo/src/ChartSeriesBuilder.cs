/*
 * Builds one text element holding the given text, wraps it in a container node, styles and
 * measures it, and hands the container to the page flow as its layout source. Two new nodes are
 * created in the same namespace: the first backs the text element and the second backs the
 * container, and each gets a style from the document's font catalog. Styling comes before the run
 * builder visits the element and the line breaker measures it, because both read element.Style().
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ChartSeriesBuilder
{
public static void BuildSeries(DomDocument document, PageFlowLayout flow, string text)
{
CasedTextElement element;
FlaggedNode2 container;
CssStyleDeclaration style;
IFontCatalog2 catalog = (IFontCatalog2)(object)((DocumentSession2)(object)document.Context).GetRenderState();
Element6 firstNode = document.CreateElementNS(Config2.MarkerKeys.MarkerKey1.gfct(), "EXPORTED");
Element6 secondNode = document.CreateElementNS(Config2.MarkerKeys.MarkerKey1.gfct(), "EXPORTED");
style = catalog.GetGlyphByChar(firstNode, TextBoundary.Unknown);
var firstOptions = new NodeOptions(firstNode, style, null);
var secondOptions = new NodeOptions(secondNode, catalog.GetGlyphByChar(secondNode, TextBoundary.Unknown), null);
element = new CasedTextElement("EXPORTED", firstOptions, text);
container = new FlaggedNode2("EXPORTED", secondOptions, new ElementNode5.ChildList(new CasedTextElement[] { element }));
// The container is pinned at the origin with zero size, and only its style value dxyc is set, to
// 1.
FilterLengthExtensions.ApplyBoundsPair(container, new Tuple<CssValue, CssValue>((CssValue)0, (CssValue)0));
container.Horizontal((CssValue)0);
container.Vertical((CssValue)0);
container.Front((CssValue)0);
container.Host((CssValue)0);
container.Style().dxyc((CssValue)1);
var elementStyle = element.Style();
var border = new StyleSnapshot2(element.Style().dxxi());
TextStyle textStyle;

var currentBorder = element.Style().dxxi();
textStyle = new TextStyle(currentBorder.GetOptions());
textStyle.SetNames(new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[] { "EXPORTED" }));
textStyle.SetColor((CssValue)8);
textStyle.SetAlignment((ScriptCode)0);
border.SetOptions(textStyle);
border.SetTint(Color.FromArgb(255, 0, 100));
border.SetOutlineBrush(NodeOptions.dykq(element.Style(), style, element.Style().dxxl()));
elementStyle.dxxj(border);

element.Style().SetExtraState(NodeOptions.dykl(element.Style().dxxl(), style));
TextRunBuilder builder = new TextRunBuilder();
builder.Visit(element);
FilterLengthExtensions.ApplyBoundsPair(element, new Tuple<CssValue, CssValue>((CssValue)0, (CssValue)0));
// Measurement passes positive infinity as the limit argument, and its font, runs, width, height
// and spacing are copied back onto the element below.
TextLayoutInfo measured = LineBreaker2.BreakLines((List<TextSegment8>)(object)element.GetTabStops(), element.Style(), new TextLayoutEngine3((ResourceCache2)null, (ParserState5)null), CssValue.PositiveInfinity, element.__nfac507523f9703e653c6af0f(), element.GetIndent());
element.SetAlignment(measured.GetFont());
element.SetTabStops(measured.GetRuns());
element.Front((CssValue)measured.GetWidth());
element.Host((CssValue)measured.GetHeight());
element.Opacity(new float?(measured.GetSpacing()));
element.Horizontal((CssValue)20);
// The vertical offset is 15 minus the measured spacing, so a spacing of 4 gives 11, while the
// horizontal offset stays at 20.
element.Vertical((CssValue)(15f - measured.GetSpacing()));
element.SetShading(element.Style().dykg());
flow.SetSource(LayoutBuilder.LayoutNode.CreateNode(container, 0));
}
}
