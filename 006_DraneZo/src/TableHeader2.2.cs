/*
 * Table header with ushort major and minor versions and a uint offset.
 */
using DraneZo.Facades;
using DraneZo.Text;
using System.Xml.XPath;
internal struct TableHeader2
{
public ushort MajorVersion;
public ushort MinorVersion;
public uint Offset;
}
