/*
 * Registers one yne item with the implementer.
 */
using System.Runtime.CompilerServices;

       internal interface IRegistrar
    {
        void Register(yne item);
    }
