/*
 * Maps one CodeToken to another and reports a ushort code.
 */
using System.Runtime.Remoting;
using System.Runtime.Versioning;

#nullable disable
internal interface ICodeMapper
{
  CodeToken MapValue(CodeToken p0);

  ushort GetCode();
}
