/*
 * Extends an export request with a depth limit and a set of excluded data sources. CreateFrom and
 * Clone both go through the three-argument constructor and then CopyValuesFrom. That method copies
 * the base values and, when the source is also TraversalOptions, the depth and a fresh copy of the
 * exclusion set. From a plain ExportRequest, the depth stays 5 and the set stays empty.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TraversalOptions : ExportRequest
{
	private int maxDepth = 5;

	private HashSet<DataSource> excludedItems = new HashSet<DataSource>();

	public TraversalOptions(ISet<ExpressionSource> sources, IMatchable<DataSource> items)
		: this(sources, items, (IMatchable<CertificateWrapper2>)null)
	{
	}

	public TraversalOptions(ISet<ExpressionSource> sources, IMatchable<DataSource> items, IMatchable<CertificateWrapper2> certificates)
		: base(sources)
	{
		alpk(items);
		alpk(certificates);
	}

	public static TraversalOptions CreateFrom(ExportRequest request)
	{
		TraversalOptions options = new TraversalOptions(request.alpq(), request.alps(), request.alpr());
		options.CopyValuesFrom(request);
		return options;
	}

	public override object Clone()
	{
		TraversalOptions options = new TraversalOptions(alpq(), alps(), alpr());
		options.CopyValuesFrom(this);
		return options;
	}

	public int GetMaxDepth()
	{
		return maxDepth;
	}

	public void SetMaxDepth(int depth)
	{
		// Only values below -1 are rejected, so -1 and 0 are both stored as given.
		if (depth < -1)
		{
			throw new InvalidDepthException(StringTable.xjd(-301838713));
		}
		maxDepth = depth;
	}

	public ISet<DataSource> GetExcludedItems()
	{
		// Returns a copy, and the setter copies its input too, so adding to or removing from those
		// sets leaves the stored one unchanged. Passing null to the setter empties it.
		return new HashSet<DataSource>(excludedItems);
	}

	public void SetExcludedItems(ISet<DataSource> items)
	{
		if (items == null)
		{
			excludedItems = new HashSet<DataSource>();
		}
		else
		{
			excludedItems = new HashSet<DataSource>(items);
		}
	}

	protected override void CopyValuesFrom(ExportRequest obj)
	{
		base.CopyValuesFrom(obj);
		if (obj is TraversalOptions options)
		{
			maxDepth = options.maxDepth;
			excludedItems = new HashSet<DataSource>(options.excludedItems);
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301838650));
		stringBuilder.AppendLine();
		stringBuilder.Append(base.ToString());
		stringBuilder.Append(StringTable.xjd(-301838816));
		stringBuilder.Append(GetMaxDepth());
		stringBuilder.AppendLine();
		stringBuilder.AppendLine(StringTable.xjd(-301353972));
		return stringBuilder.ToString();
	}
}
