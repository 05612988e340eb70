internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Registers script-facing bindings for keyboard events, a location wrapper, media queries,
        /// mouse events and a mutation observer. Each Bind or Apply…Filter method takes a builder,
        /// sets a name decoded by StringDecoder2 and a MessageSchema value type, then attaches a
        /// getter, getter/setter pair or handler that forwards straight to the wrapped object.
        /// BindAnchorFields and BindElementEvents chain these methods onto a node definition, so
        /// the chain order is the order in which items are added. The Get/Set/Is/Apply methods hold
        /// no state and only read or write the object they are given.
        /// </summary>
        internal void ApplyRepeatFilter(PropertyDefinition.Builder2 builder)
        {
            // The decoded name and the BoolColumn datum are set before the getter is attached, and
            // the getter's bool return type matches that datum.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580681131)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<KeyboardEvent, bool>(IsRepeatKey);
        }

        /// <summary>
        /// Returns the event's Repeat flag unchanged; ApplyRepeatFilter reads it through this
        /// getter.
        /// </summary>
        internal bool IsRepeatKey(KeyboardEvent keyboardEvent)
        {
            return keyboardEvent.Repeat;
        }

        internal void ApplyComposingFilter(PropertyDefinition.Builder2 builder)
        {
            // Follows the same pattern as ApplyRepeatFilter: a read-only bool property, because
            // only a getter is attached.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580437547)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<KeyboardEvent, bool>(IsComposing);
        }

        internal bool IsComposing(KeyboardEvent keyboardEvent)
        {
            return keyboardEvent.IsComposing;
        }

        /// <summary>
        /// Builds the node for LocationProxy: nine property items added through AddNrqItem, then
        /// three function items added through AddJgzItem, in the order they are chained.
        /// </summary>
        internal void BindAnchorFields(NodeDefinition.Builder2 builder)
        {
            // The type is fixed before any item is added, because every getter and handler below
            // expects a LocationProxy receiver.
            NodeDefinition.Builder2 typed = builder.SetType<LocationProxy>(10);
            // The first property is read-write. Its setter is an inline lambda that assigns Href,
            // while reads go through GetHref.
            NodeDefinition.Builder2 withHref = typed.AddNrqItem((PropertyDefinition.Builder2 property) =>
            {
                PropertyDefinition.Builder2 named = property.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(MessageSchema.StringColumn);
                named.WithAccessors<LocationProxy, string>(GetHref, (location, value) => location.Href = value);
            });
            // The item added by BindOrigin2 has only a getter, so unlike the other location
            // properties it cannot be written from script.
            NodeDefinition.Builder2 withOrigin = withHref.AddNrqItem(BindOrigin2);
            // The property items come before the function items in this chain; reordering the
            // calls changes the order in which items are added to the node.
            withOrigin.AddNrqItem(BindProtocol)
                .AddNrqItem(BindHost)
                .AddNrqItem(BindHostname)
                .AddNrqItem(BindPort)
                .AddNrqItem(BindPathname)
                .AddNrqItem(BindSearch)
                .AddNrqItem(BindHash)
                .AddJgzItem(BindUrlChange)
                .AddJgzItem(BindSearchChange)
                .AddJgzItem(BindDismiss);
        }

        /// <summary>
        /// Getter for the first property item in BindAnchorFields.
        /// </summary>
        internal string GetHref(LocationProxy location)
        {
            return location.Href;
        }

        /// <summary>
        /// Read-only string property that exposes LocationProxy.Origin through an inline lambda,
        /// with no setter.
        /// </summary>
        internal void BindOrigin2(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447914)).WithValueDatum(MessageSchema.StringColumn);
            property.WithGetter<LocationProxy, string>(location => location.Origin);
        }

        internal void BindProtocol(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438527)).WithValueDatum(MessageSchema.StringColumn);
            // Protocol, Host, Hostname and Hash use named getter and setter methods. Port and
            // Pathname use a named getter with an inline setter, and Search the reverse; the
            // behaviour is the same either way.
            property.WithAccessors<LocationProxy, string>(GetProtocol, SetProtocol);
        }

        internal string GetProtocol(LocationProxy location)
        {
            return location.Protocol;
        }

        /// <summary>
        /// Writes the value as given, with no check on the string.
        /// </summary>
        internal void SetProtocol(LocationProxy location, string value)
        {
            location.Protocol = value;
        }

        /// <summary>
        /// Read-write string property for LocationProxy.Host.
        /// </summary>
        internal void BindHost(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438412)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<LocationProxy, string>(GetHost, SetHost);
        }

        internal string GetHost(LocationProxy location)
        {
            return location.Host;
        }

        internal void SetHost(LocationProxy location, string value)
        {
            location.Host = value;
        }

        /// <summary>
        /// Read-write string property for LocationProxy.Hostname.
        /// </summary>
        internal void BindHostname(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438401)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<LocationProxy, string>(GetHostname, SetHostname);
        }

        internal string GetHostname(LocationProxy location)
        {
            return location.Hostname;
        }

        internal void SetHostname(LocationProxy location, string value)
        {
            location.Hostname = value;
        }

        internal void BindPort(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438422)).WithValueDatum(MessageSchema.StringColumn);
            // Port is exposed through StringColumn rather than a numeric datum, so the getter and
            // setter both pass a string.
            property.WithAccessors<LocationProxy, string>(GetPort, (location, value) => location.Port = value);
        }

        internal string GetPort(LocationProxy location)
        {
            return location.Port;
        }

        /// <summary>
        /// Read-write string property for LocationProxy.Pathname.
        /// </summary>
        internal void BindPathname(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438443)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<LocationProxy, string>(GetPathname, (location, value) => location.Pathname = value);
        }

        internal string GetPathname(LocationProxy location)
        {
            return location.Pathname;
        }

        internal void BindSearch(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438456)).WithValueDatum(MessageSchema.StringColumn);
            // The getter is an inline lambda and the setter is the named SetSearch method.
            property.WithAccessors<LocationProxy, string>(location => location.Search, SetSearch);
        }

        internal void SetSearch(LocationProxy location, string value)
        {
            location.Search = value;
        }

        /// <summary>
        /// Read-write string property for LocationProxy.Hash.
        /// </summary>
        internal void BindHash(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438095)).WithValueDatum(MessageSchema.StringColumn);
            property.WithAccessors<LocationProxy, string>(GetHash, SetHash);
        }

        internal string GetHash(LocationProxy location)
        {
            return location.Hash;
        }

        internal void SetHash(LocationProxy location, string value)
        {
            location.Hash = value;
        }

        internal void BindUrlChange(FunctionBinding.Builder2 builder)
        {
            // Declares a function with one string rule. BindSearchChange passes the same decoded
            // rule name, so the two functions differ in their own name and handler but not in
            // their argument.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580438080)).AddRule(StringDecoder2.GetString(1580438103), MessageSchema.StringColumn, false);
            function.WithHandler<LocationProxy, string>(ApplyHrefChange);
        }

        /// <summary>
        /// Passes the argument to LocationProxy.Assign.
        /// </summary>
        internal void ApplyHrefChange(LocationProxy location, string url)
        {
            location.Assign(url);
        }

        internal void BindSearchChange(FunctionBinding.Builder2 builder)
        {
            // Same single string rule as BindUrlChange, but its handler calls Replace instead of
            // Assign.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580436775)).AddRule(StringDecoder2.GetString(1580438103), MessageSchema.StringColumn, false);
            function.WithHandler<LocationProxy, string>(ApplySearchChange);
        }

        /// <summary>
        /// Passes the argument to LocationProxy.Replace.
        /// </summary>
        internal void ApplySearchChange(LocationProxy location, string url)
        {
            location.Replace(url);
        }

        internal void BindDismiss(FunctionBinding.Builder2 builder)
        {
            // Declares a function with no rules, so its handler receives only the LocationProxy.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580438121));
            function.WithHandler<LocationProxy>(ApplyDismiss);
        }

        /// <summary>
        /// Calls Reload on the location; no argument is read.
        /// </summary>
        internal void ApplyDismiss(LocationProxy location)
        {
            location.Reload();
        }

        /// <summary>
        /// Returns the query's Matches value unchanged.
        /// </summary>
        internal bool IsMatching(MediaQuery query)
        {
            return query.Matches;
        }

        /// <summary>
        /// Adds the listener to the query through AddListener.
        /// </summary>
        internal void AddMediaListener(MediaQuery query, IEventListener listener)
        {
            query.AddListener(listener);
        }

        internal void BindMediaChange(FunctionBinding.Builder2 builder)
        {
            // Declares one rule typed by SchemaSlot033 and routes it to ApplyMediaChange.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580438018)).AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false);
            function.WithHandler<MediaQuery, IEventListener>(ApplyMediaChange);
        }

        /// <summary>
        /// Removes the given listener from the query through RemoveListener.
        /// </summary>
        internal void ApplyMediaChange(MediaQuery query, IEventListener listener)
        {
            query.RemoveListener(listener);
        }

        /// <summary>
        /// Sets only the name on the scope builder and adds nothing else to it.
        /// </summary>
        internal void ApplyMediaEvent(ScopeNode2.ScopeBuilder scope)
        {
            scope.WithName(StringDecoder2.GetString(1580435045));
        }

        internal void BindMouseTarget(DelegateBinder.Builder2 builder)
        {
            // Attaches to SchemaSlot059 and adds one string check; ParseMouseEvent then turns that
            // string into a MouseEventData.
            DelegateBinder.Builder2 binder = builder.Attach(MessageSchema.SchemaSlot059).AddCheck(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false);
            binder.Bind<string, MouseEventData>(ParseMouseEvent);
        }

        /// <summary>
        /// Builds the event from the type string alone. CreateMouseEventWithInit also passes an
        /// init dictionary.
        /// </summary>
        internal MouseEventData ParseMouseEvent(string type)
        {
            return new MouseEventData(type);
        }

        /// <summary>
        /// Both arguments go straight to the MouseEventData constructor; nothing here checks the
        /// dictionary's keys or values.
        /// </summary>
        internal MouseEventData CreateMouseEventWithInit(string type, System.Collections.Generic.IDictionary<string, object> init)
        {
            return new MouseEventData(type, init);
        }

        internal void BindScreenX(PropertyDefinition.Builder2 builder)
        {
            // The screen and client coordinate properties all use LongColumn with getters only, so
            // script can read them but not write them.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438057)).WithValueDatum(MessageSchema.LongColumn);
            property.WithGetter<MouseEventData, long>(GetScreenX);
        }

        internal long GetScreenX(MouseEventData mouseEvent)
        {
            return mouseEvent.ScreenX;
        }

        internal void BindScreenY(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438079)).WithValueDatum(MessageSchema.LongColumn);
            // Uses an inline getter, where ScreenX uses the named GetScreenX; the behaviour is the
            // same.
            property.WithGetter<MouseEventData, long>(mouseEvent => mouseEvent.ScreenY);
        }

        internal void BindClientX(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438221)).WithValueDatum(MessageSchema.LongColumn);
            // Read-only long property for ClientX.
            property.WithGetter<MouseEventData, long>(GetClientX);
        }

        internal long GetClientX(MouseEventData mouseEvent)
        {
            return mouseEvent.ClientX;
        }

        internal void BindClientY(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438211)).WithValueDatum(MessageSchema.LongColumn);
            // Read-only long property for ClientY, with an inline getter.
            property.WithGetter<MouseEventData, long>(mouseEvent => mouseEvent.ClientY);
        }

        internal void BindCtrlKey(PropertyDefinition.Builder2 builder)
        {
            // The Ctrl, Shift, Alt and Meta modifier properties follow one pattern: a BoolColumn
            // datum and a getter-only accessor that reads the matching MouseEventData flag.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438327)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<MouseEventData, bool>(IsCtrlKey);
        }

        internal bool IsCtrlKey(MouseEventData mouseEvent)
        {
            return mouseEvent.CtrlKey;
        }

        internal void BindShiftKey(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438469)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<MouseEventData, bool>(IsShiftKey);
        }

        internal bool IsShiftKey(MouseEventData mouseEvent)
        {
            return mouseEvent.ShiftKey;
        }

        internal void BindAltKey(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438490)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<MouseEventData, bool>(IsAltKey);
        }

        internal bool IsAltKey(MouseEventData mouseEvent)
        {
            return mouseEvent.AltKey;
        }

        internal void BindMetaKey(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438505)).WithValueDatum(MessageSchema.BoolColumn);
            property.WithGetter<MouseEventData, bool>(IsMetaKey);
        }

        internal bool IsMetaKey(MouseEventData mouseEvent)
        {
            return mouseEvent.MetaKey;
        }

        internal void BindButton(PropertyDefinition.Builder2 builder)
        {
            // Button uses ShortColumn and a short getter, so the datum type and the C# type stay
            // paired.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580487071)).WithValueDatum(MessageSchema.ShortColumn);
            property.WithGetter<MouseEventData, short>(GetButton);
        }

        internal short GetButton(MouseEventData mouseEvent)
        {
            return mouseEvent.Button;
        }

        internal void BindButtons(PropertyDefinition.Builder2 builder)
        {
            // Buttons uses UshortColumn, a different datum type from Button; the ushort getter has
            // to stay in step with it.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438225)).WithValueDatum(MessageSchema.UshortColumn);
            property.WithGetter<MouseEventData, ushort>(GetButtons);
        }

        internal ushort GetButtons(MouseEventData mouseEvent)
        {
            return mouseEvent.Buttons;
        }

        internal void BindRelatedTarget(PropertyDefinition.Builder2 builder)
        {
            // Read-only property typed by SchemaSlot034 that returns the event's RelatedTarget.
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435850)).WithValueDatum(MessageSchema.SchemaSlot034);
            property.WithGetter<MouseEventData, EventTarget>(GetRelatedTarget);
        }

        internal EventTarget GetRelatedTarget(MouseEventData mouseEvent)
        {
            return mouseEvent.RelatedTarget;
        }

        /// <summary>
        /// Builds the node for MutationObserver: a constructor binding through AddKiqItem, then
        /// four function items through AddJgzItem.
        /// </summary>
        internal void BindElementEvents(NodeDefinition.Builder2 builder)
        {
            // The same value 10 is passed here as in BindAnchorFields.
            NodeDefinition.Builder2 typed = builder.SetType<MutationObserver>(10);
            NodeDefinition.Builder2 withConstructor = typed.AddKiqItem((DelegateBinder.Builder2 binder) =>
            {
                // The constructor binding attaches to SchemaSlot061 and checks one argument of
                // YfuColumn type, which is bound as an ElementsHandler.
                DelegateBinder.Builder2 checkedBinder = binder.Attach(MessageSchema.SchemaSlot061).AddCheck(StringDecoder2.GetString(1580695715), MessageSchema.YfuColumn, false);
                // Each construction creates a new MutationObserver around the supplied handler.
                checkedBinder.Bind<ElementsHandler, MutationObserver>(handler => new MutationObserver(handler));
            });
            NodeDefinition.Builder2 withObserve = withConstructor.AddJgzItem((FunctionBinding.Builder2 function) =>
            {
                // First observe form: one rule typed by SchemaSlot067, handled by
                // ApplyElementInput.
                FunctionBinding.Builder2 named = function.WithName(StringDecoder2.GetString(1580438247)).AddRule(StringDecoder2.GetString(1580434782), MessageSchema.SchemaSlot067, false);
                named.WithHandler<MutationObserver, Node4>(ApplyElementInput);
            });
            // BindElementChange reuses this function name and rule, adding a second rule, so both
            // forms are registered on the node one after the other.
            withObserve.AddJgzItem(BindElementChange)
                .AddJgzItem(BindRefresh)
                .AddJgzItem(BindTakeRecords);
        }

        /// <summary>
        /// Calls Observe with the target only, with no options argument.
        /// </summary>
        internal void ApplyElementInput(MutationObserver observer, Node4 target)
        {
            observer.Observe(target);
        }

        internal void BindElementChange(FunctionBinding.Builder2 builder)
        {
            // Has the same name and first rule as the inline form in BindElementEvents, plus a
            // second rule of ItbColumn type for the options.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580438247)).AddRule(StringDecoder2.GetString(1580434782), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580438261), MessageSchema.ItbColumn, false);
            function.WithHandler<MutationObserver, Node4, MetadataDictionary>(ApplyElementWithOptions);
        }

        /// <summary>
        /// Forwards the target and the options dictionary to Observe without inspecting either.
        /// </summary>
        internal void ApplyElementWithOptions(MutationObserver observer, Node4 target, MetadataDictionary options)
        {
            observer.Observe(target, options);
        }
    }
}
