/*
 * Holds a name, a list of names and an owning Link, each with a getter and a setter.
 */
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface ILinkTarget
{
  string GetName();

  void SetName(string name);

  List<string> GetNames();

  void SetNames(List<string> names);

  Link GetOwner();

  void SetOwner(Link owner);
}
