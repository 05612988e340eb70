/*
 * Delegate that produces an object for a given Type.
 */
using System;

delegate object TypeFactory(Type p0);
