/*
 * Defines a fixed set of GIS file types as static instances, each built by a private constructor
 * from an extension and a description read from ResourceStrings. Two arrays mark some of them as
 * excluded sources or targets, and two overrides create the matching option objects.
 */
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;

namespace GalnoRas.Conversion.FileTypes
{
    [Serializable]
    public sealed class GisFileType : FileType
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GisFileType()
        {
        }

        /// <summary>
        /// Every instance passes the same resource string as the middle base argument, so only
        /// extension and description differ per type.
        /// </summary>
        GisFileType(string extension, string description) : base(extension, ResourceStrings.GetString(1300194702), description)
        {
        }

        /// <summary>
        /// Static fields initialize in textual order, so these instances must stay above the
        /// exclusion arrays, or the arrays would hold nulls.
        /// </summary>
        public static readonly GisFileType Shp = new GisFileType(ResourceStrings.GetString(1300194740), ResourceStrings.GetString(1300194746));
        public static readonly GisFileType GeoJson = new GisFileType(ResourceStrings.GetString(1300194645), ResourceStrings.GetString(1300194631));
        public static readonly GisFileType Gdb = new GisFileType(ResourceStrings.GetString(1300194671), ResourceStrings.GetString(1300194581));
        public static readonly GisFileType Gml = new GisFileType(ResourceStrings.GetString(1300194610), ResourceStrings.GetString(1300194616));
        public static readonly GisFileType Kml = new GisFileType(ResourceStrings.GetString(1300194508), ResourceStrings.GetString(1300194546));
        public static readonly GisFileType Gpx = new GisFileType(ResourceStrings.GetString(1300194452), ResourceStrings.GetString(1300194458));
        public static readonly GisFileType TopoJson = new GisFileType(ResourceStrings.GetString(1300194491), ResourceStrings.GetString(1300194476));
        public static readonly GisFileType Osm = new GisFileType(ResourceStrings.GetString(1300194422), ResourceStrings.GetString(1300194428));

        /// <summary>
        /// Shp and Gdb are in both arrays, while Gml and Osm appear only in the target array.
        /// </summary>
        internal static readonly FileType[] ExcludedSourceTypes = { Shp, Gdb };
        internal static readonly FileType[] ExcludedTargetTypes = { Shp, Gdb, Gml, Osm };

#pragma warning disable 1591
        /// <summary>
        /// The result does not depend on the calling instance: GisLoadOptions starts with Format
        /// set to Kml even when called on Shp.
        /// </summary>
        internal override LoadOptions CreateLoadOptions()
        {
            return new GisLoadOptions();
        }

        internal override ConvertOptions CreateConvertOptions()
        {
            // Unlike the load options, the convert options carry the calling instance as their
            // Format.
            return new GisConvertOptions() { Format = this };
        }
#pragma warning restore 1591
    }
}
