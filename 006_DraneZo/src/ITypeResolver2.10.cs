/*
 * Try-style resolver from a bgc that delivers a Type through a ref argument.
 */
using System;

#nullable disable
internal interface ITypeResolver2
{
  bool TryResolve(bgc p0, ref Type p1);
}
