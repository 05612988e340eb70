/*
 * Builder that, from window or service objects, creates a LocationProxy, IDebugContext, Navigator2
 * and IConsole.
 */
using System;

#nullable disable
internal interface IPathBuilder3 : IRecordProvider, IBuildable
{
  LocationProxy CreateReader(BrowserWindow2 p0);

  IDebugContext GetCustomizer(IWindowHost2 p0);

  Navigator2 CreateBuilder(IWindowHost2 p0);

  IConsole CreateMapper(IServiceProvider p0);
}
