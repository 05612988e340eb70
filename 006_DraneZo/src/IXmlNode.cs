/*
 * Script node with a generic Convert, a null test and its type name.
 */
using System;

internal interface IXmlNode : IConvertMeta, IScriptInvoker
{
    object Convert<T>();

    Boolean IsNull();

    String GetTypeName();
}
