/*
 * Delegate that builds an IContextVisitor from resolvers, converter registries and an int.
 */
using System.Collections.Generic;


internal delegate IContextVisitor VisitorFactory(
  IAttributeResolver p0,
  ITypeResolver2 p1,
  IEnumerable<IConverterRegistry> p2,
  int p3);
