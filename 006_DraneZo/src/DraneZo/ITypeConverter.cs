/*
 * Converter contract: check a Type, convert a shr to it, or populate an existing object.
 */
#nullable disable
using System;

namespace DraneZo;

internal interface ITypeConverter
{
  bool CanConvert(Type arg0);

  object Convert(shr arg0, Type arg1);

  void Populate(moe arg0, object arg1, Type arg2);
}
