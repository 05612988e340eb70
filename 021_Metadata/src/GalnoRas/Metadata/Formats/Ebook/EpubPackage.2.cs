/*
 * Defines the fixed catalogue of metadata properties that an EPUB package exposes, and which
 * objects the EPUB root package gives up when it is disposed. The catalogue is an iterator that
 * builds one PropertyDescriptor per property. Each descriptor pairs a name looked up through
 * StringTable with a value type, an access level and, for some entries, a tag from Tags. The
 * root-package part yields its pdfDocument field for disposal only when that field has been set.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.DublinCore;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Ebook
{
    /// <summary>
    /// Represents a top-level EPUB metadata package. 
    /// Provides read/write access to the known metadata properties.
    /// Allows to extend this set with the custom properties.
    /// </summary>
    public sealed class EpubPackage : CustomPackage
    {
        /// <summary>
        /// Yields 57 descriptors in a fixed order, and that order is the order consumers see.
        /// Because this is an iterator, the body runs again on each enumeration and builds new
        /// descriptor objects every time, so a caller that needs the same instances must keep the
        /// results. No name text appears here: every name comes from StringTable.GetTagName with an
        /// integer key. Only the first two entries are read-only; every other entry uses
        /// PropertyAccessLevels.Full.
        /// </summary>
        private IEnumerable<PropertyDescriptor> GetKnownProperties()
        {
            // This is the only binary-valued entry. It is typed ByteArray, tagged Thumbnail and
            // has Read access, so through this descriptor the bytes can be read but not replaced.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510290799),
                MetadataPropertyType.ByteArray, PropertyAccessLevels.Read,
                Tags.Content.Thumbnail);

            // Two descriptors carry Tags.PropertyType.Identifier: this one with Read access and
            // the one further down with Full access. Whether an identifier can be edited therefore
            // depends on which of the two descriptors is used.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510288907),
                MetadataPropertyType.String, PropertyAccessLevels.Read,
                Tags.PropertyType.Identifier);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289615),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Subject);

            // Entries built without a tag argument, like this one and many below, carry no Tags
            // value and are known only by their StringTable name.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510289654),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289689),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289725),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289758),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            // Several distinct names share one tag. Title appears here and again near the end, and
            // the same holds for Subject, FileFormat and Identifier, so one tag does not single
            // out one property.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510289730),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Title);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289772),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            // Published is typed String rather than as a date, like the Created, Modified and
            // Expired entries below, so its value is held as text.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510289811),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Time.Published);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289851),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289879),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289920),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Person.Contributor);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510289890),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510287881),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Time.Created);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510287927),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Person.Creator);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510287965),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510287952),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510287987),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288017),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288053),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Description);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288095),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288068),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            // FileFormat is tagged here and again on a later entry with a different name, so both
            // descriptors answer to the same tag.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510288105),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.FileFormat);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288150),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288190),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288172),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288205),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.PropertyType.Identifier);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288246),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288280),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288313),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288296),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288325),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288368),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288403),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288448),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288418),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Language);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288457),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Legal.UsageTerms);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288503),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288542),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.FileFormat);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288523),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Time.Modified);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288562),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288603),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Person.Publisher);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288579),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288620),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288659),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288698),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288673),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Legal.Copyright);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288718),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Legal.Owner);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288753),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Origin.Source);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288798),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            // This is the second entry tagged Subject, after the one near the top; both are fully
            // writable strings under different names.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510288780),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Subject);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288818),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.TableOfContents);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288856),
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288895),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Title);

            yield return new PropertyDescriptor(StringTable.GetTagName(-510288875),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Content.Type);

            // This is the last entry, tagged Expired. Descriptors appended after it come last in
            // the enumeration order.
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295062),
                MetadataPropertyType.String, PropertyAccessLevels.Full,
                Tags.Time.Expired);
        }
    }
    /// <summary>
    /// Represents the root package of Epub ebook document metadata.
    /// </summary>
    public partial class EpubRootPackage: RootMetadataPackage, IDublinCore
    {
        /// <summary>
        /// Reports the objects that the root package owns and hands over when it is disposed. The
        /// sequence holds at most one item.
        /// </summary>
        protected override IEnumerable<IDisposable> GetOwnedObjectsOnDispose()
        {
            // pdfDocument may be unset. The check keeps a null out of the sequence, which is then
            // empty.
            if (pdfDocument != null)
            {
                yield return pdfDocument;
            }
        }
    }
}
