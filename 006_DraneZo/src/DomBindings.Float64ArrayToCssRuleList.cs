/*
 * Registers script-facing descriptions of focus events, element collections, a console, style
 * rules and rule lists with a chained builder API, plus one helper that writes a double into a
 * Float64ArrayView. Each Bind method takes a builder, sets a type or member name from
 * StringDecoder2, attaches schema datums and hands over a getter, setter or handler. Each delegate
 * is created with ??= into a field, so the first registration builds it and later registrations
 * reuse that same object. Named-method delegates target Instance rather than the receiving object.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Stores ae at position adug of the view. Any bounds check on adug is left to the
        /// Float64ArrayView indexer.
        /// </summary>
        internal void SetSample(Float64ArrayView adoc, int adug, double ae)
        {
            adoc[adug] = ae;
        }

        /// <summary>
        /// Describes FocusEvent under the parent SchemaSlot089. The two AddKiqItem binders are the
        /// one-argument and two-argument FocusEvent constructor paths, and the AddNrqItem entry
        /// exposes the related target.
        /// </summary>
        internal void BindRoutes(NodeDefinition.Builder2 arv)
        {
            arv.SetType<FocusEvent>(10)
                .WithParent(MessageSchema.SchemaSlot089)
                .AddKiqItem(ConfigureRoute ??= new Action<DelegateBinder.Builder2>(Instance.ConfigureEventData))
                .AddKiqItem(ConfigureBindings ??= new Action<DelegateBinder.Builder2>(Instance.BindEventData))
                .AddNrqItem(ConfigureEventTarget ??= new Action<PropertyDefinition.Builder2>(Instance.BindEventTarget));
        }

        /// <summary>
        /// Binds the one-argument FocusEvent constructor. Its single string check uses the same
        /// name string as the first check in BindEventData and as the field in BindShortField.
        /// </summary>
        internal void ConfigureEventData(DelegateBinder.Builder2 ashg)
        {
            ashg.Attach(MessageSchema.SchemaSlot039)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .Bind(CreateEvent ??= new Func<string, FocusEvent>(Instance.CreateEventData));
        }

        internal FocusEvent CreateEventData(string b)
        {
            return new FocusEvent(b);
        }

        /// <summary>
        /// Same as ConfigureEventData, but it adds a dictionary check after the string check. That
        /// maps to the FocusEvent(string, IDictionary) overload, so the check order here must match
        /// the lambda's parameter order.
        /// </summary>
        internal void BindEventData(DelegateBinder.Builder2 ajon)
        {
            ajon.Attach(MessageSchema.SchemaSlot039)
                .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false)
                .Bind(CreateEventWithData ??= delegate (string b, IDictionary<string, object> c)
                {
                    return new FocusEvent(b, c);
                });
        }

        /// <summary>
        /// A read-only property: only a getter is supplied, and it returns FocusEvent.RelatedTarget
        /// through GetRelatedTarget.
        /// </summary>
        internal void BindEventTarget(PropertyDefinition.Builder2 amps)
        {
            amps.WithName(StringDecoder2.GetString(1580435850))
                .WithValueDatum(MessageSchema.SchemaSlot034)
                .WithGetter(GetEventTarget ??= new Func<FocusEvent, EventTarget>(Instance.GetRelatedTarget));
        }

        internal EventTarget GetRelatedTarget(FocusEvent c)
        {
            return c.RelatedTarget;
        }

        /// <summary>
        /// HtmlCollection gets two properties (an indexed element and a length) and one
        /// named-lookup function.
        /// </summary>
        internal void BindElements(NodeDefinition.Builder2 you)
        {
            you.SetType<HtmlCollection>(10)
                .AddNrqItem(bria ??= new Action<PropertyDefinition.Builder2>(Instance.BindElementAt))
                .AddNrqItem(bric ??= new Action<PropertyDefinition.Builder2>(Instance.BindElementCount))
                .AddJgzItem(brie ??= new Action<FunctionBinding.Builder2>(Instance.BindElementByName2));
        }

        /// <summary>
        /// An indexed property. WithInitialValueDatum(IntColumn) declares the int index that
        /// becomes the second getter argument. For example, an index of 2 reaches
        /// GetElementByIndex(c, 2) and then c[2]. BindRecordAt registers the same name string.
        /// </summary>
        internal void BindElementAt(PropertyDefinition.Builder2 ahel)
        {
            ahel.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithGetter(GetElementAt ??= new Func<HtmlCollection, int, Element6>(Instance.GetElementByIndex));
        }

        internal Element6 GetElementByIndex(HtmlCollection c, int d)
        {
            return c[d];
        }

        /// <summary>
        /// The count name string here is also used by BindRecordCount, so both collection types
        /// expose their length under one name.
        /// </summary>
        internal void BindElementCount(PropertyDefinition.Builder2 jlui)
        {
            jlui.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter(brib ??= delegate (HtmlCollection f)
                {
                    return f.Length;
                });
        }

        /// <summary>
        /// The lookup returns the SchemaSlot028 datum, the same one BindElementAt produces. Its
        /// single string rule feeds c.NamedItem(b).
        /// </summary>
        internal void BindElementByName2(FunctionBinding.Builder2 absp)
        {
            absp.WithName(StringDecoder2.GetString(1580435862))
                .WithOption(MessageSchema.SchemaSlot028)
                .AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
                .WithHandler(brid ??= delegate (HtmlCollection c, string b)
                {
                    return c.NamedItem(b);
                });
        }

        /// <summary>
        /// Registers three console functions. They differ only in their name string and in which
        /// IConsole method receives the object[] arguments; the second is built inline in a lambda.
        /// </summary>
        internal void BindScriptCalls(NodeDefinition.Builder2 abux)
        {
            abux.SetType<IConsole>(10)
                .AddJgzItem(ConfigureScriptHost ??= new Action<FunctionBinding.Builder2>(Instance.BindScriptInvoke))
                .AddJgzItem(ConfigureScriptCallWithArgs ??= delegate (FunctionBinding.Builder2 k)
                {
                    k.WithName(StringDecoder2.GetString(1580435896))
                        .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.ObjectArrayColumn, true)
                        .WithHandler(InvokeScriptSecond ??= new Action<IConsole, object[]>(Instance.InvokeScriptSecondTarget));
                })
                .AddJgzItem(bril ??= new Action<FunctionBinding.Builder2>(Instance.BindScriptThird));
        }

        /// <summary>
        /// The true flag on this ObjectArrayColumn rule matches the other two console functions, so
        /// all three take their arguments the same way.
        /// </summary>
        internal void BindScriptInvoke(FunctionBinding.Builder2 acc)
        {
            acc.WithName(StringDecoder2.GetString(1580435878))
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.ObjectArrayColumn, true)
                .WithHandler(brig ??= new Action<IConsole, object[]>(Instance.InvokeScriptFirstTarget));
        }

        /// <summary>
        /// Passes the argument array through unchanged to the IConsole member.
        /// </summary>
        internal void InvokeScriptFirstTarget(IConsole abhz, object[] black)
        {
            abhz.__ncd51168ddea2987534a18630(black);
        }

        /// <summary>
        /// Handler for the second console function; it forwards the array to WriteInfo.
        /// </summary>
        internal void InvokeScriptSecondTarget(IConsole arsm, object[] eumd)
        {
            arsm.WriteInfo(eumd);
        }

        /// <summary>
        /// Third console function; its handler forwards the array to WriteWarning.
        /// </summary>
        internal void BindScriptThird(FunctionBinding.Builder2 ajqv)
        {
            ajqv.WithName(StringDecoder2.GetString(1580488331))
                .AddRule(StringDecoder2.GetString(1580704294), MessageSchema.ObjectArrayColumn, true)
                .WithHandler(brik ??= delegate (IConsole f, object[] b)
                {
                    f.WriteWarning(b);
                });
        }

        /// <summary>
        /// ICssRule gets four properties. Only the string field is writable; the other three are
        /// registered with getters alone.
        /// </summary>
        internal void BindRecordFields(NodeDefinition.Builder2 aumn)
        {
            aumn.SetType<ICssRule>(10)
                .AddNrqItem(brio ??= new Action<PropertyDefinition.Builder2>(Instance.BindShortField))
                .AddNrqItem(brir ??= new Action<PropertyDefinition.Builder2>(Instance.BindStringField))
                .AddNrqItem(brit ??= new Action<PropertyDefinition.Builder2>(Instance.BindMetadataField))
                .AddNrqItem(briv ??= new Action<PropertyDefinition.Builder2>(Instance.BindNestedRecord));
        }

        /// <summary>
        /// Read-only property that exposes hqzu as a short value.
        /// </summary>
        internal void BindShortField(PropertyDefinition.Builder2 anh)
        {
            anh.WithName(StringDecoder2.GetString(1580698809))
                .WithValueDatum(MessageSchema.ShortColumn)
                .WithGetter(brin ??= delegate (ICssRule e)
                {
                    return e.hqzu;
                });
        }

        /// <summary>
        /// The only read-write property in this file. WithAccessors takes the getter returning hqzv
        /// and WriteStringValue as the setter, which assigns the incoming string straight to hqzv.
        /// </summary>
        internal void BindStringField(PropertyDefinition.Builder2 ntss)
        {
            ntss.WithName(StringDecoder2.GetString(1580447863))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors(brip ??= delegate (ICssRule g)
                {
                    return g.hqzv;
                }, briq ??= new Action<ICssRule, string>(Instance.WriteStringValue));
        }

        internal void WriteStringValue(ICssRule c, string d)
        {
            c.hqzv = d;
        }

        /// <summary>
        /// Read-only property that returns the rule's StyleSheet from hqzw, typed by SchemaSlot013.
        /// </summary>
        internal void BindMetadataField(PropertyDefinition.Builder2 yoo)
        {
            yoo.WithName(StringDecoder2.GetString(1580435533))
                .WithValueDatum(MessageSchema.SchemaSlot013)
                .WithGetter(bris ??= new Func<ICssRule, StyleSheet>(Instance.GetMetadata));
        }

        internal StyleSheet GetMetadata(ICssRule e)
        {
            return e.hqzw;
        }

        /// <summary>
        /// Typed by SchemaSlot010, the same datum the rule-list indexer returns, so this getter and
        /// BindRecordAt hand back values of one described type.
        /// </summary>
        internal void BindNestedRecord(PropertyDefinition.Builder2 ltu)
        {
            ltu.WithName(StringDecoder2.GetString(1580435546))
                .WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter(ReadNestedRecord ??= delegate (ICssRule d)
                {
                    return d.hqzx;
                });
        }

        /// <summary>
        /// ICssRuleList gets a length property and an indexed property that mirror the
        /// HtmlCollection pair and reuse the same name strings.
        /// </summary>
        internal void BindRecordSet(NodeDefinition.Builder2 kfb)
        {
            kfb.SetType<ICssRuleList>(10)
                .AddNrqItem(briy ??= new Action<PropertyDefinition.Builder2>(Instance.BindRecordCount))
                .AddNrqItem(ConfigureRecordSetIndex ??= new Action<PropertyDefinition.Builder2>(Instance.BindRecordAt));
        }

        internal void BindRecordCount(PropertyDefinition.Builder2 ych)
        {
            ych.WithName(StringDecoder2.GetString(1580726757))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter(brix ??= new Func<ICssRuleList, int>(Instance.GetRecordCount));
        }

        internal int GetRecordCount(ICssRuleList b)
        {
            return b.Length;
        }

        /// <summary>
        /// Indexed getter: the int index declared by IntColumn goes to f[b]. Any out-of-range
        /// handling is left to the ICssRuleList indexer.
        /// </summary>
        internal void BindRecordAt(PropertyDefinition.Builder2 cvt)
        {
            cvt.WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.SchemaSlot010)
                .WithInitialValueDatum(MessageSchema.IntColumn)
                .WithGetter(briz ??= delegate (ICssRuleList f, int b)
                {
                    return f[b];
                });
        }
    }
}
