/*
 * COM-visible interface with one read-only Content property of type FontResult.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface IContentHolder
{
	FontResult Content
	{
		get;
	}
}
