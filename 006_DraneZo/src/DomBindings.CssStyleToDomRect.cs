internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Registers script-facing bindings that expose CSS style declarations, style sheets, DOM
        /// implementation objects and DOM rectangles as named properties and functions. Each Bind
        /// method fills in a builder given to it by its caller: a name from StringDecoder2, a value
        /// or result type from MessageSchema, argument rules, and then accessors or a handler. The
        /// Get, Set, Resolve, Convert and Apply methods, reached through Instance, each forward to
        /// a single member of the wrapped object. The three Bind…Pipeline methods set up a node
        /// definition for one wrapped type, adding property items through AddNrqItem and function
        /// items through AddJgzItem. They mix inline lambdas with method references. No state is
        /// kept here, so every read, write and result comes straight from the wrapped object.
        /// </summary>
        internal void BindFirstLabel(PropertyDefinition.Builder2 builder)
        {
            // The getter reads VerticalAlign2 through Instance, while the inline setter writes the
            // same member. If either side is pointed at a different member, the script property
            // would read one field and write another.
            builder.WithName(StringDecoder2.GetString(1580439096))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(
                    Instance.GetFirstLabel,
                    (declaration, value) => declaration.VerticalAlign2 = value);
        }

        internal string GetFirstLabel(ICssStyleDeclaration declaration)
        {
            return declaration.VerticalAlign2;
        }

        /// <summary>
        /// Here both accessors are method references, which matters only if a caller needs
        /// GetSecondLabel or SetSecondLabel on its own; the binding behaves the same as the lambda
        /// form.
        /// </summary>
        internal void BindSecondLabel(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580724613))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(Instance.GetSecondLabel, Instance.SetSecondLabel);
        }

        internal string GetSecondLabel(ICssStyleDeclaration declaration)
        {
            return declaration.Visibility2;
        }

        internal void SetSecondLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.Visibility2 = value;
        }

        /// <summary>
        /// A read/write pair for VoiceFamily2 with the same string shape as the other label
        /// accessors, so it can be passed to WithAccessors&lt;ICssStyleDeclaration, string&gt; in
        /// the same way.
        /// </summary>
        internal string GetThirdLabel(ICssStyleDeclaration declaration)
        {
            return declaration.VoiceFamily2;
        }

        internal void SetThirdLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.VoiceFamily2 = value;
        }

        internal void BindFourthLabel(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580657470))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(Instance.GetFourthLabel, Instance.SetFourthLabel);
        }

        internal string GetFourthLabel(ICssStyleDeclaration declaration)
        {
            return declaration.Volume2;
        }

        internal void SetFourthLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.Volume2 = value;
        }

        /// <summary>
        /// The value type is StringColumn, as in every label binding here, because the declaration
        /// members involved are typed string and the accessors are typed the same.
        /// </summary>
        internal void BindFifthLabel(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580439254))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(
                    Instance.GetFifthLabel,
                    (declaration, value) => declaration.WhiteSpace2 = value);
        }

        internal string GetFifthLabel(ICssStyleDeclaration declaration)
        {
            return declaration.WhiteSpace2;
        }

        internal void BindSixthLabel(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580672231))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(
                    Instance.GetSixthLabel,
                    (declaration, value) => declaration.Widows2 = value);
        }

        internal string GetSixthLabel(ICssStyleDeclaration declaration)
        {
            return declaration.Widows2;
        }

        internal void BindSeventhLabel(PropertyDefinition.Builder2 builder)
        {
            // The getter is an inline lambda on Width3 and the setter is SetSeventhLabel. The same
            // name id is also passed by BindWidth, but that binding sits on IDomRect rather than
            // on the style declaration.
            builder.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(
                    declaration => declaration.Width3,
                    Instance.SetSeventhLabel);
        }

        internal void SetSeventhLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.Width3 = value;
        }

        /// <summary>
        /// This pair also reads and writes a single member, WordSpacing2. The getter is inline and
        /// the setter is a method, which is the reverse of the VerticalAlign2 binding.
        /// </summary>
        internal void BindEighthLabel(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580439265))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<ICssStyleDeclaration, string>(
                    declaration => declaration.WordSpacing2,
                    Instance.SetEighthLabel);
        }

        internal void SetEighthLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.WordSpacing2 = value;
        }

        /// <summary>
        /// A string read/write pair on ZIndex2, shaped to fit the same WithAccessors signature as
        /// the label bindings above.
        /// </summary>
        internal string GetNinthLabel(ICssStyleDeclaration declaration)
        {
            return declaration.ZIndex2;
        }

        internal void SetNinthLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.ZIndex2 = value;
        }

        /// <summary>
        /// WithOption declares a string result, which matches GetPropertyValue. The single AddRule
        /// declares the property-name argument. The name id 1580439215 is reused for that argument
        /// in every declaration function in this class.
        /// </summary>
        internal void BindNamedCommandOne(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580439174))
                .WithOption(MessageSchema.StringColumn)
                .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                .WithHandler<ICssStyleDeclaration, string, string>(
                    (declaration, propertyName) => declaration.GetPropertyValue(propertyName));
        }

        /// <summary>
        /// The result schema is SchemaSlot014 rather than StringColumn, because the handler returns
        /// a CssValue3 object and not text.
        /// </summary>
        internal void BindValueConverterOne(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580439224))
                .WithOption(MessageSchema.SchemaSlot014)
                .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                .WithHandler<ICssStyleDeclaration, string, CssValue3>(Instance.ConvertToValueOne);
        }

        internal CssValue3 ConvertToValueOne(ICssStyleDeclaration declaration, string propertyName)
        {
            return declaration.GetPropertyCssValue(propertyName);
        }

        /// <summary>
        /// The declared string result is whatever RemoveProperty returns. It is passed to the
        /// script unchanged.
        /// </summary>
        internal void BindNamedCommandTwo(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437826))
                .WithOption(MessageSchema.StringColumn)
                .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                .WithHandler<ICssStyleDeclaration, string, string>(Instance.ResolveNamedCommandTwo);
        }

        internal string ResolveNamedCommandTwo(ICssStyleDeclaration declaration, string propertyName)
        {
            return declaration.RemoveProperty(propertyName);
        }

        /// <summary>
        /// Forwards to GetPropertyPriority and has the same (declaration, name) to string shape as
        /// the other single-argument handlers, so it can be registered the same way.
        /// </summary>
        internal string ResolveNamedCommandThree(ICssStyleDeclaration declaration, string propertyName)
        {
            return declaration.GetPropertyPriority(propertyName);
        }

        /// <summary>
        /// No WithOption call is made, so no result type is declared, which fits the void handler.
        /// The two AddRule calls map in order onto the handler's propertyName and value parameters,
        /// so swapping them would swap the arguments.
        /// </summary>
        internal void BindTwoArgumentCommand(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437875))
                .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580704460), MessageSchema.StringColumn, false)
                .WithHandler<ICssStyleDeclaration, string, string>(Instance.ApplyTwoArgumentCommand);
        }

        internal void ApplyTwoArgumentCommand(ICssStyleDeclaration declaration, string propertyName, string value)
        {
            declaration.SetProperty(propertyName, value);
        }

        /// <summary>
        /// Forwards to the three-argument SetProperty overload, passing priority along with the
        /// name and value.
        /// </summary>
        internal void ApplyThreeArgumentCommand(ICssStyleDeclaration declaration, string propertyName, string value, string priority)
        {
            declaration.SetProperty(propertyName, value, priority);
        }

        /// <summary>
        /// The two property items use WithGetter only, so OwnerRule and CssRules are read-only from
        /// script. In the inline insert function, the string rule and the int rule come before the
        /// result in the same order as the handler's (sheet, rule, index) parameters. LongColumn
        /// matches its long return.
        /// </summary>
        internal void BindRecordPipeline(NodeDefinition.Builder2 builder)
        {
            builder.SetType<StyleSheet>(10)
                .AddNrqItem(Instance.BindEntityResultOne)
                .AddNrqItem(Instance.BindEntityResultTwo)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580437811))
                    .WithOption(MessageSchema.LongColumn)
                    .AddRule(StringDecoder2.GetString(1580719379), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                    .WithHandler<StyleSheet, string, int, long>(Instance.ResolveEntityLong))
                .AddJgzItem(Instance.BindEntityIntCommand);
        }

        internal void BindEntityResultOne(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437778))
                .WithValueDatum(MessageSchema.SchemaSlot010)
                .WithGetter<StyleSheet, ICssRule>(Instance.GetEntityResultOne);
        }

        internal ICssRule GetEntityResultOne(StyleSheet sheet)
        {
            return sheet.OwnerRule;
        }

        internal void BindEntityResultTwo(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437794))
                .WithValueDatum(MessageSchema.SchemaSlot011)
                .WithGetter<StyleSheet, ICssRuleList>(sheet => sheet.CssRules);
        }

        /// <summary>
        /// Returns whatever InsertRule returns, widened to the declared long result. For example, a
        /// value of 3 comes back to the script as 3.
        /// </summary>
        internal long ResolveEntityLong(StyleSheet sheet, string rule, int index)
        {
            return sheet.InsertRule(rule, index);
        }

        /// <summary>
        /// Reuses the index argument name id from the insert function. It declares no result
        /// because DeleteRule's value is not returned.
        /// </summary>
        internal void BindEntityIntCommand(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437954))
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                .WithHandler<StyleSheet, int>(Instance.ApplyEntityIntCommand);
        }

        internal void ApplyEntityIntCommand(StyleSheet sheet, int index)
        {
            sheet.DeleteRule(index);
        }

        /// <summary>
        /// The CreateDocumentType function declares SchemaSlot019 as its result.
        /// BindFourArgumentCall takes that same schema as its doctype argument, so a doctype made
        /// by one call can be passed to the other. The three string rules map in order onto
        /// qualifiedName, publicId and systemId.
        /// </summary>
        internal void BindPipelineWithChildren(NodeDefinition.Builder2 builder)
        {
            builder.SetType<IDomImplementation>(10)
                .AddJgzItem(Instance.BindFilterPredicate)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580434727))
                    .WithOption(MessageSchema.SchemaSlot019)
                    .AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580434894), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580434911), MessageSchema.StringColumn, false)
                    .WithHandler<IDomImplementation, string, string, string, DocumentTypeNode>(Instance.ResolveThreeStringCall))
                .AddJgzItem(Instance.BindFourArgumentCall)
                .AddJgzItem(function => function.WithName(StringDecoder2.GetString(1580437899))
                    .WithOption(MessageSchema.SchemaSlot016)
                    .AddRule(StringDecoder2.GetString(1580717654), MessageSchema.StringColumn, false)
                    .WithHandler<IDomImplementation, string, DomDocument>(Instance.ResolveStringCall));
        }

        /// <summary>
        /// This function has no argument rules and declares a bool result, matching the
        /// parameterless HasFeature call.
        /// </summary>
        internal void BindFilterPredicate(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580437997))
                .WithOption(MessageSchema.BoolColumn)
                .WithHandler<IDomImplementation, bool>(Instance.EvaluateFilterPredicate);
        }

        internal bool EvaluateFilterPredicate(IDomImplementation implementation)
        {
            return implementation.HasFeature();
        }

        internal DocumentTypeNode ResolveThreeStringCall(IDomImplementation implementation, string qualifiedName, string publicId, string systemId)
        {
            return implementation.CreateDocumentType(qualifiedName, publicId, systemId);
        }

        /// <summary>
        /// The rules map in order onto namespaceUri, qualifiedName and doctype. The qualifiedName
        /// id matches the one used for CreateDocumentType. SchemaSlot016 is also the result of the
        /// CreateHtmlDocument binding, since both handlers return DomDocument.
        /// </summary>
        internal void BindFourArgumentCall(FunctionBinding.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580438012))
                .WithOption(MessageSchema.SchemaSlot016)
                .AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580443761), MessageSchema.SchemaSlot019, false)
                .WithHandler<IDomImplementation, string, string, DocumentTypeNode, DomDocument>(
                    (implementation, namespaceUri, qualifiedName, doctype) =>
                        implementation.CreateDocument(namespaceUri, qualifiedName, doctype));
        }

        internal DomDocument ResolveStringCall(IDomImplementation implementation, string title)
        {
            return implementation.CreateHtmlDocument(title);
        }

        /// <summary>
        /// WithParent links this node to SchemaSlot025, and all eight items use DoubleColumn. X and
        /// Height are declared inline, while Y, Width, Top, Left, Right and Bottom go through named
        /// Bind methods. The order of AddNrqItem calls is the order in which the items are
        /// registered.
        /// </summary>
        internal void BindNumericPipeline(NodeDefinition.Builder2 builder)
        {
            builder.SetType<IDomRect>(10)
                .WithParent(MessageSchema.SchemaSlot025)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580719855))
                    .WithValueDatum(MessageSchema.DoubleColumn)
                    .WithAccessors<IDomRect, double>(Instance.GetXCoordinate, Instance.SetXCoordinate))
                .AddNrqItem(Instance.BindYCoordinate)
                .AddNrqItem(Instance.BindWidth)
                .AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(MessageSchema.DoubleColumn)
                    .WithAccessors<IDomRect, double>(Instance.ReadHeight, Instance.WriteHeight))
                .AddNrqItem(Instance.BindTop)
                .AddNrqItem(Instance.BindLeft)
                .AddNrqItem(Instance.BindRight)
                .AddNrqItem(Instance.BindBottom);
        }

        /// <summary>
        /// Getter and setter both act on X, so a script write followed by a read goes through the
        /// rectangle's own X member.
        /// </summary>
        internal double GetXCoordinate(IDomRect rect)
        {
            return rect.X;
        }

        internal void SetXCoordinate(IDomRect rect, double value)
        {
            rect.X = value;
        }

        /// <summary>
        /// Follows the same pattern as the inline X item, using GetYCoordinate and SetYCoordinate
        /// for Y.
        /// </summary>
        internal void BindYCoordinate(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580719866))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithAccessors<IDomRect, double>(Instance.GetYCoordinate, Instance.SetYCoordinate);
        }

        internal double GetYCoordinate(IDomRect rect)
        {
            return rect.Y;
        }

        internal void SetYCoordinate(IDomRect rect, double value)
        {
            rect.Y = value;
        }

        /// <summary>
        /// Uses the same name id as BindSeventhLabel, but reads and writes a double Width on the
        /// rectangle rather than the string Width3 on a declaration.
        /// </summary>
        internal void BindWidth(PropertyDefinition.Builder2 builder)
        {
            builder.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.DoubleColumn)
                .WithAccessors<IDomRect, double>(Instance.GetWidth, Instance.SetWidth);
        }

        internal double GetWidth(IDomRect rect)
        {
            return rect.Width;
        }

        internal void SetWidth(IDomRect rect, double value)
        {
            rect.Width = value;
        }
    }
}
