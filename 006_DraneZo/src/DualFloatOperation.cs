/*
 * Reads records of two floats into path segments: the first read on an instance calls
 * CreateInitial, every later one calls CreateSubsequent, and nothing here resets isFirst.
 */
using System;
using System.Collections.Generic;

internal abstract class DualFloatOperation : RecordReaderBase2
{
protected abstract PathSeg CreateInitial(float left, float top);
protected abstract PathSeg CreateSubsequent(float left, float top);

bool isFirst = true;

protected override List<Type> GetFieldTypes()
{
return new List<Type>() { typeof(float), typeof(float) };
}

protected override PathSeg __n8422befc387bcf210241da3d()
{
if (isFirst)
{
isFirst = false;
return CreateInitial(floatValues[0], floatValues[1]);
}

return CreateSubsequent(floatValues[0], floatValues[1]);
}
}
