/*
 * Delegate that returns an object for a requested Type.
 */
using System;

internal delegate object TypeResolver(Type type);
