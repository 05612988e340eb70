/*
 * Disposable base for node traversal, exposed to script, with root, whatToShow value and filter as
 * read-only properties.
 */
using System;


[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface INodeTraversal : IDisposable
{
  [DomName("root")]
  Config Root { get; }

  [DomName("whatToShow")]
  long WhatToShow { get; }

  [DomName("filter")]
  INodeFilter Filter { get; }
}
