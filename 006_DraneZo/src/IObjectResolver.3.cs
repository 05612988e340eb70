/*
 * Finds ifw entries for a System.Type and a target object. ResolveAll returns a sequence of them,
 * while Resolve returns a single one chosen by name, and ignoreCase selects case-insensitive name
 * matching.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IObjectResolver
{
    System.Collections.Generic.IEnumerable<ifw> ResolveAll(System.Type type, object target);

    ifw Resolve(System.Type type, object target, string name, bool ignoreCase);
}
