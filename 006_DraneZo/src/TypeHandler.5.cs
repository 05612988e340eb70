/*
 * Callback receiving an object and a Type, returning nothing.
 */
using System;

#nullable disable
internal delegate void TypeHandler(object p0, Type p1);
