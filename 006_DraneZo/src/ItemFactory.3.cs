/*
 * Declares a delegate that builds a context runner from a resolver, a type mapper, several object
 * mappers and a depth.
 */
using System.Collections.Generic;

internal delegate IContextRunner ItemFactory(IDynamicResolver resolver, ITypeMapper typeMapper, IEnumerable<IObjectMapper> mappers, int depth);
