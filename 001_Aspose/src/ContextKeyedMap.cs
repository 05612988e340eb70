/*
 * An attribute map tied to a required DataSource. Equality and hash use only that source and
 * ignore the entries, so two maps with the same source but different contents are equal. The hash
 * is the source's hash with every bit inverted, which keeps it consistent with Equals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ContextKeyedMap : AttributeMapBase
{
	public ContextKeyedMap(DataSource dataSource) : base(new Dictionary<ObjectIdentifier, WritableContent>())
	{
		this.dataSource = dataSource ?? throw new ArgumentNullException(StringTable.xjd(-301828792));
	}

	public ContextKeyedMap(DataSource dataSource, IDictionary<ObjectIdentifier, WritableContent> entries) : base(entries)
	{
		this.dataSource = dataSource ?? throw new ArgumentNullException(StringTable.xjd(-301828795));
	}

	public DataSource GetContextKey()
	{
		return this.dataSource;
	}

	public override bool Equals(object obj)
	{
		ContextKeyedMap other = obj as ContextKeyedMap;
		return other != null && this.dataSource.Equals(other.dataSource);
	}

	public override int GetHashCode()
	{
		return ~this.dataSource.GetHashCode();
	}

	private readonly DataSource dataSource;
}
