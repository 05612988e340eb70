/*
 * Delegate that produces an object for a requested Type.
 */
using System;

#pragma warning disable 1591

namespace DraneZo;

internal delegate object TypeResolver(Type type);
