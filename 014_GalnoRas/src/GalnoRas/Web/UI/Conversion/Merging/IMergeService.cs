using System;
using System.Collections.Generic;

namespace Galnoras.Web.UI.Conversion.Merging
{

    /// <summary>
    /// IMergeService is publicly available interface of the Galnoras.Conversion API Merging package, 
    /// and provides methods to perform document merging capability.
    /// </summary>
	public interface IMergeService
    {

        /// <summary>
        /// Merge documents.
        /// </summary>
        /// <param name="filesToMerge">Files to merge.</param>
        /// <param name="targetFileName">Target file name.</param>
        /// <param name="mergedFileType">Type of the merged file.</param>
        MergeJobResult Merge(IEnumerable<string> filesToMerge, string targetFileName, Galnoras.Common.FileType mergedFileType);

        /// <summary>
        /// Stream overload: the merged output goes to targetStream instead of a named file.
        /// </summary>
        MergeJobResult Merge(IEnumerable<ConversionStreamSource> streamsToMerge, System.IO.Stream targetStream, Galnoras.Common.FileType mergedFileType);

        /// <summary>
        /// Starts an asynchronous merge and returns the job id that MergeJobResult, AbortJob and
        /// GetMergedFileName take.
        /// </summary>
        string BeginMerge(IEnumerable<string> filesToMerge, string targetFileName, Galnoras.Common.FileType mergedFileType, int timeout = 0);

        /// <summary>
        /// Stream form of BeginMerge; the returned string is the job id to pass to the other job
        /// methods.
        /// </summary>
        string BeginMerge(IEnumerable<ConversionStreamSource> streamsToMerge, System.IO.Stream targetStream, Galnoras.Common.FileType mergedFileType, int timeout = 0);

        /// <summary>
        /// Gets the result of the asynchronous merge job by jobId.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        MergeJobResult MergeJobResult(string jobId);

        /// <summary>
        /// Abort a merge job by jobId.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        bool AbortJob(string jobId);

        /// <summary>
        /// Gets merged filename available.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        string GetMergedFileName(string jobId);
	}
}
