/*
 * Delegate that takes a script object, a type resolver, a sequence of converters and a depth, and
 * returns an IDispatcher.
 */
using System.Collections.Generic;

internal delegate IDispatcher ElementVisitHandler(ScriptObject target, ITypeResolver2 resolver, IEnumerable<ITypeConverter> converters, int depth);
