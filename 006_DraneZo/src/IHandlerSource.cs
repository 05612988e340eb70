/*
 * Supplies handlers and a selector that maps any object to a sequence of strings.
 */
using System;
using System.Collections.Generic;

#nullable disable
internal interface IHandlerSource
{
  vxs GetHandlers();

  Func<object, IEnumerable<string>> GetSelector();
}
