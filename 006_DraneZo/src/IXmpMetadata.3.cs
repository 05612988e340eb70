/*
 * Extends IXmlNodeHolder2 with an IXmlContext, a field type, one or all DraneZo.XmpField entries
 * and a read-only flag. It also has setters for the field and for a string value.
 */
using System.Linq.Expressions;

internal interface IXmpMetadata: IXmlNodeHolder2
{
    IXmlContext GetContext();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool IsReadOnly();
    void SetField( DraneZo.XmpField field );
    void SetValue( string value );
}
