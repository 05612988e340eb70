/*
 * Describes a named kind with a content category, a required primary ObjectIdentifier and an
 * optional fallback ObjectIdentifier, exposed as fixed static instances. The constructor is
 * private, so only this class creates entries. The two dictionaries look entries up by name and by
 * ObjectIdentifier.
 */
using System;
using System.Collections.Generic;
namespace Aspose.Cells
{
internal sealed class ExtendedFormatTable
	{
		private readonly string name;

		private readonly CipherAlgorithm3 category;

		private readonly ObjectIdentifier primaryPath;

		private readonly ObjectIdentifier fallbackPath;

		/// <summary>
		/// name, category and primaryPath must be non-null or ArgumentNullException is thrown;
		/// fallbackPath may be null, and HasFallback then reports false.
		/// </summary>
		private ExtendedFormatTable(string name, CipherAlgorithm3 category, ObjectIdentifier primaryPath, ObjectIdentifier fallbackPath)
		{
			this.name = (name ?? throw new ArgumentNullException(StringTable.Get(-301843272)));
			this.category = (category ?? throw new ArgumentNullException(StringTable.Get(-301843275)));
			this.primaryPath = (primaryPath ?? throw new ArgumentNullException(StringTable.Get(-301843294)));
			this.fallbackPath = fallbackPath;
		}

		/// <summary>
		/// Twenty-four shared entries; being readonly, each reference stays fixed once the type is
		/// initialized.
		/// </summary>
		public static readonly ExtendedFormatTable PartKind01;

		public static readonly ExtendedFormatTable PartKind02;

		public static readonly ExtendedFormatTable PartKind03;

		public static readonly ExtendedFormatTable PartKind04;

		public static readonly ExtendedFormatTable PartKind05;

		public static readonly ExtendedFormatTable PartKind06;

		public static readonly ExtendedFormatTable PartKind07;

		public static readonly ExtendedFormatTable PartKind08;

		public static readonly ExtendedFormatTable PartKind09;

		public static readonly ExtendedFormatTable PartKind10;

		public static readonly ExtendedFormatTable PartKind11;

		public static readonly ExtendedFormatTable PartKind12;

		public static readonly ExtendedFormatTable PartKind13;

		public static readonly ExtendedFormatTable PartKind14;

		public static readonly ExtendedFormatTable PartKind15;

		public static readonly ExtendedFormatTable PartKind16;

		public static readonly ExtendedFormatTable PartKind17;

		public static readonly ExtendedFormatTable PartKind18;

		public static readonly ExtendedFormatTable PartKind19;

		public static readonly ExtendedFormatTable PartKind20;

		public static readonly ExtendedFormatTable PartKind21;

		public static readonly ExtendedFormatTable PartKind22;

		public static readonly ExtendedFormatTable PartKind23;

		public static readonly ExtendedFormatTable PartKind24;

		internal static readonly IDictionary<string, ExtendedFormatTable> kindsByName;

		internal static readonly IDictionary<ObjectIdentifier, ExtendedFormatTable> kindsByPath;

		/// <summary>
		/// Callers should check this before GetFallbackPath, which otherwise returns null.
		/// </summary>
		public bool HasFallback()
		{
			return this.fallbackPath != null;
		}

		public string GetName()
		{
			return this.name;
		}

		internal ObjectIdentifier GetPrimaryPath()
		{
			return this.primaryPath;
		}

		internal ObjectIdentifier GetFallbackPath()
		{
			return this.fallbackPath;
		}

		public CipherAlgorithm3 GetContentCategory()
		{
			return this.category;
		}

		/// <summary>
		/// Entries print as their name.
		/// </summary>
		public override string ToString()
		{
			return this.GetName();
		}
	}
}
