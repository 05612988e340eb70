/*
 * Lists seven baseline modes, valued zero through six in declaration order.
 */
using System.Runtime.CompilerServices;
using System;

    internal enum BaselineMode
    {
        NormalVertical = 0,
        Top,
        Cap,
        Half,
        Base,
        Bottom,
        ContinuousVertical
    }
