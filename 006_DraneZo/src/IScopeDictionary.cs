/*
 * String-keyed enumeration of PdfObject entries that also exposes a root scope, call stack, frame,
 * depth, environment, globals, modules and a snapshot toggle.
 */
using System.Collections.Generic;

interface IScopeDictionary : IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    new ITextValue GetRootScope();
    CallStack GetCallStack();
    INumericValue GetFrame();
    ScopeEnvironment GetEnvironment();
    GlobalScope GetGlobals();
    ModuleTable GetModules();
    new INumericValue GetDepth();
    new IToggle GetSnapshot();
}
