/*
 * Disposable DOM tree walker that exposes its root node, the whatToShow bitmask and its node
 * filter to script.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Code)]
internal interface ITreeWalker : IDisposable
{
  [SvgElement("root")]
  ChildNode Root { get; }

  [SvgElement("whatToShow")]
  long WhatToShow { get; }

  [SvgElement("filter")]
  INodeFilter Filter { get; }
}
