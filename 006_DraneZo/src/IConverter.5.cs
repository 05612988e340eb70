/*
 * Groups four conversions: a ShapeGroup into an IGeometryContext; a jyf into a page provider (with
 * wks settings) or into encoded text; and a tsg range with a ComparisonResult into an
 * ITimedResource.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IConverter
{
    IGeometryContext Convert(ShapeGroup group);

    IPageProvider ConvertWith(jyf source, wks settings);

    IEncodedText ConvertToValue(jyf source);

    ITimedResource ConvertRange(tsg range, ComparisonResult comparison);
}
