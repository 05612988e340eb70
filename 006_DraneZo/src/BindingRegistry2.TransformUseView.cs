internal sealed partial class BindingRegistry2 : IEntryAcceptor {
	[System.Serializable]
	private sealed partial class DelegateCache {
		/// <summary>
		/// Returns the element's Y animated length list as-is; the member access throws
		/// NullReferenceException on a null element. BindY2 below wraps SelectDy, so the Y binding
		/// reads Dy.
		/// </summary>
		internal AnimatedLengthList ReadY(PositionedElement4 element) {
			return element.Y;
		}

		/// <summary>
		/// Defines one read-only property on a PositionedElement4 node. The builder chain sets the
		/// name and the value datum PropertyKey8, then attaches a getter that reads the element's
		/// Dy list. Every Bind and Apply method in this class follows this shape: configure the
		/// builder, fetch or create a cached delegate, then hand it to the builder.
		/// </summary>
		internal void BindY2(PropertyDefinition.Builder2 builder) {
			// Each With call returns a builder, and the chain's result is kept so the getter goes
			// onto the same definition that carries this name and datum.
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580455679)).WithValueDatum(PropertyKeys.PropertyKey8);
			System.Func<PositionedElement4, AnimatedLengthList> getter = cxht;
			// The delegate is created on the first call only and stored in cxht. Later calls pass
			// the same delegate instance, so repeated registration allocates nothing new. The
			// fields named cx... throughout this class play this role, one field per delegate.
			if (getter == null) {
				getter = new System.Func<PositionedElement4, AnimatedLengthList>(Cache.SelectDy);
				cxht = getter;
			}

			// The generic arguments fix the receiver as PositionedElement4 and the result as
			// AnimatedLengthList; they must agree with the getter's signature or the call will not
			// compile.
			definition.WithGetter<PositionedElement4, AnimatedLengthList>(getter);
		}

		internal AnimatedLengthList SelectDy(PositionedElement4 element) {
			return element.Dy;
		}

		/// <summary>
		/// Same pattern as BindY2 for the rotate list. It uses datum PropertyKey10 and a getter
		/// typed to AnimatedNumberList3, cached in cxhv.
		/// </summary>
		internal void BindRotate(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580455751)).WithValueDatum(PropertyKeys.PropertyKey10);
			System.Func<PositionedElement4, AnimatedNumberList3> getter = cxhv;
			if (getter == null) {
				getter = new System.Func<PositionedElement4, AnimatedNumberList3>(Cache.SelectRotate);
				cxhv = getter;
			}

			definition.WithGetter<PositionedElement4, AnimatedNumberList3>(getter);
		}

		internal AnimatedNumberList3 SelectRotate(PositionedElement4 element) {
			return element.Rotate;
		}

		/// <summary>
		/// Registers ContentNode6 with the type argument 10 and parent PropertyKey30, adding no
		/// properties of its own. ConfigureItemList, ConfigureRectangle and ConfigureViewport also
		/// pass 10, while ApplyUnitTypes passes 26.
		/// </summary>
		internal void ApplyContentDefaults(NodeDefinition.Builder2 builder) {
			builder.SetType<ContentNode6>(10).WithParent(PropertyKeys.PropertyKey30);
		}

		/// <summary>
		/// Exposes SvgTransform.Type as a ushort property. The datum MessageSchema.UshortColumn
		/// matches the getter's ushort result, the same way FloatColumn and UlongColumn match float
		/// and ulong elsewhere in this class.
		/// </summary>
		internal void BindType(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.UshortColumn);
			System.Func<SvgTransform, ushort> getter = cxhz;
			if (getter == null) {
				getter = new System.Func<SvgTransform, ushort>(Cache.SelectType);
				cxhz = getter;
			}

			definition.WithGetter<SvgTransform, ushort>(getter);
		}

		internal ushort SelectType(SvgTransform transform) {
			return transform.Type;
		}

		/// <summary>
		/// Read-only SvgMatrix property on SvgTransform with datum PropertyKey74. ApplyMatrix
		/// reuses that datum and the same string id for its single rule.
		/// </summary>
		internal void BindMatrix(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580396395)).WithValueDatum(PropertyKeys.PropertyKey74);
			System.Func<SvgTransform, SvgMatrix> getter = cxib;
			if (getter == null) {
				getter = new System.Func<SvgTransform, SvgMatrix>(Cache.SelectMatrix);
				cxib = getter;
			}

			definition.WithGetter<SvgTransform, SvgMatrix>(getter);
		}

		internal SvgMatrix SelectMatrix(SvgTransform transform) {
			return transform.Matrix;
		}

		/// <summary>
		/// Float property read from SvgTransform.Angle. The string id passed to WithName here is
		/// also the rule name in ApplyTransform, ApplyAngle and ApplyOffset.
		/// </summary>
		internal void BindAngle(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580596740)).WithValueDatum(MessageSchema.FloatColumn);
			System.Func<SvgTransform, float> getter = cxid;
			if (getter == null) {
				getter = new System.Func<SvgTransform, float>(Cache.SelectAngle);
				cxid = getter;
			}

			definition.WithGetter<SvgTransform, float>(getter);
		}

		internal float SelectAngle(SvgTransform transform) {
			return transform.Angle;
		}

		/// <summary>
		/// Function bindings add one AddRule per argument after the receiver, in the order the
		/// handler receives them. Here the single rule (SvgMatrix, PropertyKey74) becomes the
		/// second parameter of SetMatrix. The final false is passed to every rule in this class.
		/// </summary>
		internal void ApplyMatrix(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348674)).AddRule(StringDecoder2.GetString(1580396395), PropertyKeys.PropertyKey74, false);
			System.Action<SvgTransform, SvgMatrix> handler = cxif;
			if (handler == null) {
				handler = new System.Action<SvgTransform, SvgMatrix>(Cache.SetMatrix);
				cxif = handler;
			}

			binding.WithHandler<SvgTransform, SvgMatrix>(handler);
		}

		internal void SetMatrix(SvgTransform transform, SvgMatrix matrix) {
			transform.SetMatrix(matrix);
		}

		/// <summary>
		/// Two float rules map in order onto SetTranslate(transform, x, y). For example, arguments
		/// 5 and 7 reach transform.SetTranslate(5, 7).
		/// </summary>
		internal void ApplyTranslate(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348690)).AddRule(StringDecoder2.GetString(1580348735), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580608630), MessageSchema.FloatColumn, false);
			System.Action<SvgTransform, float, float> handler = cxih;
			if (handler == null) {
				handler = new System.Action<SvgTransform, float, float>(Cache.SetTranslate);
				cxih = handler;
			}

			binding.WithHandler<SvgTransform, float, float>(handler);
		}

		internal void SetTranslate(SvgTransform transform, float x, float y) {
			transform.SetTranslate(x, y);
		}

		/// <summary>
		/// The handler is an anonymous delegate rather than a named method, but it is still cached
		/// in cxij after its first creation. The two float rules map in order to scaleX and scaleY.
		/// </summary>
		internal void ApplyScale(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348726)).AddRule(StringDecoder2.GetString(1580455552), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580455579), MessageSchema.FloatColumn, false);
			System.Action<SvgTransform, float, float> handler = cxij;
			if (handler == null) {
				handler = delegate (SvgTransform transform, float scaleX, float scaleY) {
					transform.SetScale(scaleX, scaleY);
				};
				cxij = handler;
			}

			binding.WithHandler<SvgTransform, float, float>(handler);
		}

		/// <summary>
		/// Three float rules feed SetTransform as angle, centerX and centerY, which forwards them
		/// unchanged to SvgTransform.SetRotate. For example, arguments 45, 10 and 20 call
		/// SetRotate(45, 10, 20), so the rule order must match the parameter order.
		/// </summary>
		internal void ApplyTransform(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348871)).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580377695), MessageSchema.FloatColumn, false).AddRule(StringDecoder2.GetString(1580630770), MessageSchema.FloatColumn, false);
			System.Action<SvgTransform, float, float, float> handler = cxil;
			if (handler == null) {
				handler = new System.Action<SvgTransform, float, float, float>(Cache.SetTransform);
				cxil = handler;
			}

			binding.WithHandler<SvgTransform, float, float, float>(handler);
		}

		internal void SetTransform(SvgTransform transform, float angle, float centerX, float centerY) {
			transform.SetRotate(angle, centerX, centerY);
		}

		/// <summary>
		/// One float rule whose value SetAngle forwards to SvgTransform.SetSkewX.
		/// </summary>
		internal void ApplyAngle(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348887)).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false);
			System.Action<SvgTransform, float> handler = cxin;
			if (handler == null) {
				handler = new System.Action<SvgTransform, float>(Cache.SetAngle);
				cxin = handler;
			}

			binding.WithHandler<SvgTransform, float>(handler);
		}

		internal void SetAngle(SvgTransform transform, float angle) {
			transform.SetSkewX(angle);
		}

		/// <summary>
		/// Same single float rule as ApplyAngle, but SetOffset forwards the value to
		/// SvgTransform.SetSkewY.
		/// </summary>
		internal void ApplyOffset(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580348900)).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.FloatColumn, false);
			System.Action<SvgTransform, float> handler = cxip;
			if (handler == null) {
				handler = new System.Action<SvgTransform, float>(Cache.SetOffset);
				cxip = handler;
			}

			binding.WithHandler<SvgTransform, float>(handler);
		}

		internal void SetOffset(SvgTransform transform, float angle) {
			transform.SetSkewY(angle);
		}

		/// <summary>
		/// Builds the TransformList node. It adds three properties (the indexed item, Length and
		/// NumberOfItems), then seven function bindings covering clear, append, indexed get,
		/// insert, replace, remove and the value-based call. Each is added in the order written on
		/// the builder returned by the previous step.
		/// </summary>
		internal void ConfigureItemList(NodeDefinition.Builder2 builder) {
			NodeDefinition.Builder2 typed = builder.SetType<TransformList>(10);
			System.Action<PropertyDefinition.Builder2> itemAccessor = cxiu;
			if (itemAccessor == null) {
				itemAccessor = new System.Action<PropertyDefinition.Builder2>(Cache.BindItemAccessor);
				cxiu = itemAccessor;
			}

			// AddNrqItem takes a property-definition callback and AddJgzItem takes a
			// function-binding callback, which is why properties and functions go through
			// different calls.
			NodeDefinition.Builder2 withItem = typed.AddNrqItem(itemAccessor);
			System.Action<PropertyDefinition.Builder2> length = cxiw;
			if (length == null) {
				length = new System.Action<PropertyDefinition.Builder2>(Cache.BindLength2);
				cxiw = length;
			}

			NodeDefinition.Builder2 withLength = withItem.AddNrqItem(length);
			System.Action<PropertyDefinition.Builder2> numberOfItems = cxiy;
			if (numberOfItems == null) {
				numberOfItems = new System.Action<PropertyDefinition.Builder2>(Cache.BindNumberOfItems2);
				cxiy = numberOfItems;
			}

			// The `field ?? (field = new ...)` form is the same lazy caching written inline. The
			// two anonymous callbacks passed directly to AddJgzItem are not stored in a field,
			// though the handlers they install are.
			withLength.AddNrqItem(numberOfItems).AddJgzItem(cxja ?? (cxja = new System.Action<FunctionBinding.Builder2>(Cache.ResetItems))).AddJgzItem(cxjc ?? (cxjc = new System.Action<FunctionBinding.Builder2>(Cache.ApplyAppendItem))).AddJgzItem(delegate (FunctionBinding.Builder2 functionBuilder) {
				// An indexed-get function. It returns an SvgTransform (option PropertyKey125) and
				// takes one ulong rule. Its cached handler calls list.GetItem(index), whereas the
				// indexed property in BindItemAccessor uses the list's indexer.
				FunctionBinding.Builder2 binding = functionBuilder.WithName(StringDecoder2.GetString(1580437711)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false);
				System.Func<TransformList, ulong, SvgTransform> handler = cxjd;
				if (handler == null) {
					handler = delegate (TransformList list, ulong index) {
						return list.GetItem(index);
					};
					cxjd = handler;
				}

				binding.WithHandler<TransformList, ulong, SvgTransform>(handler);
			}).AddJgzItem(cxjg ?? (cxjg = new System.Action<FunctionBinding.Builder2>(Cache.ApplyInsertItemAt))).AddJgzItem(cxji ?? (cxji = new System.Action<FunctionBinding.Builder2>(Cache.ApplyReplaceItemAt))).AddJgzItem(cxjk ?? (cxjk = new System.Action<FunctionBinding.Builder2>(Cache.ApplyItemByIndex))).AddJgzItem(delegate (FunctionBinding.Builder2 functionBuilder) {
				// A function with one SvgTransform rule whose handler, SelectItemByValue, calls
				// list.AppendItem. PropertyKey125 accompanies each SvgTransform value in this
				// class, both as option and as rule datum.
				FunctionBinding.Builder2 binding = functionBuilder.WithName(StringDecoder2.GetString(1580390417)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey125, false);
				System.Func<TransformList, SvgTransform, SvgTransform> handler = cxjl;
				if (handler == null) {
					handler = new System.Func<TransformList, SvgTransform, SvgTransform>(Cache.SelectItemByValue);
					cxjl = handler;
				}

				binding.WithHandler<TransformList, SvgTransform, SvgTransform>(handler);
			});
		}

		/// <summary>
		/// Defines an indexed property: its value datum is PropertyKey125 and its initial datum
		/// UlongColumn matches the ulong index. Unlike the other properties, it gets both a getter
		/// and a setter, so it is the only writable property registered here.
		/// </summary>
		internal void BindItemAccessor(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(PropertyKeys.PropertyKey125).WithInitialValueDatum(MessageSchema.UlongColumn);
			System.Func<TransformList, ulong, SvgTransform> getter = cxis;
			if (getter == null) {
				getter = new System.Func<TransformList, ulong, SvgTransform>(Cache.GetItem);
				cxis = getter;
			}

			System.Action<TransformList, ulong, SvgTransform> setter = cxit;
			if (setter == null) {
				setter = new System.Action<TransformList, ulong, SvgTransform>(Cache.SetItem);
				cxit = setter;
			}

			definition.WithAccessors<TransformList, ulong, SvgTransform>(getter, setter);
		}

		/// <summary>
		/// Reads through the list's ulong indexer. Out-of-range behaviour is whatever
		/// TransformList's indexer does.
		/// </summary>
		internal SvgTransform GetItem(TransformList list, ulong index) {
			return list[index];
		}

		/// <summary>
		/// Writes through the same indexer, so the getter and setter share one indexing rule.
		/// </summary>
		internal void SetItem(TransformList list, ulong index, SvgTransform item) {
			list[index] = item;
		}

		/// <summary>
		/// Registers Length as a ulong property; it is read independently of NumberOfItems, which
		/// BindNumberOfItems2 registers separately.
		/// </summary>
		internal void BindLength2(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.UlongColumn);
			System.Func<TransformList, ulong> getter = cxiv;
			if (getter == null) {
				getter = new System.Func<TransformList, ulong>(Cache.SelectLength);
				cxiv = getter;
			}

			definition.WithGetter<TransformList, ulong>(getter);
		}

		internal ulong SelectLength(TransformList list) {
			return list.Length;
		}

		/// <summary>
		/// Registers NumberOfItems as a second ulong property with its own cached getter in cxix.
		/// </summary>
		internal void BindNumberOfItems2(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580390477)).WithValueDatum(MessageSchema.UlongColumn);
			System.Func<TransformList, ulong> getter = cxix;
			if (getter == null) {
				getter = new System.Func<TransformList, ulong>(Cache.SelectNumberOfItems);
				cxix = getter;
			}

			definition.WithGetter<TransformList, ulong>(getter);
		}

		internal ulong SelectNumberOfItems(TransformList list) {
			return list.NumberOfItems;
		}

		/// <summary>
		/// A function with no rules and no option. Its handler takes only the list, calls Clear and
		/// returns nothing.
		/// </summary>
		internal void ResetItems(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580719223));
			System.Action<TransformList> handler = cxiz;
			if (handler == null) {
				handler = delegate (TransformList list) {
					list.Clear();
				};
				cxiz = handler;
			}

			binding.WithHandler<TransformList>(handler);
		}

		/// <summary>
		/// One SvgTransform rule and an SvgTransform result. The handler AppendItem calls
		/// list.Initialize(item), not list.AppendItem.
		/// </summary>
		internal void ApplyAppendItem(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580390489)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey125, false);
			System.Func<TransformList, SvgTransform, SvgTransform> handler = cxjb;
			if (handler == null) {
				handler = new System.Func<TransformList, SvgTransform, SvgTransform>(Cache.AppendItem);
				cxjb = handler;
			}

			binding.WithHandler<TransformList, SvgTransform, SvgTransform>(handler);
		}

		/// <summary>
		/// Returns whatever TransformList.Initialize returns for the given item.
		/// </summary>
		internal SvgTransform AppendItem(TransformList list, SvgTransform item) {
			return list.Initialize(item);
		}

		/// <summary>
		/// The rules are declared item first, then index. That order matches InsertItemAt(list,
		/// item, index), which forwards to InsertItemBefore(item, index), so swapping the AddRule
		/// calls would mismatch the arguments.
		/// </summary>
		internal void ApplyInsertItemAt(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580390526)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey125, false).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false);
			System.Func<TransformList, SvgTransform, ulong, SvgTransform> handler = cxjf;
			if (handler == null) {
				handler = new System.Func<TransformList, SvgTransform, ulong, SvgTransform>(Cache.InsertItemAt);
				cxjf = handler;
			}

			binding.WithHandler<TransformList, SvgTransform, ulong, SvgTransform>(handler);
		}

		internal SvgTransform InsertItemAt(TransformList list, SvgTransform item, ulong index) {
			return list.InsertItemBefore(item, index);
		}

		/// <summary>
		/// Same two rules in the same order as the insert binding; ReplaceItemAt forwards them to
		/// list.ReplaceItem(item, index).
		/// </summary>
		internal void ApplyReplaceItemAt(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580390407)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580390504), PropertyKeys.PropertyKey125, false).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false);
			System.Func<TransformList, SvgTransform, ulong, SvgTransform> handler = cxjh;
			if (handler == null) {
				handler = new System.Func<TransformList, SvgTransform, ulong, SvgTransform>(Cache.ReplaceItemAt);
				cxjh = handler;
			}

			binding.WithHandler<TransformList, SvgTransform, ulong, SvgTransform>(handler);
		}

		internal SvgTransform ReplaceItemAt(TransformList list, SvgTransform item, ulong index) {
			return list.ReplaceItem(item, index);
		}

		/// <summary>
		/// One ulong index rule. The cached handler calls list.RemoveItem(index) and returns its
		/// SvgTransform result.
		/// </summary>
		internal void ApplyItemByIndex(FunctionBinding.Builder2 builder) {
			FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580437715)).WithOption(PropertyKeys.PropertyKey125).AddRule(StringDecoder2.GetString(1580710985), MessageSchema.UlongColumn, false);
			System.Func<TransformList, ulong, SvgTransform> handler = cxjj;
			if (handler == null) {
				handler = delegate (TransformList list, ulong index) {
					return list.RemoveItem(index);
				};
				cxjj = handler;
			}

			binding.WithHandler<TransformList, ulong, SvgTransform>(handler);
		}

		/// <summary>
		/// Forwards to list.AppendItem and returns its result. It is reached through the last
		/// inline binding in ConfigureItemList.
		/// </summary>
		internal SvgTransform SelectItemByValue(TransformList list, SvgTransform item) {
			return list.AppendItem(item);
		}

		/// <summary>
		/// Registers SvgUnitType with type argument 26 and three named values, unknown, user space
		/// on use and object bounding box, each tagged PropertyKey128. The enum values are boxed to
		/// object because AddNamedValue takes object.
		/// </summary>
		internal void ApplyUnitTypes(NodeDefinition.Builder2 builder) {
			builder.SetType<SvgUnitType>(26).AddNamedValue(StringDecoder2.GetString(1580348917), PropertyKeys.PropertyKey128, (object) SvgUnitType.SVG_UNIT_TYPE_UNKNOWN).AddNamedValue(StringDecoder2.GetString(1580348825), PropertyKeys.PropertyKey128, (object) SvgUnitType.SVG_UNIT_TYPE_USERSPACEONUSE).AddNamedValue(StringDecoder2.GetString(1580348858), PropertyKeys.PropertyKey128, (object) SvgUnitType.SVG_UNIT_TYPE_OBJECTBOUNDINGBOX);
		}

		/// <summary>
		/// Builds the SVGUseElement node under parent PropertyKey65 with seven read-only properties
		/// in order: x, y, width, height, two SvgElement getters and href. None of them has a
		/// setter.
		/// </summary>
		internal void ConfigureRectangle(NodeDefinition.Builder2 builder) {
			NodeDefinition.Builder2 typed = builder.SetType<SVGUseElement>(10).WithParent(PropertyKeys.PropertyKey65);
			System.Action<PropertyDefinition.Builder2> x = cxjr;
			if (x == null) {
				// The x binding is written inline. The outer callback is cached in cxjr, and the
				// getter it creates is cached separately in cxjq, so both levels are built only
				// once.
				x = delegate (PropertyDefinition.Builder2 propertyBuilder) {
					PropertyDefinition.Builder2 definition = propertyBuilder.WithName(StringDecoder2.GetString(1580719855)).WithValueDatum(PropertyKeys.egiv);
					System.Func<SVGUseElement, LengthBinder> getter = cxjq;
					if (getter == null) {
						getter = new System.Func<SVGUseElement, LengthBinder>(Cache.SelectX);
						cxjq = getter;
					}

					definition.WithGetter<SVGUseElement, LengthBinder>(getter);
				};
				cxjr = x;
			}

			NodeDefinition.Builder2 withX = typed.AddNrqItem(x);
			System.Action<PropertyDefinition.Builder2> y = cxjt;
			if (y == null) {
				y = new System.Action<PropertyDefinition.Builder2>(Cache.BindYPosition);
				cxjt = y;
			}

			NodeDefinition.Builder2 withY = withX.AddNrqItem(y);
			System.Action<PropertyDefinition.Builder2> width = cxjv;
			if (width == null) {
				width = new System.Action<PropertyDefinition.Builder2>(Cache.BindWidth3);
				cxjv = width;
			}

			// Adds height, the two instance-root properties and href, each using the inline
			// lazy-caching form.
			withY.AddNrqItem(width).AddNrqItem(cxjx ?? (cxjx = new System.Action<PropertyDefinition.Builder2>(Cache.BindHeight2))).AddNrqItem(cxjz ?? (cxjz = new System.Action<PropertyDefinition.Builder2>(Cache.BindPrimaryPaint))).AddNrqItem(cxkb ?? (cxkb = new System.Action<PropertyDefinition.Builder2>(Cache.BindSecondaryPaint))).AddNrqItem(cxkd ?? (cxkd = new System.Action<PropertyDefinition.Builder2>(Cache.BindHref2)));
		}

		/// <summary>
		/// Returns the element's X LengthBinder; each of the four length properties uses datum
		/// PropertyKeys.egiv.
		/// </summary>
		internal LengthBinder SelectX(SVGUseElement element) {
			return element.X;
		}

		/// <summary>
		/// Y position property with the same egiv datum as x; the getter is cached in cxjs.
		/// </summary>
		internal void BindYPosition(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580719866)).WithValueDatum(PropertyKeys.egiv);
			System.Func<SVGUseElement, LengthBinder> getter = cxjs;
			if (getter == null) {
				getter = new System.Func<SVGUseElement, LengthBinder>(Cache.SelectYPosition);
				cxjs = getter;
			}

			definition.WithGetter<SVGUseElement, LengthBinder>(getter);
		}

		internal LengthBinder SelectYPosition(SVGUseElement element) {
			return element.Y;
		}

		/// <summary>
		/// Width property, following the same length pattern with datum egiv.
		/// </summary>
		internal void BindWidth3(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(PropertyKeys.egiv);
			System.Func<SVGUseElement, LengthBinder> getter = cxju;
			if (getter == null) {
				getter = new System.Func<SVGUseElement, LengthBinder>(Cache.SelectWidth);
				cxju = getter;
			}

			definition.WithGetter<SVGUseElement, LengthBinder>(getter);
		}

		internal LengthBinder SelectWidth(SVGUseElement element) {
			return element.Width;
		}

		/// <summary>
		/// Height property, following the same length pattern with datum egiv.
		/// </summary>
		internal void BindHeight2(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(PropertyKeys.egiv);
			System.Func<SVGUseElement, LengthBinder> getter = cxjw;
			if (getter == null) {
				getter = new System.Func<SVGUseElement, LengthBinder>(Cache.SelectHeight);
				cxjw = getter;
			}

			definition.WithGetter<SVGUseElement, LengthBinder>(getter);
		}

		internal LengthBinder SelectHeight(SVGUseElement element) {
			return element.Height;
		}

		/// <summary>
		/// Binds datum PropertyKey30 to a getter that returns element.InstanceRoot.
		/// </summary>
		internal void BindPrimaryPaint(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580348496)).WithValueDatum(PropertyKeys.PropertyKey30);
			System.Func<SVGUseElement, SvgElement> getter = cxjy;
			if (getter == null) {
				getter = new System.Func<SVGUseElement, SvgElement>(Cache.SelectPrimaryPaint);
				cxjy = getter;
			}

			definition.WithGetter<SVGUseElement, SvgElement>(getter);
		}

		internal SvgElement SelectPrimaryPaint(SVGUseElement element) {
			return element.InstanceRoot;
		}

		/// <summary>
		/// Same datum as BindPrimaryPaint, but the cached anonymous getter returns
		/// element.AnimatedInstanceRoot.
		/// </summary>
		internal void BindSecondaryPaint(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580348541)).WithValueDatum(PropertyKeys.PropertyKey30);
			System.Func<SVGUseElement, SvgElement> getter = cxka;
			if (getter == null) {
				getter = delegate (SVGUseElement element) {
					return element.AnimatedInstanceRoot;
				};
				cxka = getter;
			}

			definition.WithGetter<SVGUseElement, SvgElement>(getter);
		}

		/// <summary>
		/// Href property: an SvgAnimatedString under datum PropertyKey14.
		/// </summary>
		internal void BindHref2(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580670134)).WithValueDatum(PropertyKeys.PropertyKey14);
			System.Func<SVGUseElement, SvgAnimatedString> getter = cxkc;
			if (getter == null) {
				getter = new System.Func<SVGUseElement, SvgAnimatedString>(Cache.SelectHref);
				cxkc = getter;
			}

			definition.WithGetter<SVGUseElement, SvgAnimatedString>(getter);
		}

		internal SvgAnimatedString SelectHref(SVGUseElement element) {
			return element.Href;
		}

		/// <summary>
		/// Builds the SvgViewElement node under parent PropertyKey30 with four read-only properties
		/// in order: view target, view box, preserve-aspect-ratio and the BindZoomAndPan property.
		/// </summary>
		internal void ConfigureViewport(NodeDefinition.Builder2 builder) {
			NodeDefinition.Builder2 typed = builder.SetType<SvgViewElement>(10).WithParent(PropertyKeys.PropertyKey30);
			System.Action<PropertyDefinition.Builder2> viewTarget = cxkg;
			if (viewTarget == null) {
				viewTarget = new System.Action<PropertyDefinition.Builder2>(Cache.BindViewTarget);
				cxkg = viewTarget;
			}

			NodeDefinition.Builder2 withViewTarget = typed.AddNrqItem(viewTarget);
			System.Action<PropertyDefinition.Builder2> viewBox = cxki;
			if (viewBox == null) {
				viewBox = new System.Action<PropertyDefinition.Builder2>(Cache.BindViewBox2);
				cxki = viewBox;
			}

			NodeDefinition.Builder2 withViewBox = withViewTarget.AddNrqItem(viewBox);
			System.Action<PropertyDefinition.Builder2> aspectRatio = cxkk;
			if (aspectRatio == null) {
				// The preserve-aspect-ratio property is defined inline with datum PropertyKey12.
				// Like the x binding, its outer callback (cxkk) and inner getter (cxkj) are each
				// cached on first use.
				aspectRatio = delegate (PropertyDefinition.Builder2 propertyBuilder) {
					PropertyDefinition.Builder2 definition = propertyBuilder.WithName(StringDecoder2.GetString(1580391755)).WithValueDatum(PropertyKeys.PropertyKey12);
					System.Func<SvgViewElement, AnimatedPreserveAspectRatio> getter = cxkj;
					if (getter == null) {
						getter = delegate (SvgViewElement element) {
							return element.PreserveAspectRatio;
						};
						cxkj = getter;
					}

					definition.WithGetter<SvgViewElement, AnimatedPreserveAspectRatio>(getter);
				};
				cxkk = aspectRatio;
			}

			withViewBox.AddNrqItem(aspectRatio).AddNrqItem(cxkn ?? (cxkn = new System.Action<PropertyDefinition.Builder2>(Cache.BindZoomAndPan)));
		}

		/// <summary>
		/// Exposes the element's ViewTarget as an SvgStringList under datum PropertyKey115, with
		/// its getter cached in cxkf.
		/// </summary>
		internal void BindViewTarget(PropertyDefinition.Builder2 builder) {
			PropertyDefinition.Builder2 definition = builder.WithName(StringDecoder2.GetString(1580348422)).WithValueDatum(PropertyKeys.PropertyKey115);
			System.Func<SvgViewElement, SvgStringList> getter = cxkf;
			if (getter == null) {
				getter = new System.Func<SvgViewElement, SvgStringList>(Cache.SelectViewTarget);
				cxkf = getter;
			}

			definition.WithGetter<SvgViewElement, SvgStringList>(getter);
		}

		internal SvgStringList SelectViewTarget(SvgViewElement element) {
			return element.ViewTarget;
		}
	}
}
