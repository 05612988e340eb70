/*
 * Delegate that builds an IContextVisitor from a locator, a type resolver, a sequence of
 * converters and a depth.
 */
using System;
using System.Collections.Generic;

internal delegate IContextVisitor ProcessingHandler(IInstanceLocator locator, ITypeResolver resolver, System.Collections.Generic.IEnumerable<ITypeConverter> converters, System.Int32 depth);
