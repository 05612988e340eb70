/*
 * Registers script-facing bindings for parse errors, DOM events, event targets, file entries and
 * float and double typed views. Each Bind or Configure method receives a builder from the caller,
 * gives each entry a name from StringDecoder2 and a value kind from MessageSchema, and attaches a
 * getter, setter or handler delegate. The small instance methods are those delegates, and each
 * forwards to one member of the wrapped object. Node methods chain property (AddNrqItem), creation
 * (AddKiqItem) and function (AddJgzItem) entries onto one type definition, so the chain order is
 * the order in which entries are added. Delegates are taken from Instance rather than this, so
 * every binding targets that shared instance.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor {
   private sealed partial class BindingHandlers {
      /// <summary>
      /// Adds a uint-typed property to ParseError2 whose getter goes through GetLineNo, so the
      /// value reaches script as a uint column with no conversion.
      /// </summary>
      internal void BindLineNumbers(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437091)).WithValueDatum(MessageSchema.UintColumn);
         property.WithGetter<ParseError2, uint>(Instance.GetLineNo);
      }

      internal uint GetLineNo(ParseError2 error) {
         return error.LineNo;
      }

      /// <summary>
      /// Has the same uint shape as GetLineNo, reading ColNo from the error and returning it
      /// unchanged.
      /// </summary>
      internal uint GetColNo(ParseError2 error) {
         return error.ColNo;
      }

      /// <summary>
      /// Uses the object column because Error is exposed as a plain object; the lambda returns it
      /// as-is.
      /// </summary>
      internal void BindErrors(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580488331)).WithValueDatum(MessageSchema.ObjectColumn);
         property.WithGetter<ParseError2, object>(error => error.Error);
      }

      internal void ConfigureEventPipeline(NodeDefinition.Builder2 builder) {
         // Builds the DomEvent definition in a fixed order: two creation delegates, ten
         // properties, four functions, then four ushort named values. The argument 10 is passed to
         // SetType as given.
         builder.SetType<DomEvent>(10)
            .AddKiqItem(Instance.BindEventCreation)
            .AddKiqItem(Instance.BindEventWithInit)
            .AddNrqItem(Instance.BindBubbles)
            .AddNrqItem(Instance.BindCancelable)
            .AddNrqItem(Instance.BindCurrentTarget)
            .AddNrqItem(Instance.BindEventPhase)
            .AddNrqItem(property => {
               // Uses SchemaSlot034, the same slot as the currentTarget property, because both
               // getters return an EventTarget.
               PropertyDefinition.Builder2 target = property.WithName(StringDecoder2.GetString(1580434782)).WithValueDatum(MessageSchema.SchemaSlot034);
               target.WithGetter<DomEvent, EventTarget>(Instance.GetTarget);
            })
            .AddNrqItem(property => {
               // TimeStamp is exposed as a ulong column, so the getter returns it with no
               // narrowing.
               PropertyDefinition.Builder2 timeStamp = property.WithName(StringDecoder2.GetString(1580437247)).WithValueDatum(MessageSchema.UlongColumn);
               timeStamp.WithGetter<DomEvent, ulong>(evt => evt.TimeStamp);
            })
            .AddNrqItem(Instance.BindEventType)
            .AddNrqItem(Instance.BindDefaultPrevented)
            .AddNrqItem(Instance.BindIsTrusted)
            .AddJgzItem(function => {
               // Declares three rules: a string under the same name id as the type property, then
               // two bools under the same ids as bubbles and cancelable. The trailing false is
               // passed for each rule.
               FunctionBinding.Builder2 init = function.WithName(StringDecoder2.GetString(1580437156))
                  .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                  .AddRule(StringDecoder2.GetString(1580447967), MessageSchema.BoolColumn, false)
                  .AddRule(StringDecoder2.GetString(1580447981), MessageSchema.BoolColumn, false);
               // The generic arguments follow the rule order (string, bool, bool) after the
               // DomEvent receiver, so reordering the AddRule calls would also require reordering
               // them and the InitEventWithArgs parameters.
               init.WithHandler<DomEvent, string, bool, bool>(Instance.InitEventWithArgs);
            })
            .AddJgzItem(function => {
               FunctionBinding.Builder2 stop = function.WithName(StringDecoder2.GetString(1580437172));
               stop.WithHandler<DomEvent>(Instance.StopPropagation);
            })
            .AddJgzItem(Instance.BindStopImmediatePropagation)
            .AddJgzItem(Instance.BindPreventDefault)
            .AddNamedValue(StringDecoder2.GetString(1580437002), MessageSchema.UshortColumn, (ushort)0)
            .AddNamedValue(StringDecoder2.GetString(1580437023), MessageSchema.UshortColumn, (ushort)1)
            .AddNamedValue(StringDecoder2.GetString(1580437029), MessageSchema.UshortColumn, (ushort)2)
            .AddNamedValue(StringDecoder2.GetString(1580437045), MessageSchema.UshortColumn, (ushort)3);
      }

      /// <summary>
      /// A creation delegate that takes one checked string argument and attaches to SchemaSlot032.
      /// The dispatch function expects its event argument in that same slot.
      /// </summary>
      internal void BindEventCreation(DelegateBinder.Builder2 builder) {
         DelegateBinder.Builder2 binder = builder.Attach(MessageSchema.SchemaSlot032)
            .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false);
         // Binds string to DomEvent, so the checked string becomes the only argument passed to
         // CreateEvent2.
         binder.Bind<string, DomEvent>(Instance.CreateEvent2);
      }

      internal DomEvent CreateEvent2(string type) {
         return new DomEvent(type);
      }

      /// <summary>
      /// A second creation delegate on the same slot. It differs from BindEventCreation only in
      /// adding a dictionary check after the type string.
      /// </summary>
      internal void BindEventWithInit(DelegateBinder.Builder2 builder) {
         DelegateBinder.Builder2 binder = builder.Attach(MessageSchema.SchemaSlot032)
            .AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
            .AddCheck(StringDecoder2.GetString(1580447766), MessageSchema.DictionaryColumn, false);
         binder.Bind<string, IDictionary<string, object>, DomEvent>(Instance.CreateEventWithInit);
      }

      /// <summary>
      /// Passes the init dictionary straight to the DomEvent constructor. Which keys are read, and
      /// what happens when one is absent, is up to DomEvent.
      /// </summary>
      internal DomEvent CreateEventWithInit(string type, IDictionary<string, object> init) {
         return new DomEvent(type, init);
      }

      internal void BindBubbles(PropertyDefinition.Builder2 builder) {
         // The bool column here matches the second InitEvent rule, which uses the same name id.
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447967)).WithValueDatum(MessageSchema.BoolColumn);
         property.WithGetter<DomEvent, bool>(Instance.GetBubbles);
      }

      internal bool GetBubbles(DomEvent evt) {
         return evt.Bubbles;
      }

      internal void BindCancelable(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447981)).WithValueDatum(MessageSchema.BoolColumn);
         property.WithGetter<DomEvent, bool>(evt => evt.Cancelable);
      }

      internal void BindCurrentTarget(PropertyDefinition.Builder2 builder) {
         // currentTarget and target share SchemaSlot034 and both yield EventTarget values.
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437184)).WithValueDatum(MessageSchema.SchemaSlot034);
         property.WithGetter<DomEvent, EventTarget>(Instance.GetCurrentTarget);
      }

      internal EventTarget GetCurrentTarget(DomEvent evt) {
         return evt.CurrentTarget;
      }

      internal void BindEventPhase(PropertyDefinition.Builder2 builder) {
         // eventPhase uses the ushort column, the same kind as the four named constants registered
         // on this node.
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437228)).WithValueDatum(MessageSchema.UshortColumn);
         property.WithGetter<DomEvent, ushort>(Instance.GetEventPhase);
      }

      internal ushort GetEventPhase(DomEvent evt) {
         return evt.EventPhase;
      }

      internal EventTarget GetTarget(DomEvent evt) {
         return evt.Target;
      }

      internal void BindEventType(PropertyDefinition.Builder2 builder) {
         // The type property reuses the name id of the first init rule and of the creation check.
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
         property.WithGetter<DomEvent, string>(evt => evt.Type);
      }

      internal void BindDefaultPrevented(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437135)).WithValueDatum(MessageSchema.BoolColumn);
         property.WithGetter<DomEvent, bool>(Instance.GetDefaultPrevented);
      }

      internal bool GetDefaultPrevented(DomEvent evt) {
         return evt.DefaultPrevented;
      }

      internal void BindIsTrusted(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437140)).WithValueDatum(MessageSchema.BoolColumn);
         property.WithGetter<DomEvent, bool>(Instance.GetIsTrusted);
      }

      internal bool GetIsTrusted(DomEvent evt) {
         return evt.IsTrusted;
      }

      /// <summary>
      /// Forwards the three arguments to InitEvent in rule order. For example, ("click", true,
      /// false) becomes InitEvent("click", true, false).
      /// </summary>
      internal void InitEventWithArgs(DomEvent evt, string type, bool bubbles, bool cancelable) {
         evt.InitEvent(type, bubbles, cancelable);
      }

      internal void StopPropagation(DomEvent evt) {
         evt.PreventDefault();
      }

      internal void BindStopImmediatePropagation(FunctionBinding.Builder2 builder) {
         FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435779));
         function.WithHandler<DomEvent>(Instance.StopImmediatePropagation);
      }

      internal void StopImmediatePropagation(DomEvent evt) {
         evt.StopPropagation();
      }

      internal void BindPreventDefault(FunctionBinding.Builder2 builder) {
         FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435817));
         function.WithHandler<DomEvent>(Instance.PreventDefault);
      }

      internal void PreventDefault(DomEvent evt) {
         evt.StopImmediatePropagation();
      }

      internal void BindEventTargets(NodeDefinition.Builder2 builder) {
         // Defines EventTarget with two add entries and two remove entries that share a name id.
         // The two-rule forms take a type and a listener, the three-rule forms add a trailing
         // bool, and then comes dispatch.
         builder.SetType<EventTarget>(10)
            .AddJgzItem(Instance.BindAddEntry)
            .AddJgzItem(Instance.BindAddEntryWithFlag)
            .AddJgzItem(function => {
               // Removal takes the listener in SchemaSlot033, the same slot the add functions use,
               // so the listener kind that can be removed matches the kind that was added.
               FunctionBinding.Builder2 remove = function.WithName(StringDecoder2.GetString(1580435767))
                  .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
                  .AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false);
               remove.WithHandler<EventTarget, string, IEventListener>(Instance.RemoveEntry);
            })
            .AddJgzItem(Instance.BindRemoveEntryWithFlag)
            .AddJgzItem(function => {
               // Dispatch declares a bool return through WithOption and a single event rule in
               // SchemaSlot032. DispatchEvent passes through the target's bool result.
               FunctionBinding.Builder2 dispatch = function.WithName(StringDecoder2.GetString(1580435929))
                  .WithOption(MessageSchema.BoolColumn)
                  .AddRule(StringDecoder2.GetString(1580435941), MessageSchema.SchemaSlot032, false);
               dispatch.WithHandler<EventTarget, DomEvent, bool>(Instance.DispatchEvent);
            });
      }

      internal void BindAddEntry(FunctionBinding.Builder2 builder) {
         // The two-argument add form. BindAddEntryWithFlag registers the same name id with one
         // extra bool rule.
         FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435726))
            .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
            .AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false);
         function.WithHandler<EventTarget, string, IEventListener>(Instance.AddEntry);
      }

      internal void AddEntry(EventTarget target, string type, IEventListener listener) {
         target.AddEventListener(type, listener);
      }

      internal void BindAddEntryWithFlag(FunctionBinding.Builder2 builder) {
         FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435726))
            .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
            .AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false)
            .AddRule(StringDecoder2.GetString(1580435748), MessageSchema.BoolColumn, false);
         // The lambda passes the flag as the third AddEventListener argument, while the
         // two-argument form goes through AddEntry with no flag.
         function.WithHandler<EventTarget, string, IEventListener, bool>((target, type, listener, flag) => target.AddEventListener(type, listener, flag));
      }

      internal void RemoveEntry(EventTarget target, string type, IEventListener listener) {
         target.RemoveEventListener(type, listener);
      }

      internal void BindRemoveEntryWithFlag(FunctionBinding.Builder2 builder) {
         // The remove counterpart of BindAddEntryWithFlag, using the same rule layout: type
         // string, listener in SchemaSlot033, then a bool.
         FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435767))
            .AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false)
            .AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false)
            .AddRule(StringDecoder2.GetString(1580435748), MessageSchema.BoolColumn, false);
         function.WithHandler<EventTarget, string, IEventListener, bool>(Instance.RemoveEntryWithFlag);
      }

      internal void RemoveEntryWithFlag(EventTarget target, string type, IEventListener listener, bool flag) {
         target.RemoveEventListener(type, listener, flag);
      }

      /// <summary>
      /// Returns the target's DispatchEvent result unchanged, and that value becomes the function's
      /// bool result.
      /// </summary>
      internal bool DispatchEvent(EventTarget target, DomEvent evt) {
         return target.DispatchEvent(evt);
      }

      internal void BindEntries(NodeDefinition.Builder2 builder) {
         // FileEntry declares SchemaSlot003 as its parent and adds name, lastModified, size and
         // type properties plus a slice function.
         builder.SetType<FileEntry>(10).WithParent(MessageSchema.SchemaSlot003)
            .AddNrqItem(Instance.BindFileName2)
            .AddNrqItem(Instance.BindLastModified)
            .AddNrqItem(property => {
               PropertyDefinition.Builder2 size = property.WithName(StringDecoder2.GetString(1580717151)).WithValueDatum(MessageSchema.UlongColumn);
               size.WithGetter<FileEntry, ulong>(Instance.GetSize);
            })
            .AddNrqItem(Instance.BindFileType)
            .AddJgzItem(function => {
               // Slice returns an AaiColumn value and takes start and end as ulong rules followed
               // by a content-type string. The handler's generic arguments follow the same order.
               FunctionBinding.Builder2 slice = function.WithName(StringDecoder2.GetString(1580448251))
                  .WithOption(MessageSchema.AaiColumn)
                  .AddRule(StringDecoder2.GetString(1580718625), MessageSchema.UlongColumn, false)
                  .AddRule(StringDecoder2.GetString(1580668665), MessageSchema.UlongColumn, false)
                  .AddRule(StringDecoder2.GetString(1580448143), MessageSchema.StringColumn, false);
               slice.WithHandler<FileEntry, ulong, ulong, string, IBlobHandle>(Instance.CreateSlice);
            });
      }

      internal void BindFileName2(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValueDatum(MessageSchema.StringColumn);
         property.WithGetter<FileEntry, string>(Instance.GetFileName);
      }

      internal string GetFileName(FileEntry entry) {
         return entry.Name;
      }

      internal void BindLastModified(PropertyDefinition.Builder2 builder) {
         // lastModified is exposed as a signed long column, while size uses an unsigned ulong
         // column.
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435961)).WithValueDatum(MessageSchema.LongColumn);
         property.WithGetter<FileEntry, long>(entry => entry.LastModified);
      }

      internal ulong GetSize(FileEntry entry) {
         return entry.Size;
      }

      internal void BindFileType(PropertyDefinition.Builder2 builder) {
         PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
         property.WithGetter<FileEntry, string>(Instance.GetFileType);
      }

      internal string GetFileType(FileEntry entry) {
         return entry.Type;
      }

      /// <summary>
      /// Forwards start, end and contentType unchanged to entry.Slice. How an end before start, or
      /// a range past Size, is handled depends on Slice.
      /// </summary>
      internal IBlobHandle CreateSlice(FileEntry entry, ulong start, ulong end, string contentType) {
         return entry.Slice(start, end, contentType);
      }

      internal void BindFloatArray(NodeDefinition.Builder2 builder) {
         // Float32View declares SchemaSlot087 as its parent and adds one indexed property. The
         // value kind is float and the index kind is int, set through WithInitialValueDatum.
         NodeDefinition.Builder2 node = builder.SetType<Float32View>(10).WithParent(MessageSchema.SchemaSlot087);
         node.AddNrqItem(property => {
            PropertyDefinition.Builder2 item = property.WithName(StringDecoder2.GetString(1580670141))
               .WithValueDatum(MessageSchema.FloatColumn)
               .WithInitialValueDatum(MessageSchema.IntColumn);
            // WithAccessors pairs the getter and setter. Both use the int index on the view's
            // indexer, so the view's own indexer decides what happens when the index is out of
            // range.
            item.WithAccessors<Float32View, int, float>(Instance.GetFloat, Instance.SetFloat);
         });
      }

      internal float GetFloat(Float32View view, int index) {
         return view[index];
      }

      internal void SetFloat(Float32View view, int index, float value) {
         view[index] = value;
      }

      internal void BindDoubleArray(NodeDefinition.Builder2 builder) {
         // The double counterpart of BindFloatArray. It uses the same parent slot and the same
         // property name id, with DoubleColumn as the value kind.
         NodeDefinition.Builder2 node = builder.SetType<Float64ArrayView>(10).WithParent(MessageSchema.SchemaSlot087);
         node.AddNrqItem(property => {
            PropertyDefinition.Builder2 item = property.WithName(StringDecoder2.GetString(1580670141))
               .WithValueDatum(MessageSchema.DoubleColumn)
               .WithInitialValueDatum(MessageSchema.IntColumn);
            // The getter is GetDouble, which reads view[index] with the same int index kind as the
            // float view.
            item.WithAccessors<Float64ArrayView, int, double>(Instance.GetDouble, Instance.SetSample);
         });
      }

      internal double GetDouble(Float64ArrayView view, int index) {
         return view[index];
      }
   }
}
