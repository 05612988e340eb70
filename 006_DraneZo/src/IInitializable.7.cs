/*
 * Declares a single parameterless Initialize method.
 */
using System.Runtime.CompilerServices;

       internal interface IInitializable
    {
        void Initialize();
    }
