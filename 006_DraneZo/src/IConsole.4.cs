/*
 * DOM interface named Console, with one log method taking an object array.
 */
using System;

[DomInterface]
[DomName("Console")]
internal interface IConsole
{
    [DomName("log")]
    void log(object [] args);
}
