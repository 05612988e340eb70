/// <summary>
/// Places a copy of a widget annotation onto another page at a given vertical position. The
/// constructor records whether the annotation matches any field in its source page's form. When it
/// does, placement also registers the copy in the target document's form array, creating that array
/// first if it is absent. The copy's rectangle is then shifted vertically and keeps its height.
/// </summary>
internal sealed class FormFieldAnnotation : PlacedItem
{
private DraneZo.Annotations.Annotation annotation;

private bool inForm;
public FormFieldAnnotation(PageContent formWrapper, DraneZo.Annotations.Annotation widgetAnnotation) : base(formWrapper)
{
annotation = widgetAnnotation;
inForm = false;
foreach (DraneZo.Annotations.WidgetAnnotation wrapper in formWrapper.GetPage().hjxx.Form)
{
// A single match is enough. Later fields cannot clear the flag.
if (((DraneZo.Forms.Field)wrapper).heal().__n36ed031f86baed71a7a0b0b7() == widgetAnnotation.heal().__n36ed031f86baed71a7a0b0b7())
inForm = true;

} // foreach
} // FormFieldAnnotation

internal override DraneZo.Rectangle GetBounds()
{
return annotation.Rect;
} // GetBounds

protected override void __nd3b549276c52d46b69b6beab(DraneZo.Page page, double yCoord)
{
DraneZo.Annotations.Annotation fieldWidget = DraneZo.Annotations.Annotation.hebb(page.hjxx.hfra().bnir((IStreamObject)annotation.heal()).GetWav(), page);
page.Annotations.Add(fieldWidget);
IMutableNodeList fields;
IChannelState fieldsEntry;
if (inForm)
{
// The array and its entry are created only when the key is missing, so repeated placements append
// to one shared array.
if (!page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76().__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1580230631)))
{
fields = new JsonArrayNode((DocumentContext)page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42());
fieldsEntry = new LazyPdfObject((DocumentContext)page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42(), page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)fields);
page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76().__n885732ca1f6f240a23f73279(StringDecoder2.GetString(1580230631), (IStreamObject)fieldsEntry);
} // if
page.hjxx.hfmi.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580230631)].GetSdl().Add((IStreamObject)fieldWidget.heal());
} // if

IMutableNodeList interval = fieldWidget.heam()[StringDecoder2.GetString(1580457747)].GetSdl();
// Entries 1 and 3 are the bottom and top y values. For example, [10, 100, 50, 130] placed at
// yCoord 400 becomes [10, 400, 50, 430], keeping a height of 30.
double delta = interval[3].GetSm().DoubleValue() - interval[1].GetSm().DoubleValue();
interval[1] = new NumericValue4(yCoord);
interval[3] = new NumericValue4(yCoord + delta);
fieldWidget.heam().__n885732ca1f6f240a23f73279(StringDecoder2.GetString(1580457747), (IStreamObject)interval);
} // __nd3b549276c52d46b69b6beab
} // FormFieldAnnotation
