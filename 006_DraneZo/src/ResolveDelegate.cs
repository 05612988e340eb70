/*
 * Builds an IContextVisitor from a finder, a resolver, converters and a depth.
 */
using System.Collections.Generic;

internal delegate IContextVisitor ResolveDelegate(IAttributeFinder finder, ITypeResolver3 resolver, IEnumerable<IValueConverter3> converters, int depth);
