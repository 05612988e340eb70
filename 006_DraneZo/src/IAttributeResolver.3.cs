/*
 * Looks up reflection info on a type and instance, either every entry or one by name, optionally
 * inherited.
 */
using System;
using System.Collections.Generic;

internal interface IAttributeResolver {
IEnumerable<IReflectionInfo> ResolveAll(Type type, object instance);
IReflectionInfo Resolve(Type type, object instance, string name, bool inherit);
}
