internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Setter target for the iframe margin width: the string is stored on the element exactly
        /// as given. Null or empty values are not checked here.
        /// </summary>
        internal void SetFrameMarginWidth(HtmlIFrameElement a, string b)
        {
            HtmlIFrameElement frame = a;
            string marginWidth = b;
            frame.MarginWidth = marginWidth;
        }

        /// <summary>
        /// Describes a read/write string property of the iframe. Its name comes from StringDecoder2
        /// id 1580696750, which is the same id the image name property uses below. The value kind
        /// is MessageSchema.StringColumn, and reads and writes go through GetFrameName and
        /// SetFrameName.
        /// </summary>
        internal void BindFrameName2(PropertyDefinition.Builder2 builder)
        {
            // WithName and WithValue are chained before the accessors are attached. The
            // StringColumn kind agrees with the string type of the getter and setter delegates
            // passed at the end.
            var builder2 = builder.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
            // The getter is cached in FrameNameGetter. The first call builds a delegate bound to
            // Instance.GetFrameName and stores it, and later calls hand the builder that same
            // stored delegate.
            System.Func<HtmlIFrameElement, string> obj = FrameNameGetter;
            if (obj == null)
            {
                // The assignment fills the cache field and the local in one expression, so the
                // local is never null when it reaches WithAccessors.
                obj = (FrameNameGetter = Instance.GetFrameName);
            }
            // Same lazy caching as the getter, using the FrameNameSetter field and
            // Instance.SetFrameName.
            System.Action<HtmlIFrameElement, string> action = FrameNameSetter;
            if (action == null)
            {
                action = (FrameNameSetter = Instance.SetFrameName);
            }
            // Passing both delegates makes the property both readable and writable through the
            // binding.
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target for the iframe name: returns the element's Name unchanged.
        /// </summary>
        internal string GetFrameName(HtmlIFrameElement a)
        {
            HtmlIFrameElement frame = a;
            return frame.Name;
        }

        /// <summary>
        /// Setter target paired with GetFrameName above; it writes the value straight to Name.
        /// </summary>
        internal void SetFrameName(HtmlIFrameElement a, string b)
        {
            HtmlIFrameElement frame = a;
            string name = b;
            frame.Name = name;
        }

        /// <summary>
        /// Pass-through getter for the iframe Scrolling value.
        /// </summary>
        internal string GetFrameScrolling(HtmlIFrameElement a)
        {
            HtmlIFrameElement frame = a;
            return frame.Scrolling;
        }

        /// <summary>
        /// Pass-through setter for Scrolling. The string is written as given.
        /// </summary>
        internal void SetFrameScrolling(HtmlIFrameElement a, string b)
        {
            HtmlIFrameElement frame = a;
            string scrolling = b;
            frame.Scrolling = scrolling;
        }

        /// <summary>
        /// Pass-through setter for the iframe Src.
        /// </summary>
        internal void SetFrameSrc(HtmlIFrameElement a, string b)
        {
            HtmlIFrameElement frame = a;
            string src = b;
            frame.Src = src;
        }

        /// <summary>
        /// Binds the iframe width as a string, whereas the image width below uses a float column.
        /// Its name id 1580724628 is also used by the image width property and by the first
        /// deferred argument of the image factories.
        /// </summary>
        internal void BindFrameWidth(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580724628)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlIFrameElement, string> obj = FrameWidthGetter;
            if (obj == null)
            {
                // This getter cache is filled with a lambda instead of a method on Instance. It is
                // still created only when FrameWidthGetter is null and is reused afterwards.
                obj = (FrameWidthGetter = (HtmlIFrameElement frame) =>
                {
                    return frame.Width;
                });
            }
            System.Action<HtmlIFrameElement, string> action = FrameWidthSetter;
            if (action == null)
            {
                // The setter comes from Instance.SetFrameWidth and is cached in FrameWidthSetter.
                action = (FrameWidthSetter = Instance.SetFrameWidth);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Setter target for the iframe width: writes the string to Width unchanged.
        /// </summary>
        internal void SetFrameWidth(HtmlIFrameElement a, string b)
        {
            HtmlIFrameElement frame = a;
            string width = b;
            frame.Width = width;
        }

        /// <summary>
        /// Binds the iframe's content document as a read-only property. Only a getter is attached,
        /// so nothing can be written back through this binding.
        /// </summary>
        internal void BindFrameContent(PropertyDefinition.Builder2 builder)
        {
            // The value is described by WithValueDatum(SharedKeys.Key16) rather than a
            // MessageSchema column. This matches the getter, whose result is a Document8 object
            // and not a string or number.
            var builder2 = builder.WithName(StringDecoder2.GetString(1580461580)).WithValueDatum(SharedKeys.Key16);
            System.Func<HtmlIFrameElement, Document8> obj = FrameContentGetter;
            if (obj == null)
            {
                obj = (FrameContentGetter = (HtmlIFrameElement frame) =>
                {
                    return frame.ContentDocument;
                });
            }
            // WithGetter is used instead of WithAccessors, so no setter delegate exists for this
            // property.
            builder2.WithGetter(obj);
        }

        /// <summary>
        /// Defines HtmlImageElement as a node type in one fluent chain. Each builder call returns
        /// the receiver that the next call extends. The chain adds three AddXcaItem construction
        /// entries, then twelve AddNrqItem properties.
        /// </summary>
        internal void BindImages(NodeDefinition.Builder2 node)
        {
            // SetType<HtmlImageElement>(10) starts the definition, and WithParent names
            // SharedKeys.HtmlElementKey as its parent.
            var rcv = node.SetType<HtmlImageElement>(10).WithParent(SharedKeys.HtmlElementKey);
            System.Action<DynamicInvoker.CallBuilder> action = ImageFactoryBinder;
            if (action == null)
            {
                action = (ImageFactoryBinder = Instance.BindImageFactory);
            }
            // First construction entry, via BindImageFactory. Its delegate takes only the owner
            // object.
            var rcv2 = rcv.AddXcaItem(action);
            System.Action<DynamicInvoker.CallBuilder> action2 = ImageIdFactoryBinder;
            if (action2 == null)
            {
                action2 = (ImageIdFactoryBinder = Instance.BindImageIdFactory);
            }
            // Second construction entry, via BindImageIdFactory. It adds one uint argument after
            // the owner.
            var rcv3 = rcv2.AddXcaItem(action2);
            System.Action<DynamicInvoker.CallBuilder> action3 = ImageIdPairFactoryBinder;
            if (action3 == null)
            {
                action3 = (ImageIdPairFactoryBinder = Instance.BindImageIdPairFactory);
            }
            // Third construction entry, via BindImageIdPairFactory. It adds two uint arguments
            // after the owner.
            var rcv4 = rcv3.AddXcaItem(action3);
            System.Action<PropertyDefinition.Builder2> action4 = ImageBinder;
            if (action4 == null)
            {
                // The name property binder is an inline lambda cached in ImageBinder. Inside it,
                // the getter and setter are cached lazily in ImageNameGetter and ImageNameSetter,
                // the same way as elsewhere in this class.
                action4 = (ImageBinder = (PropertyDefinition.Builder2 property) =>
                {
                    // Uses the same name id, 1580696750, as the iframe name property, but on the
                    // image node.
                    var property2 = property.WithName(StringDecoder2.GetString(1580696750)).WithValue(MessageSchema.StringColumn);
                    System.Func<HtmlImageElement, string> obj = ImageNameGetter;
                    if (obj == null)
                    {
                        obj = (ImageNameGetter = Instance.GetImageName);
                    }
                    System.Action<HtmlImageElement, string> setter = ImageNameSetter;
                    if (setter == null)
                    {
                        // The setter is a lambda that writes Name directly; there is no named Set
                        // method for it.
                        setter = (ImageNameSetter = (HtmlImageElement a, string b) =>
                        {
                            a.Name = b;
                        });
                    }
                    property2.WithAccessors(obj, setter);
                });
            }
            // The name property is the first one added. The chain below continues from the builder
            // this call returns.
            var rcv5 = rcv4.AddNrqItem(action4);
            // Each `X ?? (X = ...)` argument is the same lazy cache as the if-null blocks above,
            // written inline: the binder delegate is built on first use, stored, then reused.
            // Properties are added in this order: name, align, alt, border, height, hspace, isMap,
            // longDesc, src, useMap, vspace, width.
            rcv5.AddNrqItem(ImageAlignBinder ?? (ImageAlignBinder = Instance.BindImageAlign)).AddNrqItem(ImageAltBinder ?? (ImageAltBinder = Instance.BindImageAlt)).AddNrqItem((PropertyDefinition.Builder2 property) =>
            {
                // Border is bound by an inline lambda rather than a Bind method. Its getter and
                // setter are still cached, in ImageBorderGetter and ImageBorderSetter.
                var property2 = property.WithName(StringDecoder2.GetString(1580693832)).WithValue(MessageSchema.StringColumn);
                System.Func<HtmlImageElement, string> obj = ImageBorderGetter;
                if (obj == null)
                {
                    obj = (ImageBorderGetter = Instance.GetImageBorder);
                }
                System.Action<HtmlImageElement, string> setter = ImageBorderSetter;
                if (setter == null)
                {
                    setter = (ImageBorderSetter = Instance.SetImageBorder);
                }
                property2.WithAccessors(obj, setter);
            }).AddNrqItem(ImageHeightBinder ?? (ImageHeightBinder = Instance.BindImageHeight)).AddNrqItem(ImageHspaceBinder ?? (ImageHspaceBinder = Instance.BindImageHspace)).AddNrqItem(ImageIsMapBinder ?? (ImageIsMapBinder = Instance.BindImageIsMap)).AddNrqItem(ImageLongDescBinder ?? (ImageLongDescBinder = Instance.BindImageLongDesc)).AddNrqItem(ImageSrcBinder ?? (ImageSrcBinder = Instance.BindImageSrc)).AddNrqItem(ImageUseMapBinder ?? (ImageUseMapBinder = Instance.BindImageUseMap)).AddNrqItem((PropertyDefinition.Builder2 property) =>
            {
                // Vspace uses IntColumn, matching the int type of its getter and setter, as hspace
                // does in BindImageHspace.
                var property2 = property.WithName(StringDecoder2.GetString(1580461473)).WithValue(MessageSchema.IntColumn);
                System.Func<HtmlImageElement, int> obj = ImageVspaceGetter;
                if (obj == null)
                {
                    obj = (ImageVspaceGetter = Instance.GetImageVspace);
                }
                System.Action<HtmlImageElement, int> setter = ImageVspaceSetter;
                if (setter == null)
                {
                    // The setter lambda assigns Vspace directly and is cached in
                    // ImageVspaceSetter.
                    setter = (ImageVspaceSetter = (HtmlImageElement a, int b) =>
                    {
                        a.Vspace = b;
                    });
                }
                property2.WithAccessors(obj, setter);
            }).AddNrqItem(ImageWidthBinder ?? (ImageWidthBinder = Instance.BindImageWidth));
        }

        /// <summary>
        /// Construction entry with no extra arguments. It sets method name id 1580461630 and
        /// SharedKeys.ImageArgumentsKey, then attaches CreateImage, which takes only the owner
        /// object.
        /// </summary>
        internal void BindImageFactory(DynamicInvoker.CallBuilder a)
        {
            // All three image factory entries share this method name id and argument key. They
            // differ only in how many deferred uint arguments follow.
            DynamicInvoker.CallBuilder call = a.WithMethodName(StringDecoder2.GetString(1580461630)).WithArguments(SharedKeys.ImageArgumentsKey);
            System.Func<object, HtmlImageElement> obj = ImageFactory;
            if (obj == null)
            {
                obj = (ImageFactory = Instance.CreateImage);
            }
            // The cached Func<object, HtmlImageElement> becomes the delegate the call builder
            // invokes.
            call.WithDelegate(obj);
        }

        /// <summary>
        /// Hands the owner unchanged to HtmlImageElement.FindImageElement and returns its result.
        /// Behaviour on a null owner depends on that method.
        /// </summary>
        internal HtmlImageElement CreateImage(object a)
        {
            object owner = a;
            return HtmlImageElement.FindImageElement(owner);
        }

        /// <summary>
        /// Like BindImageFactory, but with one extra uint argument. The delegate therefore has the
        /// shape Func&lt;object, uint, HtmlImageElement&gt;.
        /// </summary>
        internal void BindImageIdFactory(DynamicInvoker.CallBuilder a)
        {
            // The deferred call is named by id 1580724628, the image width property's id, and
            // typed UintColumn. The false flag is passed as given.
            DynamicInvoker.CallBuilder call = a.WithMethodName(StringDecoder2.GetString(1580461630)).WithArguments(SharedKeys.ImageArgumentsKey).AddDeferredCall(StringDecoder2.GetString(1580724628), MessageSchema.UintColumn, false);
            System.Func<object, uint, HtmlImageElement> obj = ImageIdFactory;
            if (obj == null)
            {
                obj = (ImageIdFactory = Instance.CreateImageFromId);
            }
            // The delegate's uint parameter receives the value of the one deferred call added
            // above.
            call.WithDelegate(obj);
        }

        /// <summary>
        /// Forwards both values to FindImageElementWithWidth. For example, (owner, 100) becomes
        /// FindImageElementWithWidth(owner, 100).
        /// </summary>
        internal HtmlImageElement CreateImageFromId(object a, uint b)
        {
            object owner = a;
            uint width = b;
            return HtmlImageElement.FindImageElementWithWidth(owner, width);
        }

        /// <summary>
        /// Two-argument variant: two deferred uint calls follow the owner, matching Func&lt;object,
        /// uint, uint, HtmlImageElement&gt;.
        /// </summary>
        internal void BindImageIdPairFactory(DynamicInvoker.CallBuilder a)
        {
            // The deferred calls are added in order: first id 1580724628 (width), then id
            // 1580725828 (height). This is the same order as the delegate's parameters b and c.
            DynamicInvoker.CallBuilder call = a.WithMethodName(StringDecoder2.GetString(1580461630)).WithArguments(SharedKeys.ImageArgumentsKey).AddDeferredCall(StringDecoder2.GetString(1580724628), MessageSchema.UintColumn, false).AddDeferredCall(StringDecoder2.GetString(1580725828), MessageSchema.UintColumn, false);
            System.Func<object, uint, uint, HtmlImageElement> obj = ImageIdPairFactory;
            if (obj == null)
            {
                obj = (ImageIdPairFactory = Instance.CreateImageFromIdPair);
            }
            call.WithDelegate(obj);
        }

        /// <summary>
        /// For example, (owner, 100, 50) calls FindImageElementWithSize(owner, 100, 50), passing
        /// 100 as width and 50 as height.
        /// </summary>
        internal HtmlImageElement CreateImageFromIdPair(object a, uint b, uint c)
        {
            object owner = a;
            uint width = b;
            uint height = c;
            return HtmlImageElement.FindImageElementWithSize(owner, width, height);
        }

        /// <summary>
        /// Getter target for the image name, cached through ImageNameGetter in BindImages.
        /// </summary>
        internal string GetImageName(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Name;
        }

        /// <summary>
        /// Read/write string property that maps to the element's Align.
        /// </summary>
        internal void BindImageAlign(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580689161)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlImageElement, string> obj = ImageAlignGetter;
            if (obj == null)
            {
                // Getter lambda cached in ImageAlignGetter. The setter comes from
                // Instance.SetImageAlign.
                obj = (ImageAlignGetter = (HtmlImageElement image) =>
                {
                    return image.Align;
                });
            }
            System.Action<HtmlImageElement, string> action = ImageAlignSetter;
            if (action == null)
            {
                action = (ImageAlignSetter = Instance.SetImageAlign);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Setter target for Align; the string is stored unchanged.
        /// </summary>
        internal void SetImageAlign(HtmlImageElement a, string b)
        {
            HtmlImageElement image = a;
            string align = b;
            image.Align = align;
        }

        /// <summary>
        /// Read/write string property whose getter and setter use the element's AlternateText
        /// member.
        /// </summary>
        internal void BindImageAlt(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580653315)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlImageElement, string> obj = ImageAltGetter;
            if (obj == null)
            {
                obj = (ImageAltGetter = (HtmlImageElement image) =>
                {
                    // Reads AlternateText, so the element member name differs from this binder's
                    // name.
                    return image.AlternateText;
                });
            }
            System.Action<HtmlImageElement, string> action = ImageAltSetter;
            if (action == null)
            {
                action = (ImageAltSetter = Instance.SetImageAlt);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Setter target that writes the value into AlternateText.
        /// </summary>
        internal void SetImageAlt(HtmlImageElement a, string b)
        {
            HtmlImageElement image = a;
            string alt = b;
            image.AlternateText = alt;
        }

        /// <summary>
        /// Getter target for the border string, used by the inline border lambda in BindImages.
        /// </summary>
        internal string GetImageBorder(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Border;
        }

        /// <summary>
        /// Setter target for the border string.
        /// </summary>
        internal void SetImageBorder(HtmlImageElement a, string b)
        {
            HtmlImageElement image = a;
            string border = b;
            image.Border = border;
        }

        /// <summary>
        /// Height is a float property. Its name id 1580725828 is also the second deferred argument
        /// of BindImageIdPairFactory.
        /// </summary>
        internal void BindImageHeight(PropertyDefinition.Builder2 builder)
        {
            // FloatColumn matches the float getter and setter; the iframe binders use strings
            // instead.
            var builder2 = builder.WithName(StringDecoder2.GetString(1580725828)).WithValue(MessageSchema.FloatColumn);
            System.Func<HtmlImageElement, float> obj = ImageHeightGetter;
            if (obj == null)
            {
                obj = (ImageHeightGetter = (HtmlImageElement image) =>
                {
                    return image.Height;
                });
            }
            System.Action<HtmlImageElement, float> action = ImageHeightSetter;
            if (action == null)
            {
                action = (ImageHeightSetter = Instance.SetImageHeight);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Setter target that writes the float height unchanged.
        /// </summary>
        internal void SetImageHeight(HtmlImageElement a, float b)
        {
            HtmlImageElement image = a;
            float height = b;
            image.Height = height;
        }

        /// <summary>
        /// Horizontal spacing is an int property, with both accessors on named methods of Instance.
        /// </summary>
        internal void BindImageHspace(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580461458)).WithValue(MessageSchema.IntColumn);
            System.Func<HtmlImageElement, int> obj = ImageHspaceGetter;
            if (obj == null)
            {
                obj = (ImageHspaceGetter = Instance.GetImageHspace);
            }
            System.Action<HtmlImageElement, int> action = ImageHspaceSetter;
            if (action == null)
            {
                action = (ImageHspaceSetter = Instance.SetImageHspace);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target returning Hspace.
        /// </summary>
        internal int GetImageHspace(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Hspace;
        }

        /// <summary>
        /// Setter target writing Hspace.
        /// </summary>
        internal void SetImageHspace(HtmlImageElement a, int b)
        {
            HtmlImageElement image = a;
            int hspace = b;
            image.Hspace = hspace;
        }

        /// <summary>
        /// IsMap is the only bool property in this chain; it uses BoolColumn.
        /// </summary>
        internal void BindImageIsMap(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580461618)).WithValue(MessageSchema.BoolColumn);
            System.Func<HtmlImageElement, bool> obj = ImageIsMapGetter;
            if (obj == null)
            {
                obj = (ImageIsMapGetter = Instance.GetImageIsMap);
            }
            System.Action<HtmlImageElement, bool> action = ImageIsMapSetter;
            if (action == null)
            {
                // The setter is a lambda that assigns IsMap and is cached in ImageIsMapSetter.
                action = (ImageIsMapSetter = (HtmlImageElement a, bool b) =>
                {
                    a.IsMap = b;
                });
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target returning IsMap.
        /// </summary>
        internal bool GetImageIsMap(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.IsMap;
        }

        /// <summary>
        /// Read/write string property for LongDesc. The getter is a lambda and the setter is
        /// Instance.SetImageLongDesc.
        /// </summary>
        internal void BindImageLongDesc(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580461987)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlImageElement, string> obj = ImageLongDescGetter;
            if (obj == null)
            {
                obj = (ImageLongDescGetter = (HtmlImageElement image) =>
                {
                    return image.LongDesc;
                });
            }
            System.Action<HtmlImageElement, string> action = ImageLongDescSetter;
            if (action == null)
            {
                action = (ImageLongDescSetter = Instance.SetImageLongDesc);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Setter target writing LongDesc.
        /// </summary>
        internal void SetImageLongDesc(HtmlImageElement a, string b)
        {
            HtmlImageElement image = a;
            string longDesc = b;
            image.LongDesc = longDesc;
        }

        /// <summary>
        /// Image Src binding: a named getter method paired with a setter lambda.
        /// </summary>
        internal void BindImageSrc(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580717636)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlImageElement, string> obj = ImageSrcGetter;
            if (obj == null)
            {
                obj = (ImageSrcGetter = Instance.GetImageSrc);
            }
            System.Action<HtmlImageElement, string> action = ImageSrcSetter;
            if (action == null)
            {
                // The setter lambda writes Src directly and is stored in ImageSrcSetter.
                action = (ImageSrcSetter = (HtmlImageElement a, string b) =>
                {
                    a.Src = b;
                });
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target returning Src.
        /// </summary>
        internal string GetImageSrc(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Src;
        }

        /// <summary>
        /// UseMap binding; both accessors are named methods of Instance.
        /// </summary>
        internal void BindImageUseMap(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580461766)).WithValue(MessageSchema.StringColumn);
            System.Func<HtmlImageElement, string> obj = ImageUseMapGetter;
            if (obj == null)
            {
                obj = (ImageUseMapGetter = Instance.GetImageUseMap);
            }
            System.Action<HtmlImageElement, string> action = ImageUseMapSetter;
            if (action == null)
            {
                action = (ImageUseMapSetter = Instance.SetImageUseMap);
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target returning UseMap.
        /// </summary>
        internal string GetImageUseMap(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.UseMap;
        }

        /// <summary>
        /// Setter target writing UseMap.
        /// </summary>
        internal void SetImageUseMap(HtmlImageElement a, string b)
        {
            HtmlImageElement image = a;
            string useMap = b;
            image.UseMap = useMap;
        }

        /// <summary>
        /// Getter target for Vspace, used by the inline vspace lambda in BindImages.
        /// </summary>
        internal int GetImageVspace(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Vspace;
        }

        /// <summary>
        /// Image width is a float property, even though it shares name id 1580724628 with the
        /// string-typed iframe width.
        /// </summary>
        internal void BindImageWidth(PropertyDefinition.Builder2 builder)
        {
            var builder2 = builder.WithName(StringDecoder2.GetString(1580724628)).WithValue(MessageSchema.FloatColumn);
            System.Func<HtmlImageElement, float> obj = ImageWidthGetter;
            if (obj == null)
            {
                obj = (ImageWidthGetter = Instance.GetImageWidth);
            }
            System.Action<HtmlImageElement, float> action = ImageWidthSetter;
            if (action == null)
            {
                // The setter lambda writes the float width and is cached in ImageWidthSetter.
                action = (ImageWidthSetter = (HtmlImageElement a, float b) =>
                {
                    a.Width = b;
                });
            }
            builder2.WithAccessors(obj, action);
        }

        /// <summary>
        /// Getter target returning the image's float Width.
        /// </summary>
        internal float GetImageWidth(HtmlImageElement a)
        {
            HtmlImageElement image = a;
            return image.Width;
        }
    }
}
