/*
 * Returns a list of IFormatOptions for a DomElement and a boolean flag.
 */
using System.Collections.Generic;

#nullable disable
internal interface IFrameReader
{
  IList<IFormatOptions> GetAttributes(DomElement p0, bool p1);
}
