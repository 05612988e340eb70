/*
 * Parameterless delegate that returns nothing.
 */
using System.Runtime.CompilerServices;

    internal delegate void VoidCallback();
