/*
 * Table extending lbt that finds an index by uint code and a code by index.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface ICodeTable : lbt
    {
        int IndexOf(uint code);
        uint GetCode(int index);
        System.Collections.Generic.List<uint> GetCodeRange(int index);
        /// <summary>
        /// The four SetCode overloads differ only in the value type: int, uint, char or long.
        /// </summary>
        void SetCode(uint code , int value);
        void SetCode(uint code , uint value);
        void SetCode(uint code , char value);
        void SetCode(uint code , long value);
    }
