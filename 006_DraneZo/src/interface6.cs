/*
 * Delegate that produces an object for a given Type.
 */
using System;

internal delegate object TypeFactory(Type type);
