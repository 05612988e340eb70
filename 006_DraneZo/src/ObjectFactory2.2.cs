/*
 * Delegate that creates an object for a requested Type.
 */
using System;

internal delegate object ObjectFactory2(Type type);
