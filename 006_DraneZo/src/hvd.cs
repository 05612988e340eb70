/*
 * Declares a handler that receives an object together with a Type.
 */
using System;

internal delegate void TypeHandler(object p0, Type p1);
