/*
 * Disposable contract that opens a bee by string name, with a boolean option.
 */
#nullable disable
using System;

namespace DraneZo;

internal interface IResourceOpener2 : IDisposable
{
  bee OpenResource(string arg0, bool arg1);
}
