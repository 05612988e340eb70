/*
 * Exports project-management documents to XLSX, the only target listed. WriteOutput saves the
 * whole project with XlsxOptions whose view is computed from the loaded document by ToProjectView.
 * Page-by-page output is not supported, and WritePage always throws NotSupportedException with a
 * resource message.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PribeVik.Saving;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;
using System.Threading;


#nullable enable
internal sealed class SpreadsheetConverter7 : ConverterBase<ProjectDocument, SpreadsheetConvertOptions>
{
	public SpreadsheetConverter7(ConversionRequest settings)
		: base(settings)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ProjectManagementLoader.CanLoad, new FileType[1] { SpreadsheetFileType.Xlsx });

	protected override void WriteOutput(ProjectDocument file, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		ProjectDocument obj = file;
		XlsxOptions val = new XlsxOptions();
		// The same loaded document is read twice, once to compute the view and once to save, so
		// the view matches the project being written.
		val.View = ProjectViewExtensions.ToProjectView(obj.GetDocument());
		obj.GetDocument().Save(output, val);
	}

	protected override void WritePage(ProjectDocument file, Stream output, int page, CancellationToken cancellationToken = default(CancellationToken))
	{
		throw new NotSupportedException(ResourceStrings.dgc(1061109335));
	}
}
