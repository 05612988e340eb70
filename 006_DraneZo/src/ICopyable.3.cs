/*
 * Adds a typed GetCopy to ICloneable's Clone, which returns object.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface ICopyable<T> : System.ICloneable
    {
        T GetCopy();
    }
