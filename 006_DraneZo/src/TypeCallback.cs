/*
 * Callback delegate that receives an object and a Type and returns nothing.
 */
using System;

internal delegate void TypeCallback(object p0, Type p1);
