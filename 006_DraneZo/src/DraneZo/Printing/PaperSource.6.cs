using System.Drawing.Printing;

namespace DraneZo.Printing
{
	/// <summary>
	/// Specifies the paper tray from which the printer gets paper.
	/// </summary>
	public sealed class PaperSource
	{
		private int rawKind;
		private string sourceName;

		/// <summary>
		/// Initializes a new instance of the <see cref="PaperSource"/> class.
		/// </summary>
		public PaperSource()
		{
			// 257 is above 255, so Kind reports Custom for a default tray while RawKind keeps 257.
			RawKind = 257;
			SourceName = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PaperSource"/> class.
		/// </summary>
		/// <param name="kind">The kind of the paper source.</param>
		/// <param name="name">The name of the paper source.</param>
		public PaperSource(PaperSourceKind kind, string name)
		{
			RawKind = (int)kind;
			// The name is stored as given, including null; only the parameterless constructor
			// supplies an empty string.
			SourceName = name;
		}

		/// <summary>
		/// Gets or sets the <see cref="PaperSourceKind"/> value that represents this paper source.
		/// </summary>
		public PaperSourceKind Kind
		{
			get
			{
				checked
				{
					// Every raw value above 255 reads back as Custom; values up to 255, even
					// undefined or negative ones, are cast unchanged.
					if (RawKind > 255)
					{
						return PaperSourceKind.Custom;
					}
					return (PaperSourceKind)RawKind;
				}
			}
			set
			{
				RawKind = (int)value;
			}
		}

		/// <summary>
		/// Gets or sets an integer value representing one of the standard paper source kinds or a custom paper source kind.
		/// </summary>
		public int RawKind
		{
			get
			{
				return rawKind;
			}
			set
			{
				rawKind = value;
			}
		}

		/// <summary>
		/// Gets or sets a string value representing the name of this paper source.
		/// </summary>
		public string SourceName
		{
			get
			{
				return sourceName;
			}
			set
			{
				sourceName = value;
			}
		}

		public override string ToString()
		{
			// Uses Kind, so a raw value above 255 is shown as Custom, not as its number.
			return string.Format(StringDecoder.cnxq(-1297541882), SourceName, Kind);
		}
	}

	/// <summary>
	/// Provides extensions for DraneZo.Printing.PaperSource class.
	/// </summary>
	public static class PaperSourceExtensions
	{
		/// <summary>
		/// Converts the specified DraneZo.Printing.PaperSource to System.Drawing.Printing.PaperSource object.
		/// </summary>
		/// <param name="paperSource">The paper source to convert.</param>
		/// <returns>An instance of <see cref="System.Drawing.Printing.PaperSource"/> class with converted properties.</returns>
		public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
		{
			// RawKind is copied instead of Kind, so custom tray numbers above 255 survive the
			// conversion both ways.
			System.Drawing.Printing.PaperSource paperSource2 = new System.Drawing.Printing.PaperSource();
			paperSource2.RawKind = paperSource.RawKind;
			paperSource2.SourceName = paperSource.SourceName;
			return paperSource2;
		}

		/// <summary>
		/// Converts the specified System.Drawing.Printing.PaperSource to DraneZo.Printing.PaperSource object.
		/// </summary>
		/// <param name="nativeSource">The native paper source to convert.</param>
		/// <returns>An instance of <see cref="PaperSource"/> class with converted properties.</returns>
		public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
		{
			PaperSource paperSource = new PaperSource();
			paperSource.RawKind = nativeSource.RawKind;
			paperSource.SourceName = nativeSource.SourceName;
			return paperSource;
		}
	}
}  // namespace DraneZo.Printing
