/*
 * Defines a closed set of six algorithm descriptors. Each pairs a name taken from StringTable with
 * an ixj kind, a required primary ObjectIdentifier and an optional secondary one. The only way to
 * get an instance is through the static fields, because the constructor is private, so callers
 * look descriptors up rather than create them. ByName and ByKey are lookup tables built once from
 * those same six instances. ToString returns the name, so a descriptor prints as its ByName key.
 */
using System;
using System.Collections.Generic;

internal sealed class AlgorithmId2
{
	public static readonly AlgorithmId2 Algorithm1 = new AlgorithmId2(StringTable.xjd(-301297523), ixj.bqsi, ObjectIdentifier.datc, ObjectIdentifier.datd);

	public static readonly AlgorithmId2 Algorithm2 = new AlgorithmId2(StringTable.xjd(-301297504), ixj.bqsl, ObjectIdentifier.datc, ObjectIdentifier.datd);

	public static readonly AlgorithmId2 Algorithm3 = new AlgorithmId2(StringTable.xjd(-301297507), ixj.bqsm, ObjectIdentifier.datc, ObjectIdentifier.datd);

	/// <summary>
	/// The only descriptor with no secondary identifier, so HasSecondaryKey returns false for it
	/// and GetSecondaryKey returns null.
	/// </summary>
	public static readonly AlgorithmId2 Algorithm4 = new AlgorithmId2(StringTable.xjd(-301297650), ixj.bqsj, ObjectIdentifier.dath, null);

	public static readonly AlgorithmId2 Algorithm5 = new AlgorithmId2(StringTable.xjd(-301297635), ixj.bqsl, ObjectIdentifier.datd, ObjectIdentifier.datk);

	public static readonly AlgorithmId2 Algorithm6 = new AlgorithmId2(StringTable.xjd(-301297638), ixj.bqsm, ObjectIdentifier.datd, ObjectIdentifier.datk);

	/// <summary>
	/// Keys are the same StringTable entries passed to each instance's constructor, so a
	/// descriptor's GetName() value is its key here.
	/// </summary>
	internal static readonly IDictionary<string, AlgorithmId2> ByName = ksd.cajr<string, AlgorithmId2>().caju(StringTable.xjd(-301297523), Algorithm1).caju(StringTable.xjd(-301297504), Algorithm2)
		.caju(StringTable.xjd(-301297507), Algorithm3)
		.caju(StringTable.xjd(-301297650), Algorithm4)
		.caju(StringTable.xjd(-301297635), Algorithm5)
		.caju(StringTable.xjd(-301297638), Algorithm6)
		.cajs();

	internal static readonly IDictionary<ObjectIdentifier, AlgorithmId2> ByKey = ksd.cajr<ObjectIdentifier, AlgorithmId2>().caju(ObjectIdentifier.datd, Algorithm1).caju(ObjectIdentifier.datd, Algorithm2)
		.caju(ObjectIdentifier.datd, Algorithm3)
		.caju(ObjectIdentifier.dath, Algorithm4)
		.caju(ObjectIdentifier.datd, Algorithm5)
		.caju(ObjectIdentifier.datd, Algorithm6)
		.cajs();

	private readonly string name;

	private readonly ixj kind;

	private readonly ObjectIdentifier primaryKey;

	private readonly ObjectIdentifier secondaryKey;

	public bool HasSecondaryKey()
	{
		return secondaryKey != null;
	}

	public string GetName()
	{
		return name;
	}

	internal ObjectIdentifier GetPrimaryKey()
	{
		return primaryKey;
	}

	internal ObjectIdentifier GetSecondaryKey()
	{
		return secondaryKey;
	}

	public ixj GetKind()
	{
		return kind;
	}

	/// <summary>
	/// Name, kind and primary identifier are required and raise ArgumentNullException when null;
	/// only the secondary identifier may be null.
	/// </summary>
	private AlgorithmId2(string name, ixj kind, ObjectIdentifier primaryKey, ObjectIdentifier secondaryKey)
	{
		this.name = name ?? throw new ArgumentNullException(StringTable.xjd(-301848660));
		this.kind = kind ?? throw new ArgumentNullException(StringTable.xjd(-301848679));
		this.primaryKey = primaryKey ?? throw new ArgumentNullException(StringTable.xjd(-301848682));
		this.secondaryKey = secondaryKey;
	}

	public override string ToString()
	{
		return GetName();
	}
}
