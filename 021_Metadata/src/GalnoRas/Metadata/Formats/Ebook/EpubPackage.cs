/*
 * Holds EPUB package metadata as named values in the CustomPackage store, with each property
 * reading and writing one entry whose key comes from StringTable.GetTagName. The cover image,
 * version and unique identifier are read-only to callers and filled through internal setters,
 * while the Dublin Core fields have public setters. SetCustomValue adds extra string entries under
 * arbitrary names, registering a descriptor for a new name before storing the value.
 * GetPropertyDescriptors lists the three EPUB-specific descriptors first, followed by the Dublin
 * Core ones in the order the properties are declared.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Ebook;
using GalnoRas.Metadata.Standards.DublinCore;
using GalnoRas.Metadata.Tagging;
using Newtonsoft.Json.Linq;

namespace GalnoRas.Metadata.Formats.Ebook
{
    /// <summary>
    /// Provides access to EPUB format package.
    /// </summary>
    public sealed class EpubPackage : CustomPackage
    {
        /// <summary>
        /// Returns the cover as a byte array, converted from the stored entry by
        /// ToArray&lt;byte&gt;. SetImageCover and the ByteArray descriptor yielded first in
        /// GetPropertyDescriptors use the same key, so all three must change together.
        /// </summary>
        public byte[] ImageCover
        {
            get => GetValue(StringTable.GetTagName(-510290799)).ToArray<byte>();
        }

        /// <summary>
        /// Internal, so code outside the assembly cannot replace the cover. The array is boxed and
        /// passed to SetValue with no length or null check here.
        /// </summary>
        internal void SetImageCover(byte[] value)
        {
            SetValue(StringTable.GetTagName(-510290799), (object)value);
        }

        /// <summary>
        /// Read-only publicly and written only through SetVersion. It is stored as a string under
        /// the key that GetPropertyDescriptors declares with MetadataPropertyType.String.
        /// </summary>
        public string Version
        {
            get => GetValue(StringTable.GetTagName(-510280939)).ToClass<string>();
        }

        internal void SetVersion(string value)
        {
            SetValue(StringTable.GetTagName(-510280939), (object)value);
        }

        /// <summary>
        /// Like Version, this has no public setter. Its key matches the third descriptor yielded in
        /// GetPropertyDescriptors, and SetUniqueIdentifier is its writer.
        /// </summary>
        public string UniqueIdentifier
        {
            get => GetValue(StringTable.GetTagName(-510288907)).ToClass<string>();
        }

        internal void SetUniqueIdentifier(string value)
        {
            SetValue(StringTable.GetTagName(-510288907), (object)value);
        }

        /// <summary>
        /// From here to Valid, each property wraps one Dublin Core string entry. The getter
        /// converts with ToClass&lt;string&gt;, and the setter boxes the value, null included,
        /// straight into SetValue under the identical key.
        /// </summary>
        public string Abstract
        {
            get => GetValue(StringTable.GetTagName(-510289615)).ToClass<string>();
            // The getter and setter must share the literal key. If only one of them is edited, a
            // value written through Abstract would no longer be read back by it.
            set => SetValue(StringTable.GetTagName(-510289615), (object)value);
        }

        public string AccessRights
        {
            get => GetValue(StringTable.GetTagName(-510289654)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289654), (object)value);
        }

        /// <summary>
        /// AccrualMethod, AccrualPeriodicity and AccrualPolicy use close but distinct keys:
        /// -510289689, -510289725 and -510289758. Reusing one of them by mistake would make two
        /// properties overwrite each other.
        /// </summary>
        public string AccrualMethod
        {
            get => GetValue(StringTable.GetTagName(-510289689)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289689), (object)value);
        }

        public string AccrualPeriodicity
        {
            get => GetValue(StringTable.GetTagName(-510289725)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289725), (object)value);
        }

        public string AccrualPolicy
        {
            get => GetValue(StringTable.GetTagName(-510289758)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289758), (object)value);
        }

        /// <summary>
        /// Keys do not follow declaration order. Alternative uses -510289730, which lies between
        /// the keys of AccrualPeriodicity and AccrualPolicy, so a new key cannot be inferred from
        /// its neighbours.
        /// </summary>
        public string Alternative
        {
            get => GetValue(StringTable.GetTagName(-510289730)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289730), (object)value);
        }

        public string Audience
        {
            get => GetValue(StringTable.GetTagName(-510289772)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289772), (object)value);
        }

        public string Available
        {
            get => GetValue(StringTable.GetTagName(-510289811)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289811), (object)value);
        }

        public string BibliographicCitation
        {
            get => GetValue(StringTable.GetTagName(-510289851)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289851), (object)value);
        }

        public string ConformsTo
        {
            get => GetValue(StringTable.GetTagName(-510289879)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289879), (object)value);
        }

        public string Contributor
        {
            get => GetValue(StringTable.GetTagName(-510289920)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289920), (object)value);
        }

        /// <summary>
        /// Coverage's key, -510289890, falls between ConformsTo's (-510289879) and Contributor's
        /// (-510289920), even though Coverage is declared after both.
        /// </summary>
        public string Coverage
        {
            get => GetValue(StringTable.GetTagName(-510289890)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510289890), (object)value);
        }

        /// <summary>
        /// Created jumps to -510287881, a gap of 2009 from Coverage's -510289890. Each key has to
        /// be looked up rather than computed.
        /// </summary>
        public string Created
        {
            get => GetValue(StringTable.GetTagName(-510287881)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287881), (object)value);
        }

        public string Creator
        {
            get => GetValue(StringTable.GetTagName(-510287927)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287927), (object)value);
        }

        /// <summary>
        /// Date, DateAccepted, DateCopyrighted and DateSubmitted are plain strings. This class does
        /// no date parsing or format check on get or set, so the text is stored as given.
        /// </summary>
        public string Date
        {
            get => GetValue(StringTable.GetTagName(-510287965)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287965), (object)value);
        }

        public string DateAccepted
        {
            get => GetValue(StringTable.GetTagName(-510287952)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287952), (object)value);
        }

        public string DateCopyrighted
        {
            get => GetValue(StringTable.GetTagName(-510287987)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287987), (object)value);
        }

        public string DateSubmitted
        {
            get => GetValue(StringTable.GetTagName(-510288017)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288017), (object)value);
        }

        public string Description
        {
            get => GetValue(StringTable.GetTagName(-510288053)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288053), (object)value);
        }

        public string EducationLevel
        {
            get => GetValue(StringTable.GetTagName(-510288095)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288095), (object)value);
        }

        public string Extent
        {
            get => GetValue(StringTable.GetTagName(-510288068)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288068), (object)value);
        }

        public string Format
        {
            get => GetValue(StringTable.GetTagName(-510288105)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288105), (object)value);
        }

        public string HasFormat
        {
            get => GetValue(StringTable.GetTagName(-510288150)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288150), (object)value);
        }

        public string HasPart
        {
            get => GetValue(StringTable.GetTagName(-510288190)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288190), (object)value);
        }

        public string HasVersion
        {
            get => GetValue(StringTable.GetTagName(-510288172)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288172), (object)value);
        }

        /// <summary>
        /// Identifier is a separate entry from UniqueIdentifier. It has its own key (-510288205
        /// versus -510288907) and a public setter, so writing it does not touch the
        /// UniqueIdentifier key.
        /// </summary>
        public string Identifier
        {
            get => GetValue(StringTable.GetTagName(-510288205)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288205), (object)value);
        }

        public string InstructionalMethod
        {
            get => GetValue(StringTable.GetTagName(-510288246)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288246), (object)value);
        }

        public string IsFormatOf
        {
            get => GetValue(StringTable.GetTagName(-510288280)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288280), (object)value);
        }

        public string IsPartOf
        {
            get => GetValue(StringTable.GetTagName(-510288313)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288313), (object)value);
        }

        public string IsReferencedBy
        {
            get => GetValue(StringTable.GetTagName(-510288296)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288296), (object)value);
        }

        public string IsReplacedBy
        {
            get => GetValue(StringTable.GetTagName(-510288325)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288325), (object)value);
        }

        public string IsRequiredBy
        {
            get => GetValue(StringTable.GetTagName(-510288368)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288368), (object)value);
        }

        public string Issued
        {
            get => GetValue(StringTable.GetTagName(-510288403)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288403), (object)value);
        }

        public string IsVersionOf
        {
            get => GetValue(StringTable.GetTagName(-510288448)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288448), (object)value);
        }

        /// <summary>
        /// Stored as free text; nothing here checks that the value is a valid language tag.
        /// </summary>
        public string Language
        {
            get => GetValue(StringTable.GetTagName(-510288418)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288418), (object)value);
        }

        public string License
        {
            get => GetValue(StringTable.GetTagName(-510288457)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288457), (object)value);
        }

        public string Mediator
        {
            get => GetValue(StringTable.GetTagName(-510288503)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288503), (object)value);
        }

        public string Medium
        {
            get => GetValue(StringTable.GetTagName(-510288542)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288542), (object)value);
        }

        public string Modified
        {
            get => GetValue(StringTable.GetTagName(-510288523)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288523), (object)value);
        }

        public string Provenance
        {
            get => GetValue(StringTable.GetTagName(-510288562)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288562), (object)value);
        }

        public string Publisher
        {
            get => GetValue(StringTable.GetTagName(-510288603)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288603), (object)value);
        }

        public string References
        {
            get => GetValue(StringTable.GetTagName(-510288579)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288579), (object)value);
        }

        public string Relation
        {
            get => GetValue(StringTable.GetTagName(-510288620)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288620), (object)value);
        }

        public string Replaces
        {
            get => GetValue(StringTable.GetTagName(-510288659)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288659), (object)value);
        }

        public string Requires
        {
            get => GetValue(StringTable.GetTagName(-510288698)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288698), (object)value);
        }

        public string Rights
        {
            get => GetValue(StringTable.GetTagName(-510288673)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288673), (object)value);
        }

        public string RightsHolder
        {
            get => GetValue(StringTable.GetTagName(-510288718)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288718), (object)value);
        }

        public string Source
        {
            get => GetValue(StringTable.GetTagName(-510288753)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288753), (object)value);
        }

        public string Spatial
        {
            get => GetValue(StringTable.GetTagName(-510288798)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288798), (object)value);
        }

        /// <summary>
        /// Holds a single string; this type offers no list form for several subjects.
        /// </summary>
        public string Subject
        {
            get => GetValue(StringTable.GetTagName(-510288780)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288780), (object)value);
        }

        public string TableOfContents
        {
            get => GetValue(StringTable.GetTagName(-510288818)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288818), (object)value);
        }

        public string Temporal
        {
            get => GetValue(StringTable.GetTagName(-510288856)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288856), (object)value);
        }

        public string Title
        {
            get => GetValue(StringTable.GetTagName(-510288895)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288895), (object)value);
        }

        public string Type
        {
            get => GetValue(StringTable.GetTagName(-510288875)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510288875), (object)value);
        }

        /// <summary>
        /// Valid's key, -510295062, sits well away from Temporal's -510288856, which again shows
        /// that keys are independent of declaration order.
        /// </summary>
        public string Valid
        {
            get => GetValue(StringTable.GetTagName(-510295062)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510295062), (object)value);
        }

        /// <summary>
        /// Lets internal readers store a string under any name. A String descriptor with
        /// PropertyAccessLevels.Full is registered only when the value is non-null, the name is
        /// non-empty and the map lacks the name. Calling twice with the name "x" therefore
        /// registers once, and a null value skips registration.
        /// </summary>
        internal void SetCustomValue(string name, string value)
        {
            // ContainsKey runs before Add, so a repeated name reuses the descriptor registered on
            // the first call instead of adding a second one.
            if (value != null && !string.IsNullOrEmpty(name) && !GetDescriptorMap().ContainsKey(name))
                GetDescriptorMap().Add(name, new PropertyDescriptor(name, MetadataPropertyType.String, PropertyAccessLevels.Full));

            // Runs on every call, including calls that skipped registration above, so a null value
            // still reaches SetValue.
            SetValue(name, (object)value);
        }

        /// <summary>
        /// An iterator, so descriptors are produced lazily on each enumeration. The three
        /// EPUB-specific descriptors are new PropertyDescriptor instances every time, while the 55
        /// Dublin Core ones come from DCDescriptors members.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // custom
            yield return new PropertyDescriptor(StringTable.GetTagName(-510290799), MetadataPropertyType.ByteArray);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510280939), MetadataPropertyType.String);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510288907), MetadataPropertyType.String);

            // dc
            yield return DCDescriptors.Abstract;
            yield return DCDescriptors.AccessRights;
            yield return DCDescriptors.AccrualMethod;
            yield return DCDescriptors.AccrualPeriodicity;
            yield return DCDescriptors.AccrualPolicy;
            yield return DCDescriptors.Alternative;
            yield return DCDescriptors.Audience;
            yield return DCDescriptors.Available;
            yield return DCDescriptors.BibliographicCitation;
            yield return DCDescriptors.ConformsTo;
            yield return DCDescriptors.Contributor;
            yield return DCDescriptors.Coverage;
            yield return DCDescriptors.Created;
            yield return DCDescriptors.Creator;
            yield return DCDescriptors.Date;
            yield return DCDescriptors.DateAccepted;
            yield return DCDescriptors.DateCopyrighted;
            yield return DCDescriptors.DateSubmitted;
            yield return DCDescriptors.Description;
            yield return DCDescriptors.EducationLevel;
            yield return DCDescriptors.Extent;
            yield return DCDescriptors.Format;
            yield return DCDescriptors.HasFormat;
            yield return DCDescriptors.HasPart;
            yield return DCDescriptors.HasVersion;
            yield return DCDescriptors.Identifier;
            yield return DCDescriptors.InstructionalMethod;
            yield return DCDescriptors.IsFormatOf;
            yield return DCDescriptors.IsPartOf;
            yield return DCDescriptors.IsReferencedBy;
            yield return DCDescriptors.IsReplacedBy;
            yield return DCDescriptors.IsRequiredBy;
            yield return DCDescriptors.Issued;
            yield return DCDescriptors.IsVersionOf;
            yield return DCDescriptors.Language;
            yield return DCDescriptors.License;
            yield return DCDescriptors.Mediator;
            yield return DCDescriptors.Medium;
            yield return DCDescriptors.Modified;
            yield return DCDescriptors.Provenance;
            yield return DCDescriptors.Publisher;
            yield return DCDescriptors.References;
            yield return DCDescriptors.Relation;
            yield return DCDescriptors.Replaces;
            yield return DCDescriptors.Requires;
            yield return DCDescriptors.Rights;
            yield return DCDescriptors.RightsHolder;
            yield return DCDescriptors.Source;
            yield return DCDescriptors.Spatial;
            yield return DCDescriptors.Subject;
            yield return DCDescriptors.TableOfContents;
            yield return DCDescriptors.Temporal;
            yield return DCDescriptors.Title;
            yield return DCDescriptors.Type;
            // Valid closes the list. A Dublin Core property added above needs a matching yield
            // here to be covered by the descriptor set.
            yield return DCDescriptors.Valid;
        }
    }
}
