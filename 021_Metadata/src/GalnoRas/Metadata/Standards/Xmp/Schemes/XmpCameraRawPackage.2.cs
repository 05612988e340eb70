/*
 * Describes the Camera Raw settings the package exposes. Properties() lazily yields one descriptor
 * per property and draws its members from three sources: the resource-reference properties, the
 * top-level Camera Raw properties, and the groups of the settings class (Parametric, Detail,
 * BasicProperties, HSLAdjustment, FX). No entry passes an array type or an access level. Across
 * the entries, only the value type and, once, a tag vary.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;
    using static GalnoRas.Metadata.Tagging.Tags;

    using CameraRawProps = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.CameraRawProperties;
    using CameraRawSettings = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.CameraRawSettingsProperties;
    using ResourceRefs = GalnoRas.Metadata.Standards.Xmp.Schemes.XmpNamespaces.ResourceReferenceProperties;

    /// <summary>
    /// Represents <see href="https://exiftool.org/TagNames/CanonRaw.html">CanonRaw</see> (
    /// <see href="https://www.adobe.com/products/photoshop/extend.displayXMP.html?slug=xmp/pdfs/XMPSpecificationPart2.pdf">Of Picture Information, XMP Specification Part 2, April 2010</see>) metadata standard.
    /// </summary>
    public sealed class XmpCameraRawPackage : XmpPackage
    {
        /// <summary>
        /// Returns the <see cref="PropertyDescriptor"/>s presented in the package which can be get and/or set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> Properties()
        {
            // OriginalDocumentID comes from the resource-reference namespace. It is the only entry
            // in this list that carries a tag, Tool.SoftwareVersion, and every other Camera Raw
            // property is described without one.
            yield return DescribeProperty<XmpText>(ResourceRefs.OriginalDocumentID, Tool.SoftwareVersion);
            yield return DescribeProperty<XmpBoolean>(CameraRawProps.AlreadyApplied);
            // AlreadyApplied appears both at the top level and under Parametric. These are
            // referenced through different containers, so each yields its own descriptor.
            yield return DescribeProperty<XmpBoolean>(CameraRawSettings.Parametric.AlreadyApplied);
            yield return DescribeProperty<XmpBoolean>(CameraRawProps.AvoidPurpleFringing);
            yield return DescribeProperty<XmpBoolean>(CameraRawSettings.Detail.AutoLuminanceDetail);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Detail.AutoLuminanceEdgeDetail);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Detail.AutoSharpnessDetail);
            yield return DescribeProperty<XmpInteger>(CameraRawProps.BlueHue);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Detail.ChromaticAberrationB);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Detail.ChromaticAberrationR);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.BasicProperties.Clarity);
            // Clarity also appears twice, once under BasicProperties and once under Parametric,
            // and both are integers.
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.Clarity);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.BasicProperties.Contrast);
            yield return DescribeProperty<XmpReal>(CameraRawProps.FillLight);
            yield return DescribeProperty<XmpReal>(CameraRawProps.Gamma);
            yield return DescribeProperty<XmpReal>(CameraRawProps.Highlights);
            // Highlights is declared under both the top-level properties and BasicProperties, with
            // the same real type in each.
            yield return DescribeProperty<XmpReal>(CameraRawSettings.BasicProperties.Highlights);
            // The HSLAdjustment entries are all reals, while the Parametric colour entries among
            // them are integers. The generic argument is what sets each one's value type apart.
            yield return DescribeProperty<XmpReal>(CameraRawSettings.HSLAdjustment.HueAdjustmentSatuartion);
            yield return DescribeProperty<XmpReal>(CameraRawSettings.HSLAdjustment.HueAdjustmentYellow);
            yield return DescribeProperty<XmpReal>(CameraRawSettings.HSLAdjustment.HueAdjustmentRed);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.DarkColor);
            yield return DescribeProperty<XmpReal>(CameraRawSettings.HSLAdjustment.HueAdjustmentOrange);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.HighLights);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.LightColor);
            yield return DescribeProperty<XmpBoolean>(CameraRawProps.LensProfileEnable);
            yield return DescribeProperty<XmpText>(CameraRawProps.LensProfileName);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.Midtones);
            yield return DescribeProperty<XmpText>(CameraRawProps.ProfileName);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.Shadows);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.FX.ShadowTint);
            // Shadows is listed twice, under Parametric and under BasicProperties, and both are
            // integers.
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.BasicProperties.Shadows);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Detail.Sharpness);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.Parametric.ShowRedChannel);
            yield return DescribeProperty<XmpInteger>(CameraRawProps.VignetteAmount);
            yield return DescribeProperty<XmpInteger>(CameraRawProps.VignetteMidpoint);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.BasicProperties.Temperature);
            yield return DescribeProperty<XmpInteger>(CameraRawSettings.BasicProperties.Tint);
            // Version is a text value and the last descriptor yielded before the iterator
            // completes.
            yield return DescribeProperty<XmpText>(CameraRawProps.Version);
        }
    }
}
