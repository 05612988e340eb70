/*
 * A flag set of item kinds with one bit each, from 0x1 up to 0x200.
 */
using System;
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[Flags]
[Guid("EBD4A8F3-87A4-437C-9396-1623F9A3E737")]
[TypeIdentifier("58ec1461-2129-4db5-8690-9b4d2f63a537", "RallaVik.DMF.Extensibility.ItemTypes")]
public enum ItemTypes
{
	Default = 1,
	Lite = 2,
	Recent = 4,
	Search = 8,
	LiteFolder = 0x10,
	Folder = 0x20,
	Recycle = 0x40,
	Slim = 0x80,
	SearchFileSystem = 0x100,
	Shared = 0x200,
	/// <summary>
	/// 0x3FF is the OR of all ten bits, so `(All &amp; x) == x` for any combination of members.
	/// </summary>
	All = 0x3FF
}
