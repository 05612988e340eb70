/*
 * Creates an IMeasurable from a string name.
 */
using System.Runtime.CompilerServices;

    internal interface IFactory2
    {
        IMeasurable Create(string name);
    }
