/*
 * Callback that receives a value together with a Type.
 */
using System;

internal delegate void TypeHandler(object value, Type type);
