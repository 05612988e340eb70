/*
 * Orders FileEntry objects by name with string.Compare, ignoring case unless the constructor's
 * flag asks for case-sensitive order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

internal sealed class NameComparer : IComparer<FileEntry>
{
	private bool caseSensitive;

	internal NameComparer(bool A_0)
	{
		caseSensitive = A_0;
	}

	int IComparer<FileEntry>.Compare(FileEntry A_0, FileEntry A_1)
	{
		return string.Compare(A_0.GetName(), A_1.GetName(), !caseSensitive);
	}
}
