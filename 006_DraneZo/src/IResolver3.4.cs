/*
 * Resolves a wv item to an ITextSpan2.
 */
using System.Runtime.CompilerServices;

       internal interface IResolver3
    {
        ITextSpan2 Resolve(wv item);
    }
