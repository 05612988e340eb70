/*
 * Searches for a chain of DataSources that starts from a certificate matching the host and ends at
 * a source accepted by ReferenceHelper.bwoq. It returns a DiagnosticReport built from the first
 * chain found. Resolve gathers candidate certificates from the match sources in the options and
 * turns each candidate's subject entries into a set of starting sources. It then runs BuildPath
 * depth-first from each start until one succeeds. BuildPath keeps the current chain in one shared
 * list, adding a source on entry and removing it on failure. It stores the latest failure in
 * lastError, which Resolve wraps as the cause when no chain is found.
 */
using System;
using System.Collections.Generic;

internal sealed class DependencyResolver2
{
	private Exception lastError;

	public DependencyResolver2()
	{
	}

	public DiagnosticReport Resolve(TraversalOptions options)
	{
		SheetHost host = (object)options.alpr() as SheetHost;
		if (host == null)
		{
			throw new EvaluationException(StringTable.xjd(-301839436) + typeof(SheetHost).FullName + StringTable.xjd(-301191357) + typeof(DependencyResolver2).FullName + StringTable.xjd(-301839484));
		}
		HashSet<CertificateWrapper2> candidates;
		try
		{
			candidates = CollectMatches((IMatchable<CertificateWrapper2>)host, options.alpy());
		}
		catch (Exception exception)
		{
			throw new EvaluationException(StringTable.xjd(-301839370), exception);
		}
		// No matching certificate is an error, not a null result.
		if (candidates.Count == 0)
		{
			throw new EvaluationException(StringTable.xjd(-301839420));
		}
		DiagnosticReport report = null;
		foreach (CertificateWrapper2 candidate in candidates)
		{
			Criteria criteria = new Criteria();
			ConfigDefaults[] entries = candidate.GetSubject().aljt();
			HashSet<DataSource> sources = new HashSet<DataSource>();
			for (int i = 0; i < entries.Length; i++)
			{
				try
				{
					// Each subject entry is fed into the same criteria in turn and the collector
					// runs after each, so sources builds up across all entries.
					criteria.qrz(entries[i]);
					ItemCollector.bsoa(sources, criteria, options.alpz());
				}
				catch (Exception exception2)
				{
					throw new EvaluationException(StringTable.xjd(-301839493), exception2);
				}
			}
			if (sources.Count < 1)
			{
				throw new EvaluationException(StringTable.xjd(-301840208));
			}
			List<DataSource> path = new List<DataSource>();
			foreach (DataSource source in sources)
			{
				report = BuildPath(candidate, source, options, path);
				if (report != null)
				{
					break;
				}
			}
			if (report != null)
			{
				break;
			}
		}
		// A failure recorded during the search becomes the inner exception. Without one, a
		// separate no-path error is thrown.
		if (report == null && lastError != null)
		{
			throw new EvaluationException(StringTable.xjd(-301840152), lastError);
		}
		if (report == null && lastError == null)
		{
			throw new EvaluationException(StringTable.xjd(-301840329));
		}
		return report;
	}

	private DiagnosticReport BuildPath(CertificateWrapper2 certificate, DataSource source, TraversalOptions options, IList<DataSource> path)
	{
		// Skipping a source already on the chain stops cycles.
		if (path.Contains(source))
		{
			return null;
		}
		if (options.GetExcludedItems().Contains(source))
		{
			return null;
		}
		// The check runs before the add. With MaxDepth 2, a call proceeds while the path holds up
		// to 3 entries and returns null at 4, because 4 - 1 > 2.
		if (options.GetMaxDepth() != -1 && path.Count - 1 > options.GetMaxDepth())
		{
			return null;
		}
		path.Add(source);
		DiagnosticReport report = null;
		DataRangeResolver resolver = new DataRangeResolver();
		try
		{
			// A source accepted here ends the chain, and the report is built from the path
			// including this source.
			if (ReferenceHelper.bwoq(source, options.alpq()))
			{
				ExportContext2 exportContext = new ExportContext2(path);
				DescriptorBase descriptor;
				try
				{
					descriptor = resolver.Resolve(exportContext, options);
				}
				catch (Exception exception)
				{
					throw new Exception(StringTable.xjd(-301840369), exception);
				}
				return new DiagnosticReport(exportContext, descriptor.GetContext(), descriptor.GetRunner(), descriptor.GetOptions());
			}
			try
			{
				// The result of this call is discarded; only a WorkbookException from it turns
				// into a failure.
				ReferenceHelper.bwop(source, (ExportRequest)options);
			}
			catch (WorkbookException workbookException)
			{
				throw new Exception(StringTable.xjd(-301840290), workbookException);
			}
			HashSet<DataSource> nextSources;
			try
			{
				nextSources = ReferenceHelper.bwop(source, options);
			}
			catch (Exception exception2)
			{
				throw new Exception(StringTable.xjd(-301839980), exception2);
			}
			if (nextSources.Count < 1)
			{
				throw new Exception(StringTable.xjd(-301839936));
			}
			foreach (DataSource current in nextSources)
			{
				// Next sources accepted by the single-argument bwoq are not followed.
				if (!ReferenceHelper.bwoq(current))
				{
					report = BuildPath(certificate, current, options, path);
					if (report != null)
					{
						break;
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure at this step is recorded and treated as a dead end, so the caller's loop
			// still tries the remaining sibling sources.
			lastError = new Exception(StringTable.xjd(-301840001), ex);
		}
		if (report == null)
		{
			// Backtracking keeps the shared path equal to the chain from the start to the caller's
			// source.
			path.Remove(source);
		}
		return report;
	}

	/// <summary>
	/// Unions the matches from every source; a failure in any one source aborts the whole
	/// collection, wrapped in a new exception.
	/// </summary>
	internal static HashSet<CertificateWrapper2> CollectMatches(IMatchable<CertificateWrapper2> target, IList<IMatchEnumerable<CertificateWrapper2>> sources)
	{
		HashSet<CertificateWrapper2> hashSet = new HashSet<CertificateWrapper2>();
		foreach (IMatchEnumerable<CertificateWrapper2> item in sources)
		{
			try
			{
				hashSet.UnionWith(item.EnumerateMatches(target));
			}
			catch (Exception innerException)
			{
				throw new Exception(StringTable.xjd(-301840051), innerException);
			}
		}
		return hashSet;
	}
}
