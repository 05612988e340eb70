/*
 * Declares a single Handle method that takes any object.
 */
using DraneZo;

internal interface IHandler
{
    void Handle(object value);
}
