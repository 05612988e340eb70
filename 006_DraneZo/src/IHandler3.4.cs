/*
 * Handles one item passed as an untyped object.
 */
using System.Runtime.CompilerServices;

       internal interface IHandler3
    {
        void Handle(object item);
    }
