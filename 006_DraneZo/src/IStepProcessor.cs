/*
 * Step run on ivg input, xfh state and cly output, clonable as another IStepProcessor.
 */
using System.Xml.Schema;

internal interface IStepProcessor
{
    void Execute(ivg input, xfh state, cly output);

    IStepProcessor Clone();
}
