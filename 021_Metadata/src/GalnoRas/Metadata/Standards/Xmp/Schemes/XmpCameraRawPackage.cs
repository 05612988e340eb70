/*
 * Lists the XMP Camera Raw schema's property descriptors: thirty-eight single values, each named
 * through a StringTable key and given an XMP value type with full access. Of these, twenty-one are
 * integers, eight reals, five booleans and four text. Only the first carries a tag, so the rest
 * are reachable by name alone.
 */
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using T = GalnoRas.Metadata.Tagging.Tags;
using V = GalnoRas.Metadata.Common.PropertyAccessLevels;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents XMP Camera Raw schema package.
    /// </summary>
    public sealed class XmpCameraRawPackage : XmpPackage
    {
        /// <summary>
        /// The new modifier hides the inherited GetProperties instead of overriding it. Being an
        /// iterator, this method creates every descriptor again on each enumeration, and nothing is
        /// cached here.
        /// </summary>
        private new IEnumerable<PropertyDescriptor> GetProperties()
        {
            // This is the only tagged descriptor in the list, marked as a software version.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145939), typeof(XmpText), V.Full, T.Tool.SoftwareVersion);
            // Four boolean properties start here. The typeof argument fixes which XMP value class
            // each descriptor carries, so changing it changes the kind of value the property
            // holds.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145981), typeof(XmpBoolean), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145958), typeof(XmpBoolean), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145997), typeof(XmpBoolean), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146044), typeof(XmpBoolean), V.Full);
            // Eight integer properties follow in a row.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146018), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146068), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146101), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146082), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146122), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146153), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146192), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146222), typeof(XmpInteger), V.Full);
            // Seven real-valued properties follow, one integer property comes next, and then
            // another real.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146265), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146251), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146294), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146275), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146319), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146363), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146343), typeof(XmpReal), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146388), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146432), typeof(XmpReal), V.Full);
            // From here the value types alternate among integer, boolean and text.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146411), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146454), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146496), typeof(XmpBoolean), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146474), typeof(XmpText), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146520), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146549), typeof(XmpText), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510146531), typeof(XmpInteger), V.Full);
            // The keys from this line on come from a different numeric range than those above.
            // Each line builds its own name, so moving a line changes only the enumeration order,
            // not any name. Eight integer properties follow.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144532), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144572), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144550), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144595), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144639), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144613), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144668), typeof(XmpInteger), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144701), typeof(XmpInteger), V.Full);
            // The final descriptor is text, and enumeration ends after it.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510144680), typeof(XmpText), V.Full);
        }
    }
}
