/*
 * Value node offering a generic Convert, a null test and GetValue, all of which return object.
 */
using System;

internal interface IElementNode : IConvertMeta, IScriptInvoker
{
    object Convert<T>();

    Boolean IsNull();

    object GetValue();
}
