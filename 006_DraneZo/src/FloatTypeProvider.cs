/*
 * Supplies a record reader with exactly six field types, every one of them float.
 */
using System;
using System.Collections.Generic;

internal abstract class FloatTypeProvider : RecordReaderBase2
{
	protected override List<Type> GetFieldTypes()
	{
		return new List<Type> { typeof(float), typeof(float), typeof(float), typeof(float), typeof(float), typeof(float) };
	}
}
