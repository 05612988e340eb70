/*
 * Delegate acting on an IDomCollection at an int index, returning nothing.
 */
using System.Runtime.CompilerServices;

    internal delegate void IndexedAction(IDomCollection collection , int index);
