/*
 * Applies a qjx patch to the implementing object.
 */
using System.Runtime.CompilerServices;

       internal interface IPatchable
    {
        void Apply(qjx patch);
    }
