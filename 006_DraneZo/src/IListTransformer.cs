/*
 * Turns a list of IGeometryState items and an abkg into a list of hvr.
 */
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;

#pragma warning disable
internal interface IListTransformer
{
    List<hvr> Transform(List<IGeometryState> tfList, abkg tableImages);
}
