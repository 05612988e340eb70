/*
 * Declares a delegate type that takes an object resolver, a type resolver, a sequence of vuf
 * members and an int depth, and returns an IVisitor6.
 */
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

internal delegate IVisitor6 ElementFactory(IObjectResolver resolver, ITypeResolver2 typeResolver, System.Collections.Generic.IEnumerable<vuf> members, int depth);
