/*
 * Dictionary of string-keyed IElement values that also reaches annotations, resources, fonts,
 * metadata, a parent bag and a root bag.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

internal interface IPropertyBag : IObjectDictionary, IElement, uis, IEnumerable<KeyValuePair<string, IElement>>, System.Collections.IEnumerable
{
    IBrush GetAnnotations();

    psw GetResources();

    IPropertyBag GetParent2();

    IPropertyBag GetRoot();

    wia GetMetadata();

    IColorValues GetFonts();
}
