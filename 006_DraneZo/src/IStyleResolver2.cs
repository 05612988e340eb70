/*
 * Builds EncoderOptions from a string-to-string option dictionary.
 */
using System.Collections.Generic;

internal interface IStyleResolver2
{
  EncoderOptions ApplyOptions(Dictionary<string, string> options);
}
