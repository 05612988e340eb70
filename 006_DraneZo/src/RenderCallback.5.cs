/*
 * Builds a renderer from a resolver, a type mapper, an item sequence and a count.
 */
using System.Collections.Generic;

internal delegate IRenderer4 RenderCallback(IAttributeResolver resolver, ITypeMapper mapper, IEnumerable<nil> items, int count);
