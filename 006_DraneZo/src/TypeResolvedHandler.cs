/*
 * Callback that receives an object and a Type and returns nothing.
 */
using System;
using System.IO.Compression;
using System.Runtime.Versioning;
using System.Security;

internal delegate void TypeResolvedHandler(object p0, Type p1);
