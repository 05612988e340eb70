/*
 * Declares three Register overloads, for tau, for xjf and for the nested type aahr.aaht.
 */
using DraneZo;

internal interface IRegistrar
{
    void Register(tau item);
    void Register(xjf item);
    void Register(aahr.aaht item);
}
