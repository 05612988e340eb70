/*
 * Runs a sequence of stream filters as one. The input is first copied into output, then each child
 * in turn reads the previous result from a scratch MemoryStream and rewrites output from empty.
 */
using System;

using System.IO;

internal sealed class ChainedFilter : IStreamFilter2
{
	private readonly IStreamFilter2[] filters;

	public ChainedFilter(params IStreamFilter2[] children)
	{
		filters = children;
	}

	public IStreamFilter2[] GetChildren()
	{
		return filters;
	}

	public ObjectKind3 CreateContext()
	{
		return ObjectKind3.Chain;
	}

	public void Transform(Stream input, Stream output, int index, params object[] args)
	{
		// Both streams must be seekable and output must allow SetLength. With no children, output
		// ends as a plain copy of input.
		input.Seek(0L, SeekOrigin.Begin);
		output.Seek(0L, SeekOrigin.Begin);
		PdfUtility.CopyStream(input, output);
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			for (int i = 0; i < GetChildren().Length; i++)
			{
				memoryStream.SetLength(0L);
				output.Seek(0L, SeekOrigin.Begin);
				PdfUtility.CopyStream(output, memoryStream);
				output.SetLength(0L);
				// Each child receives its own position i as the index, not the index passed to
				// this method.
				GetChildren()[i].Transform(memoryStream, output, i, args);
			}
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
		// Both streams are rewound so callers read the result from the start.
		input.Seek(0L, SeekOrigin.Begin);
		output.Seek(0L, SeekOrigin.Begin);
	}

	public bool IsReversible()
	{
		return false;
	}
}
