/*
 * Script host exposing a value flag, a current object and a generic typed getter that still
 * returns object.
 */
using System.Runtime.CompilerServices;

       internal interface ISourceValue : IScriptHost, hrc
    {
        bool HasValue();
        object GetCurrent();
        object GetTypedValue<T>();
    }
