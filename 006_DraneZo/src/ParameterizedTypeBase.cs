/*
 * Declares the record layout as exactly four consecutive float fields, building a new list per
 * call.
 */
using System;
using System.Collections.Generic;
internal abstract class ParameterizedTypeBase : RecordReaderBase2
{
  protected override List<Type> GetFieldTypes() => new List<Type>
    {
      typeof (float),
      typeof (float),
      typeof (float),
      typeof (float)
    };
}
