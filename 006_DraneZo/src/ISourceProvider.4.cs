/*
 * Supplies one qmq source object.
 */
using System.Runtime.CompilerServices;

       internal interface ISourceProvider
    {
        qmq GetSource();
    }
