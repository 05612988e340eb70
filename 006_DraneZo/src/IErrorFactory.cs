/*
 * Builds an untyped error object from an integer code and an Exception.
 */
using System;

#nullable disable
internal interface IErrorFactory
{
  object CreateError(int p0, Exception p1);
}
