/*
 * Turns a dictionary of string keys and string values into a ConversionResult in one call.
 */
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface IDictionaryConverter
{
  ConversionResult Convert(Dictionary<string, string> values);
}
