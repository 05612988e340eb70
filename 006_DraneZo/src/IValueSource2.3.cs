/*
 * Script host with a value flag, a count and a generic getter that returns object.
 */
using System.Runtime.CompilerServices;

       internal interface IValueSource2 : IScriptHost, hrc
    {
        bool HasValue();
        int GetCount();
        object GetValue<T>();
    }
