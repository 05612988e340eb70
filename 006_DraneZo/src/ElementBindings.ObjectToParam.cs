/*
 * Registers the bindable attributes of HTML object, ordered list, option group, option, paragraph
 * and param elements as named, typed properties, and supplies the getter and setter delegates
 * those registrations use. Node binders such as BindOptions declare an element type with SetType,
 * attach it under SharedKeys.HtmlElement with WithParent, and add each property through
 * AddNrqItem, either by passing a Bind method or an inline lambda. Each property binder takes a
 * PropertyDefinition.Builder2, names it from StringDecoder2.GetString, sets its value kind from a
 * MessageSchema column, and then hands over accessors. Properties registered with WithAccessors
 * get both a getter and a setter, while those registered with WithGetter get only a getter.
 * Accessors are bound through Instance rather than this, so each registration holds delegates on
 * the object Instance refers to when the binder runs.
 */
using System;

///<summary>
/// Describes the bindable attributes of HTML elements.
///</summary>
internal sealed partial class ElementBindings : IEntryAcceptor
{
    ///<summary>
    /// Accessors and property registrations for HTML object, list, option group, option, paragraph and param elements.
    ///</summary>
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Assigns the Declare flag directly with no checks; no binder in this part registers it as
        /// a property.
        /// </summary>
        internal void SetDeclare(HtmlObjectElement element, bool value)
        {
            element.Declare = value;
        }

        /// <summary>
        /// The getter is the GetHeight method, but the setter is an inline lambda, so there is no
        /// named SetHeight for other code to call.
        /// </summary>
        internal void BindHeight3(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580725828)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlObjectElement, string>(Instance.GetHeight, (element, value) => element.Height = value);
        }

        internal string GetHeight(HtmlObjectElement element)
        {
            return element.Height;
        }

        /// <summary>
        /// Hspace is exposed under the longer horizontal-space name; the vertical pair further down
        /// does the same for Vspace.
        /// </summary>
        internal int GetHorizontalSpace(HtmlObjectElement element)
        {
            return element.Hspace;
        }

        internal void SetHorizontalSpace(HtmlObjectElement element, int value)
        {
            element.Hspace = value;
        }

        /// <summary>
        /// Passes decoder key 1580696750, the same key BindNamedName uses for the param element, so
        /// the object and param name properties resolve to the same property name.
        /// </summary>
        internal void BindName5(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlObjectElement, string>(Instance.GetName, Instance.SetName);
        }

        internal string GetName(HtmlObjectElement element)
        {
            return element.Name;
        }

        internal void SetName(HtmlObjectElement element, string value)
        {
            element.Name = value;
        }

        /// <summary>
        /// Standby follows the usual pattern: a string column with named getter and setter methods.
        /// </summary>
        internal void BindStandby(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460330)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlObjectElement, string>(Instance.GetStandby, Instance.SetStandby);
        }

        internal string GetStandby(HtmlObjectElement element)
        {
            return element.Standby;
        }

        internal void SetStandby(HtmlObjectElement element, string value)
        {
            element.Standby = value;
        }

        /// <summary>
        /// The IntColumn value kind and the int type argument on WithAccessors are paired by hand
        /// in every binder, so changing one of them means changing the other.
        /// </summary>
        internal void BindTabIndex4(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461566)).WithValue(MessageSchema.IntColumn);
            property.WithAccessors<HtmlObjectElement, int>(Instance.GetTabIndex, Instance.SetTabIndex);
        }

        internal int GetTabIndex(HtmlObjectElement element)
        {
            return element.TabIndex;
        }

        internal void SetTabIndex(HtmlObjectElement element, int value)
        {
            element.TabIndex = value;
        }

        /// <summary>
        /// The getter is a lambda reading Type directly. Decoder key 1580698809 is also used by
        /// BindListType, so object and ordered-list type properties share a name.
        /// </summary>
        internal void BindObjectType(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlObjectElement, string>(element => element.Type, Instance.SetObjectType);
        }

        internal void SetObjectType(HtmlObjectElement element, string value)
        {
            element.Type = value;
        }

        /// <summary>
        /// Like BindObjectType, this pairs an inline getter lambda with a named setter method.
        /// </summary>
        internal void BindUseMap(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461766)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlObjectElement, string>(element => element.UseMap, Instance.SetUseMap);
        }

        internal void SetUseMap(HtmlObjectElement element, string value)
        {
            element.UseMap = value;
        }

        /// <summary>
        /// Registers Vspace as an int column with both named accessors, in the same shape as
        /// BindTabIndex4.
        /// </summary>
        internal void BindVerticalSpace(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461473)).WithValue(MessageSchema.IntColumn);
            property.WithAccessors<HtmlObjectElement, int>(Instance.GetVerticalSpace, Instance.SetVerticalSpace);
        }

        internal int GetVerticalSpace(HtmlObjectElement element)
        {
            return element.Vspace;
        }

        internal void SetVerticalSpace(HtmlObjectElement element, int value)
        {
            element.Vspace = value;
        }

        /// <summary>
        /// Width is read as a string, matching Height, not as a number like the space properties.
        /// </summary>
        internal string GetWidth(HtmlObjectElement element)
        {
            return element.Width;
        }

        /// <summary>
        /// Declares the ordered list node under the shared HTML element parent and adds compact,
        /// start and type in that sequence, each through its own Bind method.
        /// </summary>
        internal void BindOrderedLists(NodeDefinition.Builder2 builder)
        {
            builder.SetType<OrderedListElement>(10).WithParent(SharedKeys.HtmlElement)
                .AddNrqItem(Instance.BindCompact3)
                .AddNrqItem(Instance.BindStart)
                .AddNrqItem(Instance.BindListType);
        }

        /// <summary>
        /// Compact is a bool column; the getter is named but the setter is a lambda, as in
        /// BindHeight3.
        /// </summary>
        internal void BindCompact3(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461310)).WithValue(MessageSchema.BoolColumn);
            property.WithAccessors<OrderedListElement, bool>(Instance.GetCompact, (element, value) => element.Compact = value);
        }

        internal bool GetCompact(OrderedListElement element)
        {
            return element.Compact;
        }

        /// <summary>
        /// Start is the list's starting number, bound as an int column with named accessors.
        /// </summary>
        internal void BindStart(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580718625)).WithValue(MessageSchema.IntColumn);
            property.WithAccessors<OrderedListElement, int>(Instance.GetStart, Instance.SetStart);
        }

        internal int GetStart(OrderedListElement element)
        {
            return element.Start;
        }

        internal void SetStart(OrderedListElement element, int value)
        {
            element.Start = value;
        }

        /// <summary>
        /// Binds the list's Type as a string column under decoder key 1580698809, the same key used
        /// by BindObjectType.
        /// </summary>
        internal void BindListType(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<OrderedListElement, string>(Instance.GetListType, Instance.SetListType);
        }

        internal string GetListType(OrderedListElement element)
        {
            return element.Type;
        }

        internal void SetListType(OrderedListElement element, string value)
        {
            element.Type = value;
        }

        /// <summary>
        /// Declares the option group node with two properties, disabled and label, both with read
        /// and write access.
        /// </summary>
        internal void BindOptionGroups(NodeDefinition.Builder2 builder)
        {
            builder.SetType<OptGroupElement>(10).WithParent(SharedKeys.HtmlElement)
                .AddNrqItem(Instance.BindOptionGroupDisabled)
                .AddNrqItem(Instance.BindOptionGroupLabel);
        }

        /// <summary>
        /// Decoder key 1580461153 is reused for the option element's disabled property in
        /// BindOptions.
        /// </summary>
        internal void BindOptionGroupDisabled(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580461153)).WithValue(MessageSchema.BoolColumn);
            property.WithAccessors<OptGroupElement, bool>(Instance.GetOptionGroupDisabled, Instance.SetOptionGroupDisabled);
        }

        internal bool GetOptionGroupDisabled(OptGroupElement element)
        {
            return element.Disabled;
        }

        internal void SetOptionGroupDisabled(OptGroupElement element, bool value)
        {
            element.Disabled = value;
        }

        /// <summary>
        /// Decoder key 1580460344 is reused for the option element's label property in BindOptions.
        /// </summary>
        internal void BindOptionGroupLabel(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580460344)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<OptGroupElement, string>(Instance.GetOptionGroupLabel, Instance.SetOptionGroupLabel);
        }

        internal string GetOptionGroupLabel(OptGroupElement element)
        {
            return element.Label;
        }

        internal void SetOptionGroupLabel(OptGroupElement element, string value)
        {
            element.Label = value;
        }

        /// <summary>
        /// Mixes named binders with inline lambdas. The lambdas chain WithName, WithValue and the
        /// accessor call in one expression, which are the same steps the named binders split across
        /// two statements.
        /// </summary>
        internal void BindOptions(NodeDefinition.Builder2 builder)
        {
            builder.SetType<OptionElement>(10).WithParent(SharedKeys.HtmlElement)
                .AddNrqItem(Instance.BindForm)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580460492)).WithValue(MessageSchema.BoolColumn)
                    .WithAccessors<OptionElement, bool>(option => option.DefaultSelected, Instance.SetDefaultSelected))
                .AddNrqItem(Instance.BindText2)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580710985)).WithValue(MessageSchema.IntColumn)
                    .WithGetter<OptionElement, int>(Instance.GetIndex))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580461153)).WithValue(MessageSchema.BoolColumn)
                    .WithAccessors<OptionElement, bool>(Instance.GetOptionDisabled, Instance.SetOptionDisabled))
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580460344)).WithValue(MessageSchema.StringColumn)
                    .WithAccessors<OptionElement, string>(Instance.GetOptionLabel, Instance.SetOptionLabel))
                .AddNrqItem(Instance.BindSelected)
                .AddNrqItem(Instance.BindValue3);
        }

        /// <summary>
        /// Uses WithValueDatum with SharedKeys.FormElement instead of a MessageSchema column, so
        /// the value is typed by the form element definition rather than by a scalar column. Only a
        /// getter is registered.
        /// </summary>
        internal void BindForm(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580490032)).WithValueDatum(SharedKeys.FormElement);
            property.WithGetter<OptionElement, FormElement2>(Instance.GetForm);
        }

        /// <summary>
        /// Returns the option's Form as a FormElement2, the type the getter registered in BindForm
        /// is declared with.
        /// </summary>
        internal FormElement2 GetForm(OptionElement option)
        {
            return option.Form;
        }

        internal void SetDefaultSelected(OptionElement option, bool value)
        {
            option.DefaultSelected = value;
        }

        /// <summary>
        /// Text is registered read-only through WithGetter, so an option's text cannot be changed
        /// through this property.
        /// </summary>
        internal void BindText2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580669769)).WithValue(MessageSchema.StringColumn);
            property.WithGetter<OptionElement, string>(Instance.GetText);
        }

        internal string GetText(OptionElement option)
        {
            return option.Text;
        }

        internal int GetIndex(OptionElement option)
        {
            return option.Index;
        }

        internal bool GetOptionDisabled(OptionElement option)
        {
            return option.Disabled;
        }

        internal void SetOptionDisabled(OptionElement option, bool value)
        {
            option.Disabled = value;
        }

        internal string GetOptionLabel(OptionElement option)
        {
            return option.Label;
        }

        internal void SetOptionLabel(OptionElement option, string value)
        {
            option.Label = value;
        }

        /// <summary>
        /// Selected pairs the named GetSelected getter with an inline setter lambda.
        /// </summary>
        internal void BindSelected(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580486964)).WithValue(MessageSchema.BoolColumn);
            property.WithAccessors<OptionElement, bool>(Instance.GetSelected, (option, value) => option.Selected = value);
        }

        internal bool GetSelected(OptionElement option)
        {
            return option.Selected;
        }

        /// <summary>
        /// Value is bound as a string column with named accessors on OptionElement.
        /// </summary>
        internal void BindValue3(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580704460)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<OptionElement, string>(Instance.GetValue, Instance.SetValue);
        }

        internal string GetValue(OptionElement option)
        {
            return option.Value;
        }

        internal void SetValue(OptionElement option, string value)
        {
            option.Value = value;
        }

        /// <summary>
        /// Binds ParagraphElement2's Align with both accessors written as lambdas, so no named
        /// methods back this property.
        /// </summary>
        internal void BindAlign3(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580689161)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ParagraphElement2, string>(paragraph => paragraph.Align, (paragraph, value) => paragraph.Align = value);
        }

        /// <summary>
        /// Targets HtmlParamElement and pairs the GetNamedName getter with SetColumnName, a setter
        /// taking the element and a string.
        /// </summary>
        internal void BindNamedName(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<HtmlParamElement, string>(Instance.GetNamedName, Instance.SetColumnName);
        }

        /// <summary>
        /// Reads the param element's Name for the property registered in BindNamedName.
        /// </summary>
        internal string GetNamedName(HtmlParamElement element)
        {
            return element.Name;
        }
    }
}
