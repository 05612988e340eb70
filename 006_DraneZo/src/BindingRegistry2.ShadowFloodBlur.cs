/*
 * Registers descriptions of several filter-primitive element types with a NodeDefinition.Builder2.
 * Each registering method sets the element type with SetType and a parent key with WithParent,
 * then chains property entries. Each entry pairs a name from StringDecoder2.GetString with a value
 * kind from PropertyKeys and a getter lambda that reads one member of the element. The drop-shadow
 * and Gaussian-blur registrations also add a function entry through AddJgzItem. Next to these sit
 * single-entry Bind methods, which run the same chain on a PropertyDefinition.Builder2, and Get
 * methods, which only read the member; this part of DelegateCache declares no fields of its own.
 */
using System.CodeDom.Compiler;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;
using System.Web;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Runtime.CompilerServices;
using System.Numerics;
using System.Security.Cryptography;

internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Registers DisplacementMapElement with its full set of entries: two input strings, a
        /// numeric scale, two channel selectors, four lengths, a result string, and then five named
        /// ushort constants. An element type is described only by what this chain adds, so an entry
        /// left out here is not part of the registration.
        /// </summary>
        internal void BindFilterPrimitiveInputs(global::NodeDefinition.Builder2 builder)
        {
            // Entries are grouped by value kind. In1, In2 and Result use PropertyKey14 with
            // SvgAnimatedString, and Scale uses PropertyKey9 with AnimatedNumber. The two channel
            // selectors use PropertyKey5 with BlendMode5, and X, Y, Width and Height use
            // PropertyKey7 with LengthBinder. The trailing AddNamedValue calls add the consecutive
            // ushort values 0 to 4, each under its own decoded name in MessageSchema.UshortColumn.
            builder.SetType<global::DisplacementMapElement>(10).WithParent(global::PropertyKeys.PropertyKey30).AddNrqItem(static property =>
                {
                    // The block lambda keeps the partly built property in a local before attaching
                    // the getter. Because the lambda's result is discarded either way, this gives
                    // the same configuration as the one-expression form used for the later
                    // entries.
                    var input = property.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(global::PropertyKeys.PropertyKey14);
                    input.WithGetter<global::DisplacementMapElement, global::SvgAnimatedString>(static element => element.In1);
                }
            ).AddNrqItem(static property =>
                {
                    // Same shape as the In1 entry but with a different name id, so the two inputs
                    // are told apart only by name and getter.
                    var input = property.WithName(StringDecoder2.GetString(1580390038)).WithValueDatum(global::PropertyKeys.PropertyKey14);
                    input.WithGetter<global::DisplacementMapElement, global::SvgAnimatedString>(static element => element.In2);
                }
            ).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580455091)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DisplacementMapElement, global::AnimatedNumber>(static element => element.Scale)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580389079)).WithValueDatum(global::PropertyKeys.PropertyKey5).WithGetter<global::DisplacementMapElement, global::BlendMode5>(static element => element.XChannelSelector)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580389116)).WithValueDatum(global::PropertyKeys.PropertyKey5).WithGetter<global::DisplacementMapElement, global::BlendMode5>(static element => element.YChannelSelector)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.X)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.Y)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.Width)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.Height)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::DisplacementMapElement, global::SvgAnimatedString>(static element => element.Result)).AddNamedValue(StringDecoder2.GetString(1580388989), global::MessageSchema.UshortColumn, (ushort)0).AddNamedValue(StringDecoder2.GetString(1580388871), global::MessageSchema.UshortColumn, (ushort)1).AddNamedValue(StringDecoder2.GetString(1580388883), global::MessageSchema.UshortColumn, (ushort)2).AddNamedValue(StringDecoder2.GetString(1580388927), global::MessageSchema.UshortColumn, (ushort)3).AddNamedValue(StringDecoder2.GetString(1580389067), global::MessageSchema.UshortColumn, (ushort)4);
        }

        /// <summary>
        /// Plain read of In1, the same member the first inline getter above reads.
        /// </summary>
        internal global::SvgAnimatedString GetPrimitiveInput1(global::DisplacementMapElement element) => element.In1;

        /// <summary>
        /// Repeats the inline Scale entry: name id 1580455091, value kind PropertyKey9, getter
        /// Scale. If either copy changes, the other has to change with it for the two to describe
        /// the same property.
        /// </summary>
        internal void BindPrimitiveScale(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580455091)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DisplacementMapElement, global::AnimatedNumber>(static element => element.Scale);

        /// <summary>
        /// The X and Y selector entries share value kind PropertyKey5 and type BlendMode5; only the
        /// name id and the getter tell them apart.
        /// </summary>
        internal void BindPrimitiveXChannelSelector(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580389079)).WithValueDatum(global::PropertyKeys.PropertyKey5).WithGetter<global::DisplacementMapElement, global::BlendMode5>(static element => element.XChannelSelector);

        /// <summary>
        /// Returns XChannelSelector directly, with no conversion of the BlendMode5 value.
        /// </summary>
        internal global::BlendMode5 GetPrimitiveXChannelSelector(global::DisplacementMapElement element) => element.XChannelSelector;

        /// <summary>
        /// Matches the inline YChannelSelector entry, whose name id is 1580389116.
        /// </summary>
        internal void BindPrimitiveYChannelSelector(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580389116)).WithValueDatum(global::PropertyKeys.PropertyKey5).WithGetter<global::DisplacementMapElement, global::BlendMode5>(static element => element.YChannelSelector);

        internal global::BlendMode5 GetPrimitiveYChannelSelector(global::DisplacementMapElement element) => element.YChannelSelector;

        /// <summary>
        /// Name id 1580719855 is reused for the X entry of the drop-shadow and flood registrations
        /// below, so one name string labels a different member on each element type.
        /// </summary>
        internal void BindPrimitiveX(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.X);

        internal global::LengthBinder GetPrimitiveX(global::DisplacementMapElement element) => element.X;

        /// <summary>
        /// Name id 1580719866 is the Y counterpart, reused the same way across the other element
        /// types.
        /// </summary>
        internal void BindPrimitiveY(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.Y);

        internal global::LengthBinder GetPrimitiveY(global::DisplacementMapElement element) => element.Y;

        /// <summary>
        /// Plain read of Width; the inline Width entry above reads the same member.
        /// </summary>
        internal global::LengthBinder GetPrimitiveWidth(global::DisplacementMapElement element) => element.Width;

        /// <summary>
        /// Name id 1580725828 and PropertyKey7 appear as the Height entry for every element type
        /// registered in this file that has one.
        /// </summary>
        internal void BindPrimitiveHeight(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DisplacementMapElement, global::LengthBinder>(static element => element.Height);

        internal global::LengthBinder GetPrimitiveHeight(global::DisplacementMapElement element) => element.Height;

        /// <summary>
        /// Result shares value kind PropertyKey14 with the input entries, and name id 1580435231 is
        /// reused as the Result entry of the drop-shadow, flood and Gaussian-blur registrations.
        /// </summary>
        internal void BindPrimitiveResult(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::DisplacementMapElement, global::SvgAnimatedString>(static element => element.Result);

        internal global::SvgAnimatedString GetPrimitiveResult(global::DisplacementMapElement element) => element.Result;

        /// <summary>
        /// Registers DistantLightElement with two numeric entries, Azimuth first and then
        /// Elevation. Both use PropertyKey9 with AnimatedNumber and differ only in name id and
        /// getter.
        /// </summary>
        internal void BindLightElevation(global::NodeDefinition.Builder2 builder)
        {
            builder.SetType<global::DistantLightElement>(10).WithParent(global::PropertyKeys.PropertyKey30).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580680438)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DistantLightElement, global::AnimatedNumber>(static light => light.Azimuth)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580633930)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DistantLightElement, global::AnimatedNumber>(static light => light.Elevation));
        }

        /// <summary>
        /// Single-entry form of the inline Azimuth entry, name id 1580680438.
        /// </summary>
        internal void BindLightAzimuth(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580680438)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DistantLightElement, global::AnimatedNumber>(static light => light.Azimuth);

        /// <summary>
        /// Plain read of Azimuth.
        /// </summary>
        internal global::AnimatedNumber GetLightAzimuth(global::DistantLightElement light) => light.Azimuth;

        /// <summary>
        /// Registers DropShadowFilterElement with ten property entries, In1, Dx, Dy, StdDeviationX,
        /// StdDeviationY, the four geometry lengths and Result, followed by one function entry that
        /// sets both deviations at once.
        /// </summary>
        internal void BindDropShadowEffect(global::NodeDefinition.Builder2 builder)
        {
            // The positional entries read XPosition and YPosition, but they are registered under
            // the same X and Y name ids used for the displacement map's X and Y. The function
            // entry at the end has the same configuration as ConfigureDropShadowDeviation.
            builder.SetType<global::DropShadowFilterElement>(10).WithParent(global::PropertyKeys.PropertyKey30).AddNrqItem(static property =>
                {
                    var input = property.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(global::PropertyKeys.PropertyKey14);
                    input.WithGetter<global::DropShadowFilterElement, global::SvgAnimatedString>(static shadow => shadow.In1);
                }
            ).AddNrqItem(static property =>
                {
                    // Dx and Dy are both numeric (PropertyKey9) with AnimatedNumber getters, under
                    // name ids 1580455652 and 1580455679.
                    var offset = property.WithName(StringDecoder2.GetString(1580455652)).WithValueDatum(global::PropertyKeys.PropertyKey9);
                    offset.WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.Dx);
                }
            ).AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580455679)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.Dy)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580388997)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.StdDeviationX)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580389009)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.StdDeviationY)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.XPosition)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.YPosition)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.Width)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.Height)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::DropShadowFilterElement, global::SvgAnimatedString>(static shadow => shadow.Result)).AddJgzItem(static binding => binding.WithName(StringDecoder2.GetString(1580389053)).AddRule(StringDecoder2.GetString(1580388997), global::MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580389009), global::MessageSchema.FloatColumn, false).WithHandler<global::DropShadowFilterElement, float, float>(static (shadow, deviationX, deviationY) => shadow.SetStdDeviation(deviationX, deviationY)));
        }

        /// <summary>
        /// Single-entry form of the inline In1 entry. It shares name id 1580390044 with the
        /// displacement-map and Gaussian-blur inputs.
        /// </summary>
        internal void BindDropShadowInput1(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::DropShadowFilterElement, global::SvgAnimatedString>(static shadow => shadow.In1);

        /// <summary>
        /// Plain read of Dx.
        /// </summary>
        internal global::AnimatedNumber GetDropShadowDx(global::DropShadowFilterElement shadow) => shadow.Dx;

        /// <summary>
        /// Matches the inline Dy entry, name id 1580455679.
        /// </summary>
        internal void BindDropShadowDy(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580455679)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.Dy);

        internal global::AnimatedNumber GetDropShadowDy(global::DropShadowFilterElement shadow) => shadow.Dy;

        /// <summary>
        /// Name id 1580388997 is the same id used by the Gaussian-blur StdDeviationX entry and by
        /// the first rule of the deviation function.
        /// </summary>
        internal void BindDropShadowStdDeviationX(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580388997)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.StdDeviationX);

        internal global::AnimatedNumber GetDropShadowStdDeviationX(global::DropShadowFilterElement shadow) => shadow.StdDeviationX;

        /// <summary>
        /// Name id 1580389009 is likewise shared with the Gaussian-blur StdDeviationY entry and the
        /// second rule of the deviation function.
        /// </summary>
        internal void BindDropShadowStdDeviationY(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580389009)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::DropShadowFilterElement, global::AnimatedNumber>(static shadow => shadow.StdDeviationY);

        /// <summary>
        /// Maps the X name id to XPosition; the flood registration maps the same id to AnimatedX.
        /// </summary>
        internal void BindDropShadowX(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.XPosition);

        /// <summary>
        /// Returns XPosition, the member behind the X entry for this element type.
        /// </summary>
        internal global::LengthBinder GetDropShadowX(global::DropShadowFilterElement shadow) => shadow.XPosition;

        /// <summary>
        /// Maps the Y name id to YPosition.
        /// </summary>
        internal void BindDropShadowY(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.YPosition);

        internal global::LengthBinder GetDropShadowY(global::DropShadowFilterElement shadow) => shadow.YPosition;

        /// <summary>
        /// Single-entry form of the inline Height entry for the drop shadow.
        /// </summary>
        internal void BindDropShadowHeight(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::DropShadowFilterElement, global::LengthBinder>(static shadow => shadow.Height);

        internal global::LengthBinder GetDropShadowHeight(global::DropShadowFilterElement shadow) => shadow.Height;

        /// <summary>
        /// Plain read of Result.
        /// </summary>
        internal global::SvgAnimatedString GetDropShadowResult(global::DropShadowFilterElement shadow) => shadow.Result;

        /// <summary>
        /// Builds the function entry named by id 1580389053. Its two rules reuse the StdDeviationX
        /// and StdDeviationY name ids and both use MessageSchema.FloatColumn with the flag false.
        /// They are added X first, then Y, which matches the handler's parameter order (deviationX,
        /// deviationY), and the handler passes both floats to SetStdDeviation in one call.
        /// </summary>
        internal void ConfigureDropShadowDeviation(global::FunctionBinding.Builder2 binding) => binding.WithName(StringDecoder2.GetString(1580389053)).AddRule(StringDecoder2.GetString(1580388997), global::MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580389009), global::MessageSchema.FloatColumn, false).WithHandler<global::DropShadowFilterElement, float, float>(static (shadow, deviationX, deviationY) => shadow.SetStdDeviation(deviationX, deviationY));

        /// <summary>
        /// Makes the same SetStdDeviation call as the handler above, with the arguments in the same
        /// order.
        /// </summary>
        internal void SetDropShadowStdDeviation(global::DropShadowFilterElement shadow, float deviationX, float deviationY) => shadow.SetStdDeviation(deviationX, deviationY);

        /// <summary>
        /// Registers SvgFeFloodElement with geometry and Result entries only: AnimatedX, AnimatedY,
        /// Width, Height and Result. It has no input or number entries and no function entry.
        /// </summary>
        internal void ConfigureFloodEffect(global::NodeDefinition.Builder2 builder)
        {
            // X and Y read AnimatedX and AnimatedY here, under the same X and Y name ids that
            // other element types bind to differently named members.
            builder.SetType<global::SvgFeFloodElement>(10).WithParent(global::PropertyKeys.PropertyKey30).AddNrqItem(static property =>
                {
                    var position = property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7);
                    position.WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.AnimatedX);
                }
            ).AddNrqItem(static property =>
                {
                    var position = property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7);
                    position.WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.AnimatedY);
                }
            ).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.Width)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.Height)).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::SvgFeFloodElement, global::SvgAnimatedString>(static flood => flood.Result));
        }

        /// <summary>
        /// Single-entry form of the inline X entry for the flood element.
        /// </summary>
        internal void BindFloodX(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.AnimatedX);

        internal global::LengthBinder GetFloodX(global::SvgFeFloodElement flood) => flood.AnimatedX;

        /// <summary>
        /// Single-entry form of the inline Y entry, reading AnimatedY.
        /// </summary>
        internal void BindFloodY(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.AnimatedY);

        internal global::LengthBinder GetFloodY(global::SvgFeFloodElement flood) => flood.AnimatedY;

        /// <summary>
        /// Width entry with the shared name id 1580724628 and value kind PropertyKey7.
        /// </summary>
        internal void BindFloodWidth(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::SvgFeFloodElement, global::LengthBinder>(static flood => flood.Width);

        internal global::LengthBinder GetFloodWidth(global::SvgFeFloodElement flood) => flood.Width;

        /// <summary>
        /// Plain read of Height.
        /// </summary>
        internal global::LengthBinder GetFloodHeight(global::SvgFeFloodElement flood) => flood.Height;

        /// <summary>
        /// Result entry with the shared name id 1580435231.
        /// </summary>
        internal void BindFloodResult(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580435231)).WithValueDatum(global::PropertyKeys.PropertyKey14).WithGetter<global::SvgFeFloodElement, global::SvgAnimatedString>(static flood => flood.Result);

        /// <summary>
        /// Sets only the type TurbulenceEffect and the parent PropertyKey24, which differs from the
        /// PropertyKey30 used by the other registrations here. No entries are chained, so this
        /// registration carries no properties of its own.
        /// </summary>
        internal void ConfigureShjBindings(global::NodeDefinition.Builder2 builder)
        {
            global::NodeDefinition.Builder2 current = builder;
            global::NodeDefinition.Builder2 configured = current.SetType<global::TurbulenceEffect>(10).WithParent(global::PropertyKeys.PropertyKey24);
        }

        /// <summary>
        /// Same pattern as the turbulence registration but for MergeEffect. Only the type and the
        /// parent PropertyKey24 are set.
        /// </summary>
        internal void ConfigurePwaBindings(global::NodeDefinition.Builder2 builder)
        {
            global::NodeDefinition.Builder2 current = builder;
            global::NodeDefinition.Builder2 configured = current.SetType<global::MergeEffect>(10).WithParent(global::PropertyKeys.PropertyKey24);
        }

        /// <summary>
        /// Registers FeGaussianBlurElement. In1, StdDeviationX, StdDeviationY and Height are inline
        /// lambdas. X, Y, Width, Result and the function entry are method groups taken from Cache,
        /// so their names, value kinds and getters are set wherever those methods are defined, not
        /// here.
        /// </summary>
        internal void ConfigureGaussianBlur(global::NodeDefinition.Builder2 builder)
        {
            // Entries are added in the order In1, StdDeviationX, StdDeviationY, X, Y, Width,
            // Height and Result, followed by the function entry from Cache.BindOffset.
            builder.SetType<global::FeGaussianBlurElement>(10).WithParent(global::PropertyKeys.PropertyKey30).AddNrqItem(static property =>
                {
                    var input = property.WithName(StringDecoder2.GetString(1580390044)).WithValueDatum(global::PropertyKeys.PropertyKey14);
                    input.WithGetter<global::FeGaussianBlurElement, global::SvgAnimatedString>(static blur => blur.In1);
                }
            ).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580388997)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::FeGaussianBlurElement, global::AnimatedNumber>(static blur => blur.StdDeviationX)).AddNrqItem(static property =>
                {
                    // Uses the same block-lambda form as the input entry; the deviation uses name
                    // id 1580389009 and PropertyKey9.
                    var deviation = property.WithName(StringDecoder2.GetString(1580389009)).WithValueDatum(global::PropertyKeys.PropertyKey9);
                    deviation.WithGetter<global::FeGaussianBlurElement, global::AnimatedNumber>(static blur => blur.StdDeviationY);
                }
            ).AddNrqItem(Cache.BindX).AddNrqItem(Cache.BindY).AddNrqItem(Cache.BindWidth).AddNrqItem(static property => property.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(global::PropertyKeys.PropertyKey7).WithGetter<global::FeGaussianBlurElement, global::LengthBinder>(static blur => blur.Height)).AddNrqItem(Cache.BindResult).AddJgzItem(Cache.BindOffset);
        }

        /// <summary>
        /// Plain read of In1 on the blur element.
        /// </summary>
        internal global::SvgAnimatedString GetGaussianBlurInput1(global::FeGaussianBlurElement blur) => blur.In1;

        /// <summary>
        /// Single-entry form of the inline StdDeviationX entry, name id 1580388997 with
        /// PropertyKey9.
        /// </summary>
        internal void BindGaussianBlurStdDeviationX(global::PropertyDefinition.Builder2 property) => property.WithName(StringDecoder2.GetString(1580388997)).WithValueDatum(global::PropertyKeys.PropertyKey9).WithGetter<global::FeGaussianBlurElement, global::AnimatedNumber>(static blur => blur.StdDeviationX);

        /// <summary>
        /// Plain read of StdDeviationX, the member the inline blur entry and the Bind method above
        /// both read.
        /// </summary>
        internal global::AnimatedNumber GetGaussianBlurStdDeviationX(global::FeGaussianBlurElement blur) => blur.StdDeviationX;
    }
}
