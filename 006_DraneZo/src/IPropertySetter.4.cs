/*
 * Serializes values to an IByteWriter: columns singly, as arrays or in a string-keyed map, plus
 * booleans, ints, strings, nulls, doubles and fonts, and reads one Column back from an
 * IStreamReader.
 */
using System;
using System.Collections.Generic;

internal interface IPropertySetter
{

    void   WriteColumn(IByteWriter writer, Column column, IElementContext context);
    void   WriteColumns(IByteWriter writer, Column[] columns, IElementContext context);
    void   WriteBoolean(IByteWriter writer, bool value);
    void   WriteMap(IByteWriter writer, Dictionary<string, Column> map, IElementContext context);
    void   WriteInteger(IByteWriter writer, int value);
    void   WriteString(IByteWriter writer, string value);
    void   WriteNull(IByteWriter writer);
    void   WriteDouble(IByteWriter writer, double value);
    void   WriteFont(IByteWriter writer, FontDescriptor font, IElementContext context);
    /// <summary>
    /// Nullable&lt;Column&gt; only compiles if Column is a value type, and it lets a read come back
    /// as null instead of a Column.
    /// </summary>
    Nullable<Column>   ReadColumn(IStreamReader reader);
}
