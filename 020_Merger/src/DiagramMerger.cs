/*
 * Builds one diagram from several sources: it starts with a new diagram, copies masters from the
 * first source only, appends each source's selected pages with fresh IDs, removes the page at
 * index 0, trims pages and saves to a stream in the requested format.
 */
using System.IO;
using System.Collections.Generic;
using Aspose.Diagram;

sealed class DiagramMerger : DiagramExporterBase, IDiagramMerger
{
	public DiagramMerger()
	{
	}
	
	public Stream MergeToStream(List<DocumentSource>  documents, FileFormat2 format)
	{
		var result = new DiagramLoader2().atu;
		var maxId = 0;
		foreach (Page page in result.Pages)
			maxId = maxId > page.ID ? maxId : page.ID;
		for (var index = 0; index < documents.Count; index++)
		{
			var loadOptions = new DiagramLoadOptions(documents[index].GetFileFormat(), documents[index].GetFileName());
			var source = new DiagramLoader2(documents[index].GetStream(), loadOptions).atu;
			if (index == 0)
			{
				foreach (Aspose.Diagram.Master master in source.Masters)
					result.Masters.Add(master);
			}
			foreach (var pageNumber in documents[index].GetPageRange(source.Pages.Count))
			{
				var sourcePage = source.Pages[pageNumber - 1];
				// IDs continue above the highest ID seen so far, so appended pages never clash
				// with each other or with pages already present.
				sourcePage.ID = ++maxId;
				result.Pages.Add(sourcePage);
			}
		}
		result.Pages.Remove(result.Pages[0]);
		TrimPages(result);
		return SaveToStream(result, format);
	}
}
