using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies the source of paper for a printer.
    /// </summary>
    public sealed class PaperSource
    {
        private int rawKind;
        private string sourceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class with default values.
        /// </summary>
        public PaperSource()
        {
            // 257 is at or above 256, so Kind reads back as Custom for a source built with this
            // constructor.
            RawKind = 257; // PaperSourceKind.Custom
            SourceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSource"/> class with the specified kind and name
        /// </summary>
        /// <param name="kind">A <see cref="PaperSourceKind"/> value representing the source's type.</param>
        /// <param name="name">A string value that specifies the source's name.</param>
        public PaperSource(PaperSourceKind kind, string name)
        {
            RawKind = (int)kind;
            // The name is stored as passed. A null name stays null here, whereas the parameterless
            // constructor starts from an empty string.
            SourceName = name;
        }

        // https://learn.microsoft.com/en-us/dotnet/api/system.drawing.printing.papersourcekind?view=dotnet-plat-ext-7.0
        // by Microsoft Docs to have additional help: In some cases, the value of the RawKind property might be larger than the highest value in the PaperSourceKind enumeration. 
        // If that occurs, the PaperSourceKind property is set to PaperSourceKind.Custom and is undefined. To make sure you know the type of paper source, 
        // compare PaperSource.RawKind to the values in PaperSourceKind.
        /// <summary>
        /// Gets or sets the kind of the paper source.
        /// </summary>
        public PaperSourceKind Kind
        {
            // Any raw value of 256 or more is reported as Custom, while RawKind keeps the exact
            // number. For example, RawKind 260 reads as Kind Custom with RawKind still 260.
            // Setting Kind overwrites RawKind with the enum's numeric value.
            get => RawKind >= 256 ? PaperSourceKind.Custom : (PaperSourceKind)RawKind;
            set => RawKind = (int)value;
        }

        /// <summary>
        /// <para>Raw kind of the paper source.</para>
        /// <para>Possible values are defined in the PaperSourceKind enumeration. In some cases, the value might be greater than the highest value defined by the PaperSourceKind enumeration.</para>
        /// </summary>
        public int RawKind
        {
            get => rawKind;
            set => rawKind = value;
        }


        /// <summary>
        /// Gets or sets the source that the printer uses to pick the paper.
        /// </summary>
        public string SourceName
        {
            get => sourceName;
            set => sourceName = value;
        }

        /// <summary>
        /// Provides some interesting information about the PaperSource in String form.
        /// </summary>
        /// <returns>A System.String representing the current PaperSource.</returns>
        public override string ToString()
        {
            // Only Kind is printed, so different raw values of 256 or more all show as Custom.
            return $"[PaperSource: SourceName={SourceName}, Kind={Kind}]";
        }
    }
}
