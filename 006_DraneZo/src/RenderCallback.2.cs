/*
 * Callback that produces a context visitor from a source, a resolver, converters and a depth.
 */
using System.Collections.Generic;

internal delegate IContextVisitor RenderCallback(yfu source, ITypeResolver resolver, IEnumerable<ITypeConverter> converters, int depth);
