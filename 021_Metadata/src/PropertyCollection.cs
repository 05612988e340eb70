using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;
using System.Text;

/// <summary>
///  Represents abstract base for tiff EXIF property collection
/// </summary>
internal abstract class PropertyCollection : System.Collections.Generic.IEnumerable<PropertyDescriptor>, System.Collections.IEnumerable
{ 
    /// <summary>Returns an enumerator that iterates through the collection.</summary>
    /// <returns>An enumerator over the property descriptors.</returns>
    public abstract IEnumerator<PropertyDescriptor> GetEnumerator();

    /// <summary>Returns an enumerator that iterates through a collection.</summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
    /// </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator forwards to the generic one, so both yield the same sequence.
        return this.GetEnumerator();
    }

    protected TiffTagDescriptor CreateTag(
        GalnoRas.Metadata.Formats.Image.TiffTagID tagId,
        GalnoRas.Metadata.Formats.Image.TiffTagType type,
        GalnoRas.Metadata.Common.PropertyAccessLevels accessLevel,
        GalnoRas.Metadata.Tagging.PropertyTag[] tags)
    {
        // Each call attaches a new ValueInterpreterBase, unlike CreateRawTag, which passes no
        // interpreter.
        return new TiffTagDescriptor(tagId, type, accessLevel, new ValueInterpreterBase(), tags);
    }
    protected TiffTagDescriptor CreateTagDefaultType(
        GalnoRas.Metadata.Formats.Image.TiffTagID tagId,
        GalnoRas.Metadata.Common.PropertyAccessLevels accessLevel,
        GalnoRas.Metadata.Tagging.PropertyTag[] tags)
    {
        // The type is always Ascii, whatever the tag ID.
        return new TiffTagDescriptor(tagId, TiffTagType.Ascii, accessLevel, tags);
    }
    protected TiffTagDescriptor CreateRawTag(
        GalnoRas.Metadata.Formats.Image.TiffTagID tagId,
        GalnoRas.Metadata.Formats.Image.TiffTagType type,
        GalnoRas.Metadata.Common.PropertyAccessLevels accessLevel,
        GalnoRas.Metadata.Tagging.PropertyTag[] tags)
    {
        // No interpreter is passed, so values are described without interpretation.
        return new TiffTagDescriptor(tagId, type, accessLevel, tags);
    }
    protected TiffTagDescriptor CreateInterpretedTag(
        GalnoRas.Metadata.Formats.Image.TiffTagID tagId,
        GalnoRas.Metadata.Formats.Image.TiffTagType type,
        GalnoRas.Metadata.Common.PropertyAccessLevels accessLevel,
        GalnoRas.Metadata.Common.ValueInterpreter interpreter,
        GalnoRas.Metadata.Tagging.PropertyTag[] tags)
    {
        // The caller's interpreter is used as given.
        return new TiffTagDescriptor(tagId, type, accessLevel, interpreter, tags);
    }
}
