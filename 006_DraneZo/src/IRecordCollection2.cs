/*
 * Disposable extended node that exposes an aca record set.
 */
using System.Runtime.CompilerServices;
using System;

       internal interface IRecordCollection2 : IExtendedNode, System.IDisposable
    {
        aca GetRecordSet();
    }
