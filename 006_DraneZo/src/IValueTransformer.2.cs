/*
 * Clone returns IValueTransformer, not object, so no cast is needed.
 */
using System;

internal interface IValueTransformer
{
    TransformValue Convert(TransformValue value);
    IValueTransformer Clone();
}
