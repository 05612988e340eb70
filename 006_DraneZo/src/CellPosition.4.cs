/*
 * Mutable struct of row, column and a flags byte, copied on assignment.
 */
using System.Runtime.CompilerServices;
using System;

    internal struct CellPosition
    {
        public int Row;
        public int Column;
        public byte Flags;
    }
