/*
 * Declares a COM-visible collection of name and value pairs, enumerable as string arrays, with
 * append, delete, get, get-all, has, set and sort operations.
 */
using System.Runtime.InteropServices; using System.Collections.Generic; using System;
#pragma warning disable

/// <summary>
/// GetAll returns an IList of strings for one name, while Get returns a single string.
/// </summary>
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), qpj("UrlSearchParams"), cvq] internal interface IUrlSearchParams : System.Collections.Generic.IEnumerable<string[]> { [qpj("append")] void Append(string name, string value); [qpj("delete")] void Delete(string name); [qpj("get")] string Get(string name); [qpj("getAll")] System.Collections.Generic.IList<string> GetAll(string name); [qpj("has")] bool Has(string name); [qpj("set")] void Set(string name, string value); [qpj("sort")] void Sort(); }
