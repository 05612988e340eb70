/*
 * Declares the token reader's mode enum with three settings, plus private state fields: an object
 * parser, resources, a saved position and a byte buffer with its length.
 */
using System;
using DraneZo;

internal sealed partial class PdfTokenReader : PdfBaseReader, ITextReader, IDisposable, IRandomAccessStream
{
	internal enum ReaderMode
	{
		Normal,
		Tolerant,
		Strict
	}

	private readonly ObjectParser objectParser;

	private IBooleanState booleanState;

	private ReaderMode mode;

	private INodeInfo resources;

	private long savedPosition;

	private byte[] buffer;

	private int bufferLength;

	private sck_placeholder_guard guard_unused_never;
}
