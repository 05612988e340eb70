/*
 * Looks up binding info for a type on an instance: every match through FindAll, or one by name
 * through Find, with optional case-insensitive matching.
 */
using System;
using System.Collections.Generic;
using System.Collections;

interface IInstanceLocator {
  IEnumerable<IBindingInfo> FindAll(Type type, object instance);
  IBindingInfo Find(Type type, object instance, string name, bool ignoreCase);
}
