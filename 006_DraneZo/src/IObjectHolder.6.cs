/*
 * DOM node that holds one object value, with a getter and a setter.
 */
using System;

interface IObjectHolder : IDomNode
{
    Object GetValue();
    void SetValue(Object value);
}
