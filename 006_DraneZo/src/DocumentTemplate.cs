/*
 * Fills two module tables at setup. The argument list gets a public callback named ".eps" that
 * runs InvokeMethod, and the export table gets the description "EPS file.". CreateNode wraps text
 * in a segment value whose fkmh points back to this module.
 */
using System;
using System.Diagnostics.Contracts;

internal sealed class DocumentTemplate : ModuleBase
{
    protected override void InitializeProperties()
    {
        var argsDict = new ArgumentList(1, false);
        ValueDescriptor descr1 = new ValueDescriptor
         (
           new CallbackFunction(fkmm(), ".eps", new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(InvokeMethod), 0, BindingFlags2.Public),
           true, false, true);
        argsDict[WellKnownKeys.ccos] = descr1;
        fkmv(argsDict);

        var requiredDict = new ExportTable(1);
        ValueDescriptor descr = new ValueDescriptor("EPS file.", BindingFlags2.Public);
        requiredDict[NameRegistry3.Builtin12] = descr;
        fkmw(requiredDict);
    }

    public ArrayObject CreateNode(string content)
    {
        return new ResolvedSymbol.TextSegmentValue(fkmm(), content) { fkmh = this };
    }
}
