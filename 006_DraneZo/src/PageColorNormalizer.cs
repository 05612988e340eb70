/*
 * Turns the colors of a page into grayscale in place. This covers images and form XObjects in its
 * resources, named resource entries that resolve to content or shading objects, the background,
 * annotation and field colors, and the color operators of each content stream. NormalizePage
 * drives the walk. processedObjects holds the ids of visited objects, so shared or nested objects
 * are rewritten once; it is cleared only when a page of another document arrives. Operator
 * rewriting keeps a stack of color spaces tied to graphics-state depth and converts operands
 * through the current resolved space, or else classifies the raw components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;

internal sealed class PageColorNormalizer
{
private DraneZo.Document document;

/// <summary>
/// Current color spaces, newest on top; a null entry marks a name that did not resolve. It moves in
/// step with colorSpaceDepths, one push or pop on each per change.
/// </summary>
private Stack<IImageProcessor> colorSpaces = new Stack<IImageProcessor>();

private int graphicsStateDepth;

private int colorSpaceDepth;

/// <summary>
/// Graphics-state depth at which each colorSpaces entry was pushed, read on GRestore to decide
/// which entries to drop.
/// </summary>
private Stack<int> colorSpaceDepths = new Stack<int>();

private ColorResolver2 colorResolver = new ColorResolver2();

/// <summary>
/// Resolved spaces by resource name. A name only means something within one resources dictionary,
/// so the map is cleared by Reset and when a content resource begins.
/// </summary>
private Dictionary<string, IImageProcessor> colorSpaceCache = new Dictionary<string, IImageProcessor>();

/// <summary>
/// Ids from __n36ed031f86baed71a7a0b0b7 for images, forms, content resources, shadings and
/// functions already handled, all in one set.
/// </summary>
private readonly System.Collections.Generic.HashSet<int> processedObjects = new();

public PageColorNormalizer()
{
}

/// <summary>
/// Clears the stacks, depths and name cache and starts a new colorResolver, so the next content
/// stream begins with no color space set.
/// </summary>
private void Reset()
{
colorSpaces.Clear();
colorSpaceDepths.Clear();
graphicsStateDepth = 0;
colorSpaceDepth = 0;
colorResolver = new ColorResolver2();
colorSpaceCache.Clear();
}

public void NormalizePage(DraneZo.Page page)
{
// The first call finds document null and keeps the set; a page from another document clears it,
// since its ids belong to the earlier document.
if (document != null && document != page.hjxx)
{
processedObjects.Clear();
}
document = page.hjxx;
NormalizeResourceImages(page.Resources);
NormalizeForms(page.Resources);
NormalizeNamedResources(page.Resources.hknx().GetPrevious());
// The form and named-content walks above share the color-space stacks, so they are cleared before
// the page's own operators are read.
Reset();
if (PageColorAnalyzer.GetColorTypeOf(page.Background) == ColorType.Rgb)
{
page.Background = ColorUtilities.ToGrayscale(page.Background);
}
NormalizeAnnotations(page);
NormalizeFields(page);
NormalizeOperators(page.Contents, page.Resources.hknx());
}

private void NormalizeResourceImages(DraneZo.Resources resources)
{
NormalizeImages(resources.Images);
}

/// <summary>
/// Handles each entry whose value is an IChannelState resolved through ResolveAnnotationAppearance.
/// PageContent2 results go to NormalizeContentResource and AnnotationWrapper results go to
/// NormalizeShading. Any other result is skipped, and a null map does nothing.
/// </summary>
private void NormalizeNamedResources(INamedValueMap entries)
{
if (entries == null)
{
return;
}
foreach (KeyValuePair<string, IStreamObject> item in entries)
{
IStreamObject value = item.Value;
IChannelState state = value as IChannelState;
if (state != null)
{
IImageSource obj = PdfObjectFactory.ResolveAnnotationAppearance(state);
PageContent2 content = obj as PageContent2;
if (content != null)
{
NormalizeContentResource(content);
continue;
}
AnnotationWrapper wrapper = obj as AnnotationWrapper;
if (wrapper != null)
{
NormalizeShading(wrapper);
}
}
}
}

/// <summary>
/// Converts each function of a shading through the color space from the element's GetPages. The id
/// is recorded first, so a shading reached again is skipped.
/// </summary>
private void NormalizeShading(AnnotationWrapper wrapper)
{
if (processedObjects.Contains(wrapper.__n36ed031f86baed71a7a0b0b7()))
{
return;
}
processedObjects.Add(wrapper.__n36ed031f86baed71a7a0b0b7());
IDocumentDictionary element = wrapper.ResolveElement();
IDoubleSeries[] functions = (element as OperandList).GetOperands();
if (functions != null)
{
foreach (IDoubleSeries item in functions)
{
NormalizeFunction(item, element.GetPages());
}
((INamedValueMap)element).AddChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
}
}

/// <summary>
/// Converts a function's output to one gray component by function type. Types other than the three
/// handled are left as they are but still marked done, and the id is recorded only after the work.
/// </summary>
private void NormalizeFunction(IDoubleSeries function, IImageProcessor colorSpace)
{
if (processedObjects.Contains(function.__n36ed031f86baed71a7a0b0b7()))
{
return;
}
switch (function.GetDescriptor())
{
case FunctionSplitKind.Sampled:
{
MultilinearLookup lookup = function as MultilinearLookup;
int componentCount = lookup.UpperBoundCount();
// One output byte per group of componentCount table values: a table of 12 values with 3 components
// gives 4 gray samples.
byte[] samples = new byte[lookup.GetTable().Length / componentCount];
int outIndex = 0;
int inIndex = 0;
while (inIndex < lookup.GetTable().Length)
{
double[] components = new double[componentCount];
for (int i = 0; i < componentCount; i++)
{
components[i] = lookup.GetTable()[inIndex++];
}
double gray = ConvertToGray(components, colorSpace);
// Gray is scaled to a byte by truncation, so 0.5 becomes 127 and 1.0 becomes 255.
samples[outIndex++] = (byte)(gray * 255.0);
}
IStreamSession session = lookup.GetAbma().Source();
DeflateEncoder encoder = new DeflateEncoder();
// The samples are deflate-compressed and written back into the function's stream. The entry set to
// 8 and the two trimmed arrays then adjust its dictionary.
MemoryStream dataSource = new MemoryStream(encoder.DeflateBytes(samples, Array.Empty<object>()));
session.Write(encoder, session.GetIdentity(), dataSource);
session.GetIdentity().AddChild(StringDecoder2.GetString(1580234114), new NumericValue4(8.0));
TrimToTwoEntries(session.GetIdentity(), StringDecoder2.GetString(1580232604));
TrimToTwoEntries(session.GetIdentity(), StringDecoder2.GetString(1580232522));
break;
}
case FunctionSplitKind.Stitching:
// Each segment is converted with the parent's color space and passes its own processed check.
foreach (IDoubleSeries item in (function as SplineFunction).GetSegments())
{
NormalizeFunction(item, colorSpace);
}
break;
case FunctionSplitKind.Exponential:
{
PowerScaleMapper mapper = function as PowerScaleMapper;
INamedValueMap parameters = mapper.__na9da9eac0c02df734c1add76();
// Each bound array is reduced to a single gray and stored as a one-element array under its own
// key.
double low = ConvertToGray(mapper.LowerBounds2(), colorSpace);
JsonArrayNode lowValues = new JsonArrayNode((DocumentContext)function);
lowValues.Add(new NumericValue4(low));
parameters.AddChild(StringDecoder2.GetString(1580232542), lowValues);
double high = ConvertToGray(mapper.UpperBounds2(), colorSpace);
JsonArrayNode highValues = new JsonArrayNode((DocumentContext)function);
highValues.Add(new NumericValue4(high));
parameters.AddChild(StringDecoder2.GetString(1580474102), highValues);
TrimToTwoEntries(parameters, StringDecoder2.GetString(1580232604));
TrimToTwoEntries(parameters, StringDecoder2.GetString(1580232522));
break;
}
}
processedObjects.Add(function.__n36ed031f86baed71a7a0b0b7());
}

/// <summary>
/// Keeps only the first two items of the array under key, so [0 1 0 1 0 1] becomes [0 1]. An absent
/// key or an array of two items or fewer is left unchanged.
/// </summary>
private void TrimToTwoEntries(INamedValueMap map, string key)
{
if (map.ContainsKey(key))
{
IMutableNodeList list = map.GetChild(key).GetSdl();
if (list.GetCount() > 2)
{
IStreamObject first = list[0];
IStreamObject second = list[1];
list.Clear();
list.Add(first);
list.Add(second);
}
}
}

private void NormalizeContentResource(PageContent2 content)
{
// Runs once per content object: its operators first, against its own resources, then its images,
// named resources and forms. Only the name cache is cleared; the color-space stacks carry on from
// the caller's state.
if (!processedObjects.Contains(content.__n36ed031f86baed71a7a0b0b7()))
{
colorSpaceCache.Clear();
processedObjects.Add(content.__n36ed031f86baed71a7a0b0b7());
DraneZo.Resources resources = content.GetResources();
NormalizeOperators(content.Contents, resources.hknx());
NormalizeResourceImages(resources);
NormalizeNamedResources(resources.hknx().GetPrevious());
NormalizeForms(resources);
}
}

private void NormalizeImages(XImageCollection images)
{
// Image and form collections are indexed from 1 through Count.
for (int index = 1; index <= images.Count; index++)
{
XImage xImage = images[index];
if (processedObjects.Contains(xImage.hmvb().__n36ed031f86baed71a7a0b0b7()))
{
continue;
}
processedObjects.Add(xImage.hmvb().__n36ed031f86baed71a7a0b0b7());
// The stored object is wrapped in an EncodedStreamObject when it is not one already, so its color
// space can be read.
EncodedStreamObject stream = xImage.hmub as EncodedStreamObject;
if (stream == null)
{
stream = new EncodedStreamObject(xImage.hmub);
}
bool flag = stream.ColorSpace() is GrayscaleColorSpace;
// CCITT-fax images and images already in a grayscale or DeviceGray space are left alone. The
// others go back to hmwv with their stream, 100 and hmue().
if (xImage.FilterType != ImageFilterType.CCITTFax && !flag && !stream.IsDeviceGray())
{
Stream imageStream = xImage.hmus();
images.hmwv(index, imageStream, 100, xImage.hmue());
}
}
}

private void NormalizeForms(DraneZo.Resources resources)
{
for (int i = 1; i <= resources.Forms.Count; ++i)
{
NormalizeForm(resources.Forms[i]);
}
}

private void NormalizeForm(XForm form)
{
if (processedObjects.Contains(form.hmso.__n36ed031f86baed71a7a0b0b7()))
{
return;
}
// Each form's content stream starts with no color space set and an empty name cache.
Reset();
// The id is recorded before recursing, so a form that refers back to itself or an ancestor stops
// instead of looping.
processedObjects.Add(form.hmso.__n36ed031f86baed71a7a0b0b7());
NormalizeOperators(form.Contents, form.Resources.hknx());
NormalizeImages(form.Resources.Images);
NormalizeNamedResources(form.Resources.hknx().GetPrevious());
for (int i = 1; i <= form.Resources.Forms.Count; ++i)
{
NormalizeForm(form.Resources.Forms[i]);
}
}

/// <summary>
/// Converts each field's RGB Color, and its background and border when their alpha is not zero;
/// zero alpha is treated as no color. The System.Drawing values go through foho to be classified
/// and come back through ToRgb.
/// </summary>
private static void NormalizeFields(DraneZo.Page page)
{
if (page.FieldsInTabOrder == null)
{
return;
}
foreach (Field item in page.FieldsInTabOrder)
{
if (PageColorAnalyzer.GetColorTypeOf(item.Color) == ColorType.Rgb)
{
item.Color = ColorUtilities.ToGrayscale(item.Color);
}
System.Drawing.Color background = item.Characteristics.Background;
if (background.A != 0 && PageColorAnalyzer.GetColorTypeOf(PageColorAnalyzer.foho(item.Characteristics.Background)) == ColorType.Rgb)
{
item.Characteristics.Background = ColorUtilities.ToGrayscale(PageColorAnalyzer.foho(item.Characteristics.Background)).ToRgb();
}
background = item.Characteristics.Border;
if (background.A != 0)
{
DraneZo.Color color = PageColorAnalyzer.foho(item.Characteristics.Border);
if (PageColorAnalyzer.GetColorTypeOf(color) == ColorType.Rgb)
{
item.Characteristics.Border = ColorUtilities.ToGrayscale(color).ToRgb();
}
}
}
}

private static void NormalizeAnnotations(DraneZo.Page page)
{
if (page.Annotations == null || page.Annotations.Count == 0)
{
return;
}
foreach (DraneZo.Annotations.Annotation item in page.Annotations)
{
if (PageColorAnalyzer.GetColorTypeOf(item.Color) == ColorType.Rgb)
{
item.Color = ColorUtilities.ToGrayscale(item.Color);
}
if (item is FreeTextAnnotation freeTextAnnotation)
{
if (PageColorAnalyzer.GetColorTypeOf(PageColorAnalyzer.foho(freeTextAnnotation.TextStyle.Color)) == ColorType.Rgb)
{
freeTextAnnotation.TextStyle.Color = ColorUtilities.ToGrayscale(freeTextAnnotation.Color).ToRgb();
}
if (freeTextAnnotation.RichText != null)
{
freeTextAnnotation.RichText = NormalizeRichText(freeTextAnnotation.RichText);
freeTextAnnotation.__n4cf802d6c65eef79599fc4a4();
}
}
}
}

/// <summary>
/// Parses the rich text as XML, so malformed markup makes LoadXml throw XmlException. Only elements
/// matched by the decoded XPath whose style attribute contains the decoded marker are rewritten,
/// and the serialized document is returned.
/// </summary>
private static string NormalizeRichText(string richText)
{
System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
xmlDocument.LoadXml(richText);
System.Xml.XmlNamespaceManager xmlNamespaceManager = new System.Xml.XmlNamespaceManager(xmlDocument.NameTable);
xmlNamespaceManager.AddNamespace(StringDecoder2.GetString(1581118852), StringDecoder2.GetString(1580700799));
foreach (System.Xml.XmlElement selectNode in xmlDocument.SelectNodes(StringDecoder2.GetString(1581118872), xmlNamespaceManager))
{
if (selectNode.HasAttribute(StringDecoder2.GetString(1580698838)))
{
string attribute = selectNode.GetAttribute(StringDecoder2.GetString(1580698838));
if (attribute.Contains(StringDecoder2.GetString(1581118542)))
{
string style = NormalizeStyle(attribute);
selectNode.SetAttribute(StringDecoder2.GetString(1580698838), style);
}
}
}
return xmlDocument.OuterXml;
}

/// <summary>
/// Replaces the value that starts seven characters after the marker's index and runs up to the next
/// terminator string, using the grayscale hex without its first character. With the marker at 10
/// and the terminator at 23, characters 17 through 22 are replaced. An absent terminator, or one
/// found right at the start, returns the style unchanged.
/// </summary>
private static string NormalizeStyle(string style)
{
int num = style.IndexOf(StringDecoder2.GetString(1581118542));
if (num >= 0)
{
int start = num + 7;
int end = style.IndexOf(StringDecoder2.GetString(1580697006), start);
if (end > start)
{
string value = ColorUtilities.ToGrayscaleHex(style.Substring(start, end - start)).Substring(1);
return style.Substring(0, start) + value + style.Substring(end);
}
}
return style;
}

/// <summary>
/// Walks a content stream once, tracking GSave and GRestore depth, and hands each color-setting
/// operator to NormalizeColorOperator, which may replace it by index. A null collection does
/// nothing.
/// </summary>
private void NormalizeOperators(OperatorCollection operators, IDocumentNodeMap resources)
{
if (operators == null)
{
return;
}
operators.SuppressUpdate();
foreach (DraneZo.Operator item in operators)
{
if (item is DraneZo.Operators.GSave)
{
graphicsStateDepth++;
}
else if (item is DraneZo.Operators.GRestore)
{
graphicsStateDepth--;
// A restore drops every color space that was set above the restored level.
while (colorSpaces.Count > 0 && colorSpaceDepths.Peek() > graphicsStateDepth)
{
colorSpaces.Pop();
colorSpaceDepths.Pop();
}
// Example: a space set at depth 0, then a save to depth 1 and another space set, then a restore
// back to 0, pops only the depth-1 entry. The remaining top depth, or 0 when the stack is empty,
// becomes colorSpaceDepth.
colorSpaceDepth = colorSpaceDepths.Count > 0 ? colorSpaceDepths.Peek() : 0;
}
if (PageColorAnalyzer.IsColorSettingOperator(item))
{
NormalizeColorOperator(operators, item, resources);
}
}
operators.ResumeUpdate();
}

/// <summary>
/// For operators carrying a component array, a resolved current space and non-empty components
/// convert through that space into one gray operand. Otherwise the raw components are classified:
/// RGB or gray values become a three-component gray, and any other class leaves the operator as it
/// is.
/// </summary>
private void NormalizeColorOperator(OperatorCollection operators, DraneZo.Operator op, IDocumentNodeMap resources)
{
if (op is DraneZo.Operators.SetAdvancedColorStroke setAdvancedColorStroke)
{
if (colorSpaces.Count > 0 && colorSpaces.Peek() != null && setAdvancedColorStroke.Color.Length != 0)
{
double num = ConvertToGray(setAdvancedColorStroke.Color);
operators[setAdvancedColorStroke.Index] = new DraneZo.Operators.SetAdvancedColorStroke(num, null);
return;
}
double? num2 = ToGrayscale(setAdvancedColorStroke.Color);
if (num2.HasValue)
{
operators[setAdvancedColorStroke.Index] = new DraneZo.Operators.SetAdvancedColorStroke(num2.Value, num2.Value, num2.Value, null);
}
return;
}
DraneZo.Operators.SetColorSpace setColorSpace = op as DraneZo.Operators.SetColorSpace;
DraneZo.Operators.SetColorSpaceStroke setColorSpaceStroke = op as DraneZo.Operators.SetColorSpaceStroke;
if (setColorSpace != null || setColorSpaceStroke != null)
{
string text = ((setColorSpace == null) ? setColorSpaceStroke.Name : setColorSpace.Name);
INamedValueMap colorSpaceMap = resources.GetBaseTarget();
// Names absent from the resource color-space map push no resolved space (null), so later color
// operators fall back to direct classification.
if (colorSpaceMap == null || !colorSpaceMap.ContainsKey(text))
{
colorSpaceDepth = graphicsStateDepth;
colorSpaceDepths.Push(graphicsStateDepth);
colorSpaces.Push(null);
return;
}
IImageProcessor colorSpace;
// The cache is read first because a successful resolution replaces the map entry below. Once Reset
// or a new content resource clears the cache, the same name resolves to the replacement entry.
if (colorSpaceCache.ContainsKey(text))
{
colorSpace = colorSpaceCache[text];
}
else
{
IStreamObject entry = colorSpaceMap[text];
colorSpace = CachedLookup.Resolve(resources.__nc5825a50a02961b3892fcc36(), entry);
if (colorSpace != null)
{
colorSpaceCache.Add(text, colorSpace);
INamedValue name = PdfObjectFactory.CreateName(StringDecoder2.GetString(1580633118));
colorSpaceMap.AddChild(text, (IStreamObject)name);
}
}
colorSpaceDepth = graphicsStateDepth;
colorSpaceDepths.Push(graphicsStateDepth);
// A null space can be pushed when resolution fails; later color operators then fall back to direct classification.
colorSpaces.Push(colorSpace);
}
else if (op is DraneZo.Operators.SetAdvancedColor setAdvancedColor)
{
if (colorSpaces.Count > 0 && colorSpaces.Peek() != null && setAdvancedColor.Color.Length != 0)
{
double num3 = ConvertToGray(setAdvancedColor.Color);
operators[setAdvancedColor.Index] = new DraneZo.Operators.SetAdvancedColor(num3, null);
return;
}
double? num4 = ToGrayscale(setAdvancedColor.Color);
if (num4.HasValue)
{
operators[setAdvancedColor.Index] = new DraneZo.Operators.SetAdvancedColor(num4.Value, num4.Value, num4.Value, null);
}
}
else if (op is DraneZo.Operators.SetRGBColorStroke || op is DraneZo.Operators.SetRGBColor)
{
// RGB operators are replaced only when their color classifies as RGB, by the gray color converted
// back to RGB.
DraneZo.Color color;
if (op is DraneZo.Operators.SetRGBColorStroke setRGBColorStroke)
{
color = ToGrayscale(setRGBColorStroke.getColor());
if (color != (DraneZo.Color)null)
{
operators[setRGBColorStroke.Index] = new DraneZo.Operators.SetRGBColorStroke(color.ToRgb());
}
return;
}
color = ToGrayscale(((DraneZo.Operators.SetRGBColor)op).getColor());
if (color != (DraneZo.Color)null)
{
operators[((DraneZo.Operators.SetRGBColor)op).Index] = new DraneZo.Operators.SetRGBColor(color.ToRgb());
}
}
else if (op is DraneZo.Operators.SetColor setColor)
{
if (colorSpaces.Count > 0 && colorSpaces.Peek() != null && setColor.Color.Length != 0)
{
double num5 = ConvertToGray(setColor.Color);
operators[setColor.Index] = new DraneZo.Operators.SetColor(num5);
return;
}
double? num6 = ToGrayscale(setColor.Color);
if (num6.HasValue)
{
operators[setColor.Index] = new DraneZo.Operators.SetColor(num6.Value, num6.Value, num6.Value);
}
}
else if (op is DraneZo.Operators.SetColorStroke setColorStroke)
{
if (colorSpaces.Count > 0 && colorSpaces.Peek() != null && setColorStroke.Color.Length != 0)
{
double num7 = ConvertToGray(setColorStroke.Color);
operators[setColorStroke.Index] = new DraneZo.Operators.SetColorStroke(num7);
return;
}
double? num8 = ToGrayscale(setColorStroke.Color);
if (num8.HasValue)
{
operators[setColorStroke.Index] = new DraneZo.Operators.SetColorStroke(num8.Value, num8.Value, num8.Value);
}
}
else if (op is DraneZo.Operators.SetCMYKColor setCMYKColor)
{
// CMYK operators are replaced only when ToGrayscale classifies their color as RGB; the four values
// of hfbw().Data fill the new operator.
DraneZo.Color color2 = ToGrayscale(setCMYKColor.getColor());
if (color2 != (DraneZo.Color)null)
{
double[] data = color2.hfbw().Data;
operators[setCMYKColor.Index] = new DraneZo.Operators.SetCMYKColor(data[0], data[1], data[2], data[3]);
}
}
else if (op is DraneZo.Operators.SetCMYKColorStroke setCMYKColorStroke)
{
DraneZo.Color color3 = ToGrayscale(setCMYKColorStroke.getColor());
if (color3 != (DraneZo.Color)null)
{
double[] data2 = color3.hfbw().Data;
operators[setCMYKColorStroke.Index] = new DraneZo.Operators.SetCMYKColorStroke(data2[0], data2[1], data2[2], data2[3]);
}
}
}

/// <summary>
/// Returns null unless the color classifies as RGB, and callers then leave the operator unchanged.
/// </summary>
private static DraneZo.Color ToGrayscale(System.Drawing.Color color)
{
DraneZo.Color result = null;
if (PageColorAnalyzer.GetColorTypeOf(PageColorAnalyzer.foho(color)) == ColorType.Rgb)
{
result = ColorUtilities.ToGrayscale(PageColorAnalyzer.foho(color));
}
return result;
}

/// <summary>
/// Returns the Average of RGB components, the first component for grayscale or black-and-white, and
/// null for any other class.
/// </summary>
private static double? ToGrayscale(double[] components)
{
double? result = default(double?);
ColorType colorType = PageColorAnalyzer.ClassifyColorComponents(components);
if (colorType == ColorType.Rgb)
{
result = ColorUtilities.Average(components);
}
else if (colorType == ColorType.Grayscale || colorType == ColorType.BlackAndWhite)
{
result = components[0];
}
return result;
}

/// <summary>
/// Resolves against the top of colorSpaces, which callers check is present and non-null. If the
/// resolved values classify as none of RGB, gray or black-and-white, reading Value throws
/// InvalidOperationException.
/// </summary>
private double ConvertToGray(double[] components)
{
IDataSource2 source = PdfObjectFactory.CreateColorWithCache(components, colorSpaces.Peek(), false);
return ToGrayscale((colorResolver.__n05f0079fdac83213de485c42(source, colorSpaces.Peek()) as ValueMapBase).GetValues()).Value;
}

/// <summary>
/// Same conversion with an explicit space, used for shading functions whose space comes from the
/// shading rather than the operator stack.
/// </summary>
private double ConvertToGray(double[] components, IImageProcessor colorSpace)
{
IDataSource2 source = PdfObjectFactory.CreateColorWithCache(components, colorSpace, false);
return ToGrayscale((colorResolver.__n05f0079fdac83213de485c42(source, colorSpace) as ValueMapBase).GetValues()).Value;
}
}
