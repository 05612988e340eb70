/*
 * A disposable node factory that also creates a FormResult from a DocumentContext.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IFormContext : INodeFactory, IDisposable
{
  FormResult CreateForm(DocumentContext context);
}
