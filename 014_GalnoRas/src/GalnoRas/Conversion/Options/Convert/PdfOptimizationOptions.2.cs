using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Pdf optimization options.
    /// </summary>
    [Serializable]
	public sealed class PdfOptimizationOptions : ValueObject
	{
		/// <summary>
		/// Gets or sets whether to link duplicated streams.
		/// </summary>
		/// <remarks>
		/// This operation optimizes the size of your PDF by merging similar streams and decreases the time that may be required for loading a specific page. 
		/// </remarks> 
		[DataMember]
        [DefaultValue(null)]
        public bool? LinkDuplicateStreams { get; set; }
		/// <summary>
		/// Gets or sets whether to Remove unused objects. 
		/// </summary>
		/// <remarks>
		///  Consider the scenario when you have created an empty attachment and set it as the document level. If this check box is selected, the optimization process will delete the empty attachment.
		/// </remarks> 
		[DataMember]
        [DefaultValue(null)]
		public bool? RemoveUnusedObjects { get; set; }
		/// <summary>
		/// Gets or sets whether to remove unused streams. 
		/// </summary>
		/// <remarks>
		/// The PDF file may contain streams that are not used in a particular document and also you can edit the PDF that was already linearized. In both cases, your PDF document will contain unused objects. We recommend you to remove these unused streams as they are useless and calculating the total size of objects that can be optimized makes no sense without removing them.
		/// </remarks> 
		[DataMember]
        [DefaultValue(null)]
		public bool? RemoveUnusedStreams { get; set; }
		/// <summary>
		/// Gets or sets whether to Compress images
		/// </summary>
		[DataMember]
        [DefaultValue(null)]
		public bool? CompressImages { get; set; }
		/// <summary>
		/// Gets or sets image compression quality, must be in range from 1 to 100. 
		/// </summary>
		/// <remarks>
		/// The smaller the value is, the more image is compressed, that is the quality of image is destroyed and blurred. value less than 70 is not recommended. more than 90 has no difference in output and only increases output size! Better to consider 70.
		/// </remarks> 
		[DataMember]
        [DefaultValue(null)]
		public int? ImageQuality { get; set; }
		/// <summary>
		/// Gets or sets Removes all embedded fonts from the document (System fonts will be used instead).
		/// </summary>
		[DataMember]
        [DefaultValue(null)]
		public bool? UnembedFonts { get; set; }
		/// <summary>
		/// Gets or sets Optimizes used embedded fonts by removing glyphs which is not used in the document.
		/// </summary>
		/// <remarks>
		/// When embedding type0 or truetype fonts, the whole font program is added to the document, even if not all glyphs are used. This way, in some cases (when only several glyphs from big font are used), embedding the whole font produces much bigger documents than required. Use this property with this scenario in mind as it can firstly reduce the size of your documents.
		/// </remarks> 
		[DataMember]
        [DefaultValue(null)]
		public FontSubsetStrategyOptions FontSubsetStrategy { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
                // Each setting is nullable, and null is yielded like any other value, so an unset
                // option and an option set to false or zero count as different settings. Every
                // property added to this class must also be yielded here, or two instances that
                // differ only in that property will compare equal.
                yield return LinkDuplicateStreams;
                yield return RemoveUnusedObjects;
                yield return RemoveUnusedStreams;
                yield return CompressImages;
                // ImageQuality is yielded as it is, so 70 and 71 count as different settings even
                // if they produce the same output. The 1 to 100 range is not checked here, so an
                // out-of-range value still takes part in equality.
                yield return ImageQuality;
                yield return UnembedFonts;
                // FontSubsetStrategy is compared through its own equality. A null strategy is
                // equal only to another null strategy.
                yield return FontSubsetStrategy;
        }
    }
}
