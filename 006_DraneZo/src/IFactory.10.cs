/*
 * Factory contract mapping an AdapterInput to an IFactoryOutput.
 */
using DraneZo;

internal interface IFactory
{
    IFactoryOutput Create(AdapterInput input);
}
