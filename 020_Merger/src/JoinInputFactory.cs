/*
 * Converts loaded metadata into page and document info objects, and wraps input streams with the
 * password handler that PasswordParameterFactory picks for the load type.
 */
using System.Collections.Generic;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Domain.Result;
using System.Linq;
using System.IO;

internal static class JoinInputFactory
{
	public static IPageInfo ToPageInfo(DocumentPart pi)
	{
		// The second PageInfo argument is always true; the page number is copied from the part
		// unchanged.
		return new PageInfo(pi.GetPageNumber(), true, pi.GetWidth(), pi.GetHeight());
	}

	public static IPageInfo[] ToPageInfoArray(DocumentPart[] pages)
	{
		List<IPageInfo> pageInfo = new List<IPageInfo>();
		foreach (DocumentPart pi in pages)
		{
			pageInfo.Add(ToPageInfo(pi));
		}
		return pageInfo.ToArray();
	}

	public static IDocumentInfo ToDocumentInfo(ILoadOptions options, FileMetadata di)
	{
		// Pages in the result keep the order of the metadata's parts.
		IPageInfo[] pageInfo = ToPageInfoArray(di.GetParts().ToArray());
		return new DocumentInfo(options.Type, pageInfo, di.GetSize());
	}

	public static LoadSettings CreateStreamSource(Stream input)
	{
		return new LoadSettings(input);
	}

	public static LoadSettings CreateTypedSource(ILoadOptions options, Stream input)
	{
		return new LoadSettings(input, PasswordParameterFactory.GetHandler(options.Type));
	}

	public static DocumentSource CreatePasswordSource(Stream input, ILoadOptions loadOptions)
	{
		return new DocumentSource(input, PasswordParameterFactory.GetHandler(loadOptions.Type), loadOptions.Password);
	}

	/// <summary>
	/// The page list is copied into a new List&lt;int&gt;, so later changes to joinOptions.Pages do
	/// not reach the source.
	/// </summary>
	public static DocumentSource CreatePagedSource(Stream input, ILoadOptions loadOptions, IJoinOptions joinOptions)
	{
		return new DocumentSource(input, PasswordParameterFactory.GetHandler(loadOptions.Type), loadOptions.Password, new List<int>(joinOptions.Pages));
	}
}
