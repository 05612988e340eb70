/*
 * Converts a list of IGeometry items into a list of ConvertedItem, guided by ConverterOptions.
 */
using System;
using System.Collections.Generic;

internal interface IItemConverter
{
    List<ConvertedItem> Convert(List<IGeometry> items, ConverterOptions options);
}
