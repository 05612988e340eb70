/*
 * Table of fry cells that can be reached by index, by kmk key or through an int-keyed map. It also
 * holds a border, kmk spacing, offset, level and a lock flag, loads from bytes, translates by x
 * and y, and merges with another bcy. Depth and visibility have setters only, and Reset, Commit
 * and Flush are parameterless steps.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface IMetricsTable
    {
        bcy Merge(bcy other);
        bool IsLocked();
        fry GetBorder();
        fry GetCellAt(int index);
        fry FindCell(kmk key);
        int GetOffset();
        int GetLevel();
        kmk GetSpacing();
        System.Collections.Generic.IDictionary<int , fry> GetCellMap();
        void SetOffset(int offset);
        void SetLevel(int level);
        void LoadBytes(byte[] data);
        void SetLocked(bool locked);
        void Reset();
        void SetVisible(bool visible);
        void SetBorder(fry border);
        void Translate(float x , float y);
        void Commit();
        void SetDepth(int depth);
        void SetSpacing(kmk spacing);
        void Flush();
    }
