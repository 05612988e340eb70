/*
 * Configure takes a callback over an ILogScope and returns an IConfigurable, so calls can be
 * chained.
 */
using System;
using System.Runtime.InteropServices;


#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[ElementKind(ApiLevel.Code)]
internal interface IConfigurable
{
  IConfigurable Configure(Action<ILogScope> configure);
}
