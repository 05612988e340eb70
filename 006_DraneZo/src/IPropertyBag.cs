/*
 * Named value map and stream object that enumerates string-keyed stream objects and adds many
 * typed getters, grouped as primary, secondary, tertiary, quaternary, inherited and active
 * variants of styles, brushes, colors, filters, lists, nodes and values.
 */
using System.Collections.Generic;
using System.Collections;
internal interface IPropertyBag : DocumentContext, IEnumerable<KeyValuePair<string,IStreamObject>>, INamedValueMap, IStreamObject
{
INumericValue GetPrimaryStyle();
INumericValue GetSecondaryStyle();
INumericValue GetTertiaryStyle();
INumericValue GetInheritedStyle();
IMutableNodeList GetPrimaryColor();
INamedValue GetPrimaryDefinition();
IFlagValue GetPrimaryList();
INumericValue GetActiveStyle();
IMutableNodeList GetActiveColor();
IDoubleSeries GetPrimaryFilter();
IStreamObject GetNamedValue();
IDoubleSeries GetSecondaryFilter();
IStreamObject GetSecondaryValue();
IStreamObject GetTertiaryValue();
IStreamObject GetInheritedValue();
IStreamObject GetPrimaryValue();
INumericValue GetPrimaryBrush();
INumericValue GetSecondaryBrush();
IFlagValue GetSecondaryList();
IStreamObject GetTertiaryNode();
IStreamObject GetQuaternaryNode();
INumericValue GetTertiaryBrush();
INumericValue GetQuaternaryBrush();
IFlagValue	GetTertiaryList();
IFlagValue	GetSecondaryEvents();
/// <summary>
/// The only void member declared directly on this interface.
/// </summary>
void	Reset();
}
