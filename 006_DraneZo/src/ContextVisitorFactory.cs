/*
 * Builds an IContextVisitor from an attribute lookup, a type resolver, a sequence of converters
 * and a depth.
 */
using System.Collections.Generic;

internal delegate IContextVisitor ContextVisitorFactory(IAttributeLookup lookup, ITypeResolver resolver, IEnumerable<ITypeConverter> converters, int depth);
