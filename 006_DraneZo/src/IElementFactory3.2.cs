/*
 * Factory that creates tab items, state stores, layouts and loggers from the contexts passed in.
 */
#pragma warning disable
using System;

internal interface IElementFactory3: nyp, dum
{
    wik CreateTabItem(iln tabOrderItem);
    IStateStore CreateStateStore(IWindowHost context);
    vvx CreateLayout(IWindowHost context);
    IConsoleLogger CreateLogger(IServiceProvider objectSupplier);
}
