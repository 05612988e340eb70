internal sealed partial class BindingRegistry2 : IEntryAcceptor
{
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Registers a property on the builder with a decoded name, the PropertyKey13 value datum
        /// and a getter that returns the element's ViewBox. Only a getter is supplied, so no setter
        /// is registered for this property.
        /// </summary>
        internal void BindViewBox2(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580391376)).WithValueDatum(PropertyKeys.PropertyKey13);
            System.Func<SvgViewElement, MappingState> func;
            // The lambda is created only while ViewBoxGetter2 is null. After that, each call
            // passes the same cached delegate instance instead of allocating a new one.
            if ((func = ViewBoxGetter2) == null)
            {
                func = (ViewBoxGetter2 = ((SvgViewElement source) => source.ViewBox));
            }
            eqr.WithGetter(func);
        }

        /// <summary>
        /// Unlike the ViewBox binding, this one registers both a getter and a setter for ZoomAndPan
        /// as a ushort column, so the property can be written through the binding.
        /// </summary>
        internal void BindZoomAndPan(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580347319)).WithValueDatum(MessageSchema.UshortColumn);
            System.Func<SvgViewElement, ushort> getter;
            if ((getter = ZoomAndPanGetter2) == null)
            {
                getter = (ZoomAndPanGetter2 = ((SvgViewElement source) => source.ZoomAndPan));
            }
            System.Action<SvgViewElement, ushort> setter;
            if ((setter = ZoomAndPanSetter2) == null)
            {
                // The setter is the WriteZoomAndPan method group on Cache. Caching it in
                // ZoomAndPanSetter2 means a new delegate is not built on every call.
                setter = (ZoomAndPanSetter2 = Cache.WriteZoomAndPan);
            }
            eqr.WithAccessors(getter, setter);
        }

        internal void WriteZoomAndPan(SvgViewElement destination, ushort v)
        {
            destination.ZoomAndPan = v;
        }

        /// <summary>
        /// Declares the ZoomChange node type with type argument 10 under the SchemaSlot032 parent.
        /// It then adds five property binders in this order: zoom rectangle, previous scale,
        /// previous translate, new scale and new translate. The builder returned by each AddNrqItem
        /// is reassigned, so each add is made on the latest builder.
        /// </summary>
        internal void BindZoomChanges(NodeDefinition.Builder2 carrier)
        {
            NodeDefinition.Builder2 genTorrent = carrier.SetType<ZoomChange>(10).WithParent(MessageSchema.SchemaSlot032);
            // Each binder below uses the same pattern: the field is set from a Cache method group
            // only while it is still null, and the stored delegate is reused after that.
            genTorrent = genTorrent.AddNrqItem(ZoomRectBinder ?? (ZoomRectBinder = Cache.BindZoomRect));
            genTorrent = genTorrent.AddNrqItem(PreviousScaleBinder ?? (PreviousScaleBinder = Cache.BindPreviousScale));
            genTorrent = genTorrent.AddNrqItem(PreviousTranslateBinder ?? (PreviousTranslateBinder = Cache.BindPreviousTranslate));
            genTorrent = genTorrent.AddNrqItem(NewScaleBinder ?? (NewScaleBinder = Cache.BindNewScale));
            genTorrent.AddNrqItem(NewTranslateBinder ?? (NewTranslateBinder = Cache.BindNewTranslate));
        }

        /// <summary>
        /// The five ZoomChange bindings share one shape: a decoded name, a value datum and a getter
        /// only. Both scale values use FloatColumn, and both translate values use PropertyKey103.
        /// </summary>
        internal void BindZoomRect(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580348433)).WithValueDatum(PropertyKeys.PropertyKey109);
            System.Func<ZoomChange, SvgRectangle> func;
            if ((func = ZoomRectGetter) == null)
            {
                func = (ZoomRectGetter = Cache.ReadZoomRect);
            }
            eqr.WithGetter(func);
        }

        /// <summary>
        /// The bound zoom rectangle is the event's ZoomRectScreen value.
        /// </summary>
        internal SvgRectangle ReadZoomRect(ZoomChange source)
        {
            return source.ZoomRectScreen;
        }

        internal void BindPreviousScale(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580348476)).WithValueDatum(MessageSchema.FloatColumn);
            System.Func<ZoomChange, float> func;
            if ((func = PreviousScaleGetter) == null)
            {
                func = (PreviousScaleGetter = Cache.ReadPreviousScale);
            }
            eqr.WithGetter(func);
        }

        internal float ReadPreviousScale(ZoomChange source)
        {
            return source.PreviousScale;
        }

        internal void BindPreviousTranslate(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580348616)).WithValueDatum(PropertyKeys.PropertyKey103);
            System.Func<ZoomChange, SvgPoint> func;
            if ((func = PreviousTranslateGetter) == null)
            {
                func = (PreviousTranslateGetter = Cache.ReadPreviousTranslate);
            }
            eqr.WithGetter(func);
        }

        internal SvgPoint ReadPreviousTranslate(ZoomChange source)
        {
            return source.PreviousTranslate;
        }

        internal void BindNewScale(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580348624)).WithValueDatum(MessageSchema.FloatColumn);
            System.Func<ZoomChange, float> func;
            if ((func = NewScaleGetter) == null)
            {
                func = (NewScaleGetter = Cache.ReadNewScale);
            }
            eqr.WithGetter(func);
        }

        internal float ReadNewScale(ZoomChange source)
        {
            return source.NewScale;
        }

        internal void BindNewTranslate(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580348641)).WithValueDatum(PropertyKeys.PropertyKey103);
            System.Func<ZoomChange, SvgPoint> func;
            if ((func = NewTranslateGetter) == null)
            {
                func = (NewTranslateGetter = Cache.ReadNewTranslate);
            }
            eqr.WithGetter(func);
        }

        internal SvgPoint ReadNewTranslate(ZoomChange source)
        {
            return source.NewTranslate;
        }

        /// <summary>
        /// Declares the TimeEvent node type with the same type argument and parent slot as
        /// ZoomChange. It adds View and Detail property binders and then one function binding
        /// through AddJgzItem.
        /// </summary>
        internal void BindViewEvents(NodeDefinition.Builder2 carrier)
        {
            NodeDefinition.Builder2 genTorrent = carrier.SetType<TimeEvent>(10).WithParent(MessageSchema.SchemaSlot032);
            genTorrent = genTorrent.AddNrqItem(ViewBinder ?? (ViewBinder = Cache.BindView));
            genTorrent = genTorrent.AddNrqItem(DetailBinder ?? (DetailBinder = Cache.BindDetail));
            System.Action<FunctionBinding.Builder2> binder;
            if ((binder = ViewEventBinder) == null)
            {
                binder = (ViewEventBinder = delegate(FunctionBinding.Builder2 function)
                {
                    // The function has a decoded name and three parameter rules: a string, an
                    // ItColumn value and a long, each passed false as its third argument. This
                    // order matches the handler's (string, IDocumentHost, long) parameters that
                    // follow the TimeEvent target.
                    FunctionBinding.Builder2 eqq = function.WithName(StringDecoder2.GetString(1580348658)).AddRule(StringDecoder2.GetString(1580348574), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580348588), MessageSchema.ItColumn, false).AddRule(StringDecoder2.GetString(1580348578), MessageSchema.LongColumn, false);
                    System.Action<TimeEvent, string, IDocumentHost, long> action;
                    if ((action = DetailWriter) == null)
                    {
                        // The handler passes its three arguments unchanged to InitTimeEvent. It is
                        // cached in DetailWriter inside the cached ViewEventBinder, so each
                        // delegate is built only when its field is null.
                        action = (DetailWriter = delegate(TimeEvent source, string e, IDocumentHost view, long detail)
                        {
                            source.InitTimeEvent(e, view, detail);
                        });
                    }
                    eqq.WithHandler(action);
                });
            }
            genTorrent.AddJgzItem(binder);
        }

        /// <summary>
        /// View is bound getter-only with ItColumn, the same datum the handler rule uses for its
        /// IDocumentHost parameter.
        /// </summary>
        internal void BindView(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580699598)).WithValueDatum(MessageSchema.ItColumn);
            System.Func<TimeEvent, IDocumentHost> func;
            if ((func = ViewGetter) == null)
            {
                func = (ViewGetter = Cache.ReadView);
            }
            eqr.WithGetter(func);
        }

        internal IDocumentHost ReadView(TimeEvent source)
        {
            return source.View;
        }

        /// <summary>
        /// Detail is bound getter-only as a long column, matching the handler's third parameter.
        /// </summary>
        internal void BindDetail(PropertyDefinition.Builder2 destination)
        {
            PropertyDefinition.Builder2 eqr = destination.WithName(StringDecoder2.GetString(1580447778)).WithValueDatum(MessageSchema.LongColumn);
            System.Func<TimeEvent, long> func;
            if ((func = DetailGetter) == null)
            {
                func = (DetailGetter = Cache.ReadDetail);
            }
            eqr.WithGetter(func);
        }

        internal long ReadDetail(TimeEvent source)
        {
            return source.Detail;
        }
    }
}
