/*
 * Builds from a wtk and two string-keyed pyy dictionaries.
 */
using System.Collections.Generic;
using System.ComponentModel;

#nullable disable
internal interface IResourceBuilder
{
  [Localizable(true)]
  void Build(wtk p0, IDictionary<string, pyy> p1, IDictionary<string, pyy> p2);
}
