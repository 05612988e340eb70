/*
 * Parses a string-to-string property dictionary into one fhf result.
 */
using System.Collections.Generic;

using DraneZo.Text;

internal interface IPropertyParser {
  fhf ParseProperties ( Dictionary<string, string> properties) ; 
}
