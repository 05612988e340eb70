/*
 * Exposes a FunctionCatalog and a delegate that maps any object to a sequence of names.
 */
using System;
using System.Collections.Generic;

interface IFunctionProvider
{
    FunctionCatalog GetCatalog();
    Func<object, IEnumerable<string>> GetNameSelector();
}
