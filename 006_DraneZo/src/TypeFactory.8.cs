/*
 * Creates an object for a requested System.Type, returned as an untyped object.
 */
using System;

internal delegate object TypeFactory(System.Type type);
