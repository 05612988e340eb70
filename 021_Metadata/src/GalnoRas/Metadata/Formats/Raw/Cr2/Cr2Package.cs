/*
 * Exposes CR2 metadata as named values held by the base package. The constructor stores the RAW
 * TIFF container under one tag name, and the public property reads it back from that same name.
 * Adding a property first makes sure its name has a descriptor, then hands off to the base.
 */
using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
namespace GalnoRas.Metadata.Formats.Raw.Cr2;

/// <summary>
/// Represents CR2 file format metadata.
/// </summary>
public sealed class Cr2Package : RawPackage
{
    #region .ctor
    internal Cr2Package(RawTiffTagPackage rawTiffTagPackage) { this.SetRawTiffTagPackage(rawTiffTagPackage); }
    #endregion
    #region RawTiffTagPackage
    /// <summary>
    /// Get RAW TIFF property container
    /// </summary>
    public RawTiffTagPackage RawTiffTagPackage { get => this.GetValue(TagKeys.GetTagName(-510305508)).ToClass<RawTiffTagPackage>(); }

    internal void SetRawTiffTagPackage(RawTiffTagPackage value) { this.SetValue(TagKeys.GetTagName(-510305508), (object)value); }

    #endregion

    #region AddProperty
    internal override MetadataProperty __n9e4696763c2bebe0ffe8493c(string name, PropertyValue value)
    {
        // Checking first means repeated adds under one name keep the existing descriptor, and Add
        // never sees a duplicate key.
        if (!this.GetDescriptorMap().ContainsKey(name))
        {
            // A new name gets full access, no tags, and the type taken from the supplied value.
            this.GetDescriptorMap().Add(name, new PropertyDescriptor(name, value.Type, PropertyAccessLevels.Full, Array.Empty<PropertyTag>()));
        }
        return base.__n9e4696763c2bebe0ffe8493c(name, value);
    } 
    #endregion
}
