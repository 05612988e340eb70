/*
 * Script-visible version of the web URLSearchParams methods, named through Tag attributes; Get
 * returns one string, GetAll returns an IList, and enumeration yields string arrays.
 */
using System.Collections;
using System.Collections.Generic;

[System . Runtime . InteropServices . ComVisible (true)]
[Scriptable]
[Tag ("UrlSearchParams")]
[Scope (ElementKind.All)]
internal interface UrlSearchParams : IEnumerable<string[]>, IEnumerable
{
  [Tag ("append")]
  void Append(string name, string value);

  [Tag ("delete")]
  void Delete(string name);

  [Tag ("get")]
  string Get(string name);

  [Tag ("getAll")]
  IList<string> GetAll(string name);

  [Tag ("has")]
  bool Has(string name);

  [Tag ("set")]
  void Set(string name, string value);

  [Tag ("sort")]
  void Sort();
}
