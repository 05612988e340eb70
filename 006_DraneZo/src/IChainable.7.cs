/*
 * COM-visible contract whose Then takes an action on an ILoggerScope and returns an IChainable, so
 * calls can be chained.
 */
using System;
using System.Linq;
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IChainable
{
    IChainable Then(global::System.Action<ILoggerScope> p0);
}
