/*
 * A callback that receives an object instance together with a Type.
 */
using System;

internal delegate void TypeHandler(object instance, Type type);
