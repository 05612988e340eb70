/*
 * Delegate that returns an object for a given Type.
 */
using System;

internal delegate object ObjectFactory(Type type);
