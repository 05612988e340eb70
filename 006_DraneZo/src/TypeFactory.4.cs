/*
 * Delegate returning an object for a requested Type.
 */
using System;

internal delegate object TypeFactory(Type type);
