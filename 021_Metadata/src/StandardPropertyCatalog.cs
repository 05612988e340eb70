/*
 * Lazily produces the descriptor set for this property catalog in two runs. The first run builds
 * raw descriptors keyed by numeric tag id through helper factories inherited from
 * RawTagCollection, giving each id a raw storage type, an optional value interpreter and the
 * PropertyTag groups it feeds. The second run builds named descriptors directly, takes each name
 * from StringTable.GetTagName and gives a MetadataPropertyType instead of a raw type. It follows
 * the first run entry for entry and adds one trailing entry. Nothing is cached, so each
 * enumeration builds fresh descriptors and interpreter objects.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Lists the descriptors of the standard EXIF properties.
/// </summary>
internal sealed class StandardPropertyCatalog : RawTagCollection
{
    /// <summary>
    /// Enumerates the property descriptors.
    /// </summary>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // As an iterator, no descriptor exists until MoveNext reaches its yield, and each new
        // enumeration starts again from this entry. This run has 77 entries and the named run has
        // 78, so a full pass yields 155 descriptors. The tag arrays say which PropertyTag groups a
        // descriptor feeds. Here the 42032 id feeds Tags.Person.Creator, and the named run's first
        // entry feeds the same group.
        yield return CreateRawTypeTag(42032u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Person.Creator });
        // Tags.Tool.HardwareVersion is also given to the 42036 entry near the end of this run, and
        // to both of their named partners. A PropertyTag can therefore belong to several
        // descriptors, and code that groups by tag can find more than one match.
        yield return CreateRawTypeTag(42033u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareVersion });
        // The entries are not in ascending id order: 41730 comes before 36864 here, and 37396 sits
        // between 37385 and 37386. Order matters only because the named run pairs with this one by
        // position. An insertion or removal in one run needs the same change in the other to keep
        // the pairs aligned.
        yield return CreatePlainTag(41730u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // CreateInterpretedTag is the only helper here that takes an explicit interpreter object.
        // Each call creates a new interpreter instance, so descriptors from different enumerations
        // never share an interpreter object.
        yield return CreateInterpretedTag(36864u, RawTagType.Undefined, PropertyAccessLevels.Update, new StringFourCharInterpreter(), Array.Empty<PropertyTag>());
        yield return CreatePlainTag(40960u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // Interpreters are paired with both Short and Undefined raw types in this run. In the
        // named run, every entry with an interpreter but no tag array is typed as Integer.
        yield return CreateInterpretedTag(40961u, RawTagType.Short, PropertyAccessLevels.Update, new ColorSpaceInterpreter(), Array.Empty<PropertyTag>());
        // CreateDefaultInterpretedTag takes a raw type but no interpreter argument, unlike
        // CreateInterpretedTag. In the named run, the Rational and SignedRational entries built
        // with it become Double, and the Long ones stay Long.
        yield return CreateDefaultInterpretedTag(42240u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The 40962 and 40963 entries keep Long as their named type. The 42240 entry just above is
        // Rational and becomes Double in its named partner.
        yield return CreateDefaultInterpretedTag(40962u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(40963u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // Each entry that has an interpreter in this run has a named partner that gets a new
        // instance of the same interpreter class, created independently of this one.
        yield return CreateInterpretedTag(37121u, RawTagType.Undefined, PropertyAccessLevels.Update, new ComponentsConfigurationInterpreter(), Array.Empty<PropertyTag>());
        yield return CreatePlainTag(37500u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // This is the one interpreted entry in this run that also feeds a PropertyTag group,
        // Tags.Content.Comment. Its named partner uses the constructor overload that takes an
        // interpreter and a tag array together.
        yield return CreateInterpretedTag(37510u, RawTagType.Undefined, PropertyAccessLevels.Update, new UserCommentInterpreter(), new PropertyTag[] { Tags.Content.Comment });
        // CreateRawTypeTag takes neither a RawTagType nor an interpreter, only the id, access
        // level and tags. Every entry built with it has a String named partner.
        yield return CreateRawTypeTag(40964u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The 36867 and 36868 entries both feed Tags.Time.Created and Tags.Time.Modified. Each of
        // those two groups is therefore fed by two descriptors here, and by two more in the named
        // run.
        yield return CreateInterpretedTag(36867u, RawTagType.Ascii, PropertyAccessLevels.Update, new DateTimeInterpreter(), new PropertyTag[] { Tags.Time.Created, Tags.Time.Modified });
        yield return CreateInterpretedTag(36868u, RawTagType.Ascii, PropertyAccessLevels.Update, new DateTimeInterpreter(), new PropertyTag[] { Tags.Time.Created, Tags.Time.Modified });
        // The six CreateRawTypeTag entries from 36880 to 37522 correspond, in order, to the six
        // consecutive String descriptors in the named run.
        yield return CreateRawTypeTag(36880u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(36881u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(36882u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(37520u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(37521u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(37522u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // These two Rational ids pair with two consecutive Double descriptors in the named run.
        // They are then followed by the ConstantTableD interpreted entry.
        yield return CreateDefaultInterpretedTag(33434u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(33437u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(34850u, RawTagType.Short, PropertyAccessLevels.Update, new ConstantTableD(), Array.Empty<PropertyTag>());
        yield return CreateRawTypeTag(34852u, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // CreatePlainTag takes a raw type but no interpreter. Its entries, Short here and
        // Undefined in the next line, both have Integer named partners with no tags.
        yield return CreatePlainTag(34855u, RawTagType.Short, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreatePlainTag(34856u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(34864u, RawTagType.Short, PropertyAccessLevels.Update, new ModeNameMap(), Array.Empty<PropertyTag>());
        // The five Long ids from 34865 to 34869 are contiguous and map one-to-one to five Long
        // named descriptors.
        yield return CreateDefaultInterpretedTag(34865u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(34866u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(34867u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(34868u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(34869u, RawTagType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The run from 37377 to 37382 mixes SignedRational and Rational. All six become Double in
        // the named run, so the sign information lives only in the raw type chosen here.
        yield return CreateDefaultInterpretedTag(37377u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37378u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37379u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37380u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37381u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37382u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(37383u, RawTagType.Short, PropertyAccessLevels.Update, new ResultMessageTable(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(37384u, RawTagType.Short, PropertyAccessLevels.Update, new CodeDescriptions(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(37385u, RawTagType.Short, PropertyAccessLevels.Update, new TagNameTable3(), Array.Empty<PropertyTag>());
        // The 37396 id sits between 37385 and 37386 rather than in numeric order. Its named
        // partner is the Integer entry that follows the TagNameTable3 descriptor.
        yield return CreatePlainTag(37396u, RawTagType.Short, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37386u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(41483u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // This Undefined plain entry lies between two Rational default-interpreted entries. Its
        // named partner is the Integer between two Doubles.
        yield return CreatePlainTag(41484u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(41486u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(41487u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41488u, RawTagType.Short, PropertyAccessLevels.Update, new SmallValueLabelTable(), Array.Empty<PropertyTag>());
        yield return CreatePlainTag(41492u, RawTagType.Short, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(41493u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41495u, RawTagType.Short, PropertyAccessLevels.Update, new CodeLabelTable2(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41728u, RawTagType.Undefined, PropertyAccessLevels.Update, new ByteLabelTable(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41729u, RawTagType.Undefined, PropertyAccessLevels.Update, new LabelTable(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41985u, RawTagType.Short, PropertyAccessLevels.Update, new CustomRenderedInterpreter(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41986u, RawTagType.Short, PropertyAccessLevels.Update, new StatusNames(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41987u, RawTagType.Short, PropertyAccessLevels.Update, new WhiteBalanceInterpreter(), Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(41988u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // This is the only CreateDefaultInterpretedTag call that uses Short, and its named partner
        // is Integer rather than Double or Long. So the named type follows the raw type, not the
        // helper used.
        yield return CreateDefaultInterpretedTag(41989u, RawTagType.Short, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41990u, RawTagType.Short, PropertyAccessLevels.Update, new SceneCaptureTypeInterpreter(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41991u, RawTagType.Short, PropertyAccessLevels.Update, new TextTableSeven(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41992u, RawTagType.Short, PropertyAccessLevels.Update, new ContrastInterpreter(), Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(41994u, RawTagType.Short, PropertyAccessLevels.Update, new StringTableLarge(), Array.Empty<PropertyTag>());
        // Like the other CreatePlainTag Undefined entries, this one maps to an Integer named
        // descriptor with no interpreter and no tags.
        yield return CreatePlainTag(41995u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateInterpretedTag(42080u, RawTagType.Short, PropertyAccessLevels.Update, new FourCodeNameTable(), Array.Empty<PropertyTag>());
        yield return CreatePlainTag(42081u, RawTagType.Short, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreatePlainTag(42082u, RawTagType.Undefined, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The six ids from 37888 to 37893 alternate between SignedRational and Rational. They
        // match the six consecutive Double descriptors just before the tagged String block at the
        // end of the named run.
        yield return CreateDefaultInterpretedTag(37888u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37889u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37890u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37891u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37892u, RawTagType.Rational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return CreateDefaultInterpretedTag(37893u, RawTagType.SignedRational, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The last four raw entries are the only CreateRawTypeTag calls after the first two that
        // carry tag groups. Their named partners keep the same groups, in the same order, as
        // String descriptors.
        yield return CreateRawTypeTag(42016u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.PropertyType.Identifier });
        yield return CreateRawTypeTag(42035u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareManufacturer });
        // This is the second raw entry feeding Tags.Tool.HardwareVersion, after 42033 at the top
        // of this run.
        yield return CreateRawTypeTag(42036u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareVersion });
        yield return CreateRawTypeTag(42037u, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.Hardware });

        // The named run builds PropertyDescriptor directly, and its name comes from
        // StringTable.GetTagName instead of a numeric id. Tag groups are repeated entry for entry
        // from the raw run. This first one feeds Tags.Person.Creator, matching the 42032 entry.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347789), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Person.Creator });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347835), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareVersion });
        // Named entries without an interpreter pass Array.Empty<PropertyTag>() as the last
        // argument, which reuses one shared empty array rather than allocating a new one per
        // descriptor.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347810), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // This overload takes an interpreter but no tag array, which matches the raw partner's
        // empty tag list.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347859), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringFourCharInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347901), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303272), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ColorSpaceInterpreter());
        // Double stands for the Rational raw type of the 42240 entry.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347883), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347935), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347909), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347955), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ComponentsConfigurationInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510292195), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The only named descriptor that combines an interpreter with a tag group. It mirrors the
        // 37510 raw entry.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347985), MetadataPropertyType.String, PropertyAccessLevels.Update, new UserCommentInterpreter(), new PropertyTag[] { Tags.Content.Comment });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347971), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // These two String descriptors keep the DateTime interpreter and both time groups of their
        // Ascii raw partners, 36867 and 36868.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348010), MetadataPropertyType.String, PropertyAccessLevels.Update, new DateTimeInterpreter(), new PropertyTag[] { Tags.Time.Created, Tags.Time.Modified });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348049), MetadataPropertyType.String, PropertyAccessLevels.Update, new DateTimeInterpreter(), new PropertyTag[] { Tags.Time.Created, Tags.Time.Modified });
        // The six untagged String descriptors here pair with the six CreateRawTypeTag ids from
        // 36880 to 37522.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348089), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348074), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348115), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348149), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348134), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348175), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510312096), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510312042), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // ConstantTableD is created again here, so this descriptor and its raw partner each own a
        // separate instance.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348209), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ConstantTableD());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348255), MetadataPropertyType.String, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348225), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348263), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346266), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ModeNameMap());
        // The five Long descriptors match the Long ids from 34865 to 34869.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346248), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346280), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346311), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346358), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346400), MetadataPropertyType.Long, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // These six Doubles cover the mixed SignedRational and Rational ids from 37377 to 37382.
        // Sign handling is not expressed in the named type.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346370), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346410), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346454), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346436), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346476), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346515), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296466), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ResultMessageTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346553), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeDescriptions());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510348788), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagNameTable3());
        // Integer partner of the plain Short 37396 entry. It keeps the same out-of-order position
        // as in the raw run.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346539), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510294513), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346581), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346567), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346598), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346634), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346670), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SmallValueLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346701), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346747), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346727), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CodeLabelTable2());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346771), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ByteLabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346756), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new LabelTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346804), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new CustomRenderedInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346841), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusNames());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510305083), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new WhiteBalanceInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346828), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // Integer, not Double, because its raw partner 41989 is the one Short default-interpreted
        // entry.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346867), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346903), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new SceneCaptureTypeInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346942), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TextTableSeven());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296402), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ContrastInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296434), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StringTableLarge());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346928), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510346959), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FourCodeNameTable());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347004), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347028), MetadataPropertyType.Integer, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The six Doubles from here pair with the 37888 to 37893 ids in order.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347046), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347096), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347079), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347126), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347111), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347154), MetadataPropertyType.Double, PropertyAccessLevels.Update, Array.Empty<PropertyTag>());
        // The four tagged String descriptors mirror the last four raw entries.
        // Tags.Tool.HardwareVersion appears again two lines below, beside the one on the second
        // named descriptor.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306563), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.PropertyType.Identifier });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347189), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareManufacturer });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306640), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.HardwareVersion });
        yield return new PropertyDescriptor(StringTable.GetTagName(-510347180), MetadataPropertyType.String, PropertyAccessLevels.Update, new PropertyTag[] { Tags.Tool.Hardware });
        // This is the only descriptor with AddOrUpdate access, and every other entry in both runs
        // uses Update. It has no entry in the raw run, which makes the named run one longer, 78
        // against 77. It is yielded last, so positional pairing of the earlier entries is
        // unaffected.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510306343), MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Array.Empty<PropertyTag>());
    }
}
