internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Describes the style-declaration type to the node builder by registering a long fluent
        /// chain of named property items (AddNrqItem) followed by callable items (AddJgzItem), all
        /// on one builder. Each item is either built inline or handed to a Bind… method on the
        /// shared Instance object, which configures the same kind of item. Every inline item takes
        /// its name from StringDecoder2 and its value kind from MessageSchema. Its reads and writes
        /// go to the ICssStyleDeclaration either directly through a lambda or through an Instance
        /// method. Items are added in the order written, so reordering the chain changes the order
        /// the builder receives them.
        /// </summary>
        internal void BuildMapping(NodeDefinition.Builder2 builder)
        {
            // Two inline property items are read-only and use WithGetter. The one typed
            // MessageSchema.IntColumn reads an int through Instance.GetRank, and the one typed
            // SchemaSlot010 returns an ICssRule through Instance.GetOwner. Every other inline
            // property item is a string typed MessageSchema.StringColumn that uses WithAccessors
            // with both a getter and a setter, so it can be written as well as read. Each accessor
            // side is either a direct lambda over a style property or an Instance method, and the
            // two sides may differ. Of the two inline callable items, the first declares an option
            // and one rule and binds a handler of (style, string) returning string. The second
            // declares three rules and binds a handler of (style, string, string) returning
            // string.
            builder.SetType<ICssStyleDeclaration>(10)
                .AddNrqItem(Instance.BindLabel)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580726757))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithGetter<ICssStyleDeclaration, int>(Instance.GetRank))
                .AddNrqItem(Instance.BindIndexedText)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580435546))
                    .WithValueDatum(MessageSchema.SchemaSlot010)
                    .WithGetter<ICssStyleDeclaration, ICssRule>(Instance.GetOwner))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580680438))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.Azimuth2,
                        (style, value) => style.Azimuth2 = value))
                .AddNrqItem(Instance.BindCode)
                .AddNrqItem(Instance.BindTitle)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580435470))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.BackgroundColor2,
                        Instance.SetSummary))
                .AddNrqItem(Instance.BindDetail)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580435490))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.BackgroundPosition2,
                        Instance.SetCaption))
                .AddNrqItem(Instance.BindExtra)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580693832))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetFooter,
                        (style, value) => style.Border2 = value))
                .AddNrqItem(Instance.BindRemark)
                .AddNrqItem(Instance.BindNotes)
                .AddNrqItem(Instance.BindNickname)
                .AddNrqItem(Instance.BindAlias)
                .AddNrqItem(Instance.BindTag)
                .AddNrqItem(Instance.BindHint)
                .AddNrqItem(Instance.BindHeading)
                .AddNrqItem(Instance.BindSubject)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436351))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.BorderTopColor2,
                        Instance.SetTopic))
                .AddNrqItem(Instance.BindCategory)
                .AddNrqItem(Instance.BindKey)
                .AddNrqItem(Instance.BindReference)
                .AddNrqItem(Instance.BindLocation)
                .AddNrqItem(Instance.BindIdentifier)
                .AddNrqItem(Instance.BindSource)
                .AddNrqItem(Instance.BindVersion)
                .AddNrqItem(Instance.BindPriority)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436406))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetStatus,
                        Instance.SetStatus))
                .AddNrqItem(Instance.BindSlot01)
                .AddNrqItem(Instance.BindSlot02)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580435981))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot03,
                        Instance.SetSlot03))
                .AddNrqItem(Instance.BindSlot04)
                .AddNrqItem(Instance.BindSlot05)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580719223))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot06,
                        (style, value) => style.Clear3 = value))
                .AddNrqItem(Instance.BindSlot07)
                .AddNrqItem(Instance.BindSlot08)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580725538))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot09,
                        Instance.SetSlot09))
                .AddNrqItem(Instance.BindSlot10)
                .AddNrqItem(Instance.BindSlot11)
                .AddNrqItem(Instance.BindSlot12)
                .AddNrqItem(Instance.BindSlot13)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436176))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot14,
                        Instance.SetSlot14))
                .AddNrqItem(Instance.BindSlot15)
                .AddNrqItem(Instance.BindSlot16)
                .AddNrqItem(Instance.BindSlot17)
                .AddNrqItem(Instance.BindSlot18)
                .AddNrqItem(Instance.BindSlot19)
                .AddNrqItem(Instance.BindSlot20)
                .AddNrqItem(Instance.BindSlot21)
                .AddNrqItem(Instance.BindSlot22)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436115))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot23,
                        Instance.SetSlot23))
                .AddNrqItem(Instance.BindSlot24)
                .AddNrqItem(Instance.BindSlot25)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438873))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSlot26,
                        Instance.SetSlot26))
                .AddNrqItem(Instance.BindSlot27)
                .AddNrqItem(Instance.BindTitle2)
                .AddNrqItem(Instance.BindKey2)
                .AddNrqItem(Instance.BindCode2)
                .AddNrqItem(Instance.BindLabel2)
                .AddNrqItem(Instance.BindNote)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580725851))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetSubtitle,
                        (style, value) => style.Left2 = value))
                .AddNrqItem(Instance.BindColor)
                .AddNrqItem(Instance.BindIcon)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439032))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetFlag,
                        Instance.SetFlag))
                .AddNrqItem(Instance.BindOwner)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438935))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetStatus2,
                        Instance.SetStatus2))
                .AddNrqItem(Instance.BindPath)
                .AddNrqItem(Instance.BindSource2)
                .AddNrqItem(Instance.BindTag2)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438619))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetCaption,
                        Instance.SetTag))
                .AddNrqItem(Instance.BindKind)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438646))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.MarginLeft2,
                        (style, value) => style.MarginLeft2 = value))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438529))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetScore,
                        Instance.SetScore))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438546))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetCount,
                        Instance.SetCount))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438566))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.MaxHeight2,
                        Instance.SetDepth))
                .AddNrqItem(Instance.BindScope)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438727))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetRegion,
                        Instance.SetRegion))
                .AddNrqItem(Instance.BindStamp)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580672209))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetTier,
                        Instance.SetTier))
                .AddNrqItem(Instance.BindRank)
                .AddNrqItem(Instance.BindGrade)
                .AddNrqItem(Instance.BindGroup)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438658))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.OutlineWidth2,
                        (style, value) => style.OutlineWidth2 = value))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580725924))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetMark,
                        Instance.SetMark))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580725941))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.Padding2,
                        (style, value) => style.Padding2 = value))
                .AddNrqItem(Instance.BindOrdinal)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580438718))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetNickname2,
                        (style, value) => style.PaddingRight2 = value))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439371))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetAlias,
                        (style, value) => style.PaddingBottom2 = value))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439383))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.PaddingLeft2,
                        Instance.SetVersion2))
                .AddNrqItem(Instance.BindTitle3)
                .AddNrqItem(Instance.BindSummary)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580672890))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.PageBreakBefore2,
                        (style, value) => style.PageBreakBefore2 = value))
                .AddNrqItem(Instance.BindCategory2)
                .AddNrqItem(Instance.BindLabel3)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439322))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.PauseAfter2,
                        Instance.WriteNote))
                .AddNrqItem(Instance.BindOwner2)
                .AddNrqItem(Instance.BindVersion2)
                .AddNrqItem(Instance.BindTag3)
                .AddNrqItem(Instance.BindCode3)
                .AddNrqItem(Instance.BindRegion)
                .AddNrqItem(Instance.BindColor2)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580656976))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.ReadKey,
                        Instance.WriteKey))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580719903))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.ReadValue,
                        Instance.WriteValue))
                .AddNrqItem(Instance.BindUnit)
                .AddNrqItem(Instance.BindSource3)
                .AddNrqItem(Instance.BindTarget)
                .AddNrqItem(Instance.BindOrigin)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439427))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.ReadAlias,
                        Instance.WriteAlias))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439464))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.ReadPrefix,
                        (style, value) => style.SpeechRate2 = value))
                .AddNrqItem(Instance.BindSuffix)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439483))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.ReadFormat,
                        Instance.WriteFormat))
                .AddNrqItem(Instance.BindGroup2)
                .AddNrqItem(Instance.BindPath2)
                .AddNrqItem(Instance.BindSlot)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439155))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        style => style.TextShadow2,
                        Instance.WriteMark))
                .AddNrqItem(Instance.BindStamp2)
                .AddNrqItem(Instance.BindToken)
                .AddNrqItem(Instance.BindHint2)
                .AddNrqItem(Instance.BindFirstLabel)
                .AddNrqItem(Instance.BindSecondLabel)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439236))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetThirdLabel,
                        Instance.SetThirdLabel))
                .AddNrqItem(Instance.BindFourthLabel)
                .AddNrqItem(Instance.BindFifthLabel)
                .AddNrqItem(Instance.BindSixthLabel)
                .AddNrqItem(Instance.BindSeventhLabel)
                .AddNrqItem(Instance.BindEighthLabel)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580439283))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<ICssStyleDeclaration, string>(
                        Instance.GetNinthLabel,
                        Instance.SetNinthLabel))
                .AddJgzItem(Instance.BindNamedCommandOne)
                .AddJgzItem(Instance.BindValueConverterOne)
                .AddJgzItem(Instance.BindNamedCommandTwo)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437865))
                    .WithOption(MessageSchema.StringColumn)
                    .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                    .WithHandler<ICssStyleDeclaration, string, string>(Instance.ResolveNamedCommandThree))
                .AddJgzItem(Instance.BindTwoArgumentCommand)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437875))
                    .AddRule(StringDecoder2.GetString(1580439215), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580704460), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580437789), MessageSchema.StringColumn, false)
                    .WithHandler<ICssStyleDeclaration, string, string, string>(Instance.ApplyThreeArgumentCommand));
        }
    }
}
