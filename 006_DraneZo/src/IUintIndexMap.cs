/*
 * Maps uint codes to int indices and back; ToCodeList returns a list of codes for one index, and
 * AddMapping accepts int, uint, char or long values.
 */
using System.Collections.Generic;

internal interface IUintIndexMap : IObjectIdPool
{
  int ToInt(uint code);

  uint ToUnsigned(int index);

  List<uint> ToCodeList(int index);

  void AddMapping(uint code, int value);

  void AddMapping(uint code, uint value);

  void AddMapping(uint code, char value);

  void AddMapping(uint code, long value);
}
