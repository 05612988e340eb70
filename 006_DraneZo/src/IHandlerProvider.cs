/*
 * Declares one method that returns a whw handler.
 */
using DraneZo;

internal interface IHandlerProvider
{
    whw GetHandler();
}
