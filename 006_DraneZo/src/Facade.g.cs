internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        internal void BindLabel(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447863)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.CssText, Instance.SetLabel);
        }

        internal void SetLabel(ICssStyleDeclaration declaration, string value)
        {
            declaration.CssText = value;
        }

        internal int GetRank(ICssStyleDeclaration declaration)
        {
            return declaration.Length3;
        }

        internal void BindIndexedText(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580670141)).WithValue(MessageSchema.StringColumn).WithInitialValue(MessageSchema.IntColumn);
            property.WithGetter<ICssStyleDeclaration, int, string>((declaration, index) => declaration[index]);
        }

        internal ICssRule GetOwner(ICssStyleDeclaration declaration)
        {
            return declaration.ParentRule2;
        }

        internal void BindCode(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580655000)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetCode, Instance.SetCode);
        }

        internal string GetCode(ICssStyleDeclaration declaration)
        {
            return declaration.Background2;
        }

        internal void SetCode(ICssStyleDeclaration declaration, string value)
        {
            declaration.Background2 = value;
        }

        internal void BindTitle(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435557)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetTitle, Instance.SetTitle);
        }

        internal string GetTitle(ICssStyleDeclaration declaration)
        {
            return declaration.BackgroundAttachment2;
        }

        internal void SetTitle(ICssStyleDeclaration declaration, string value)
        {
            declaration.BackgroundAttachment2 = value;
        }

        internal void SetSummary(ICssStyleDeclaration declaration, string value)
        {
            declaration.BackgroundColor2 = value;
        }

        internal void BindDetail(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435476)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetDetail, Instance.SetDetail);
        }

        internal string GetDetail(ICssStyleDeclaration declaration)
        {
            return declaration.BackgroundImage2;
        }

        internal void SetDetail(ICssStyleDeclaration declaration, string value)
        {
            declaration.BackgroundImage2 = value;
        }

        internal void SetCaption(ICssStyleDeclaration declaration, string value)
        {
            declaration.BackgroundPosition2 = value;
        }

        internal void BindExtra(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435653)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetExtra, Instance.SetExtra);
        }

        internal string GetExtra(ICssStyleDeclaration declaration)
        {
            return declaration.BackgroundRepeat2;
        }

        internal void SetExtra(ICssStyleDeclaration declaration, string value)
        {
            declaration.BackgroundRepeat2 = value;
        }

        internal string GetFooter(ICssStyleDeclaration declaration)
        {
            return declaration.Border2;
        }

        internal void BindRemark(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435666)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetRemark, Instance.SetRemark);
        }

        internal string GetRemark(ICssStyleDeclaration declaration)
        {
            return declaration.BorderCollapse2;
        }

        internal void SetRemark(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderCollapse2 = value;
        }

        internal void BindNotes(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435705)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetNotes, (declaration, value) => declaration.BorderColor2 = value);
        }

        internal string GetNotes(ICssStyleDeclaration declaration)
        {
            return declaration.BorderColor2;
        }

        internal void BindNickname(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435595)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetNickname, Instance.SetNickname);
        }

        internal string GetNickname(ICssStyleDeclaration declaration)
        {
            return declaration.BorderSpacing2;
        }

        internal void SetNickname(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderSpacing2 = value;
        }

        internal void BindAlias(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435607)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderStyle2, Instance.SetAlias);
        }

        internal void SetAlias(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderStyle2 = value;
        }

        internal void BindTag(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435617)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetTag, (declaration, value) => declaration.BorderTop2 = value);
        }

        internal string GetTag(ICssStyleDeclaration declaration)
        {
            return declaration.BorderTop2;
        }

        internal void BindHint(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580435633)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetHint, Instance.SetHint);
        }

        internal string GetHint(ICssStyleDeclaration declaration)
        {
            return declaration.BorderRight2;
        }

        internal void SetHint(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderRight2 = value;
        }

        internal void BindHeading(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436291)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetHeading, Instance.SetHeading);
        }

        internal string GetHeading(ICssStyleDeclaration declaration)
        {
            return declaration.BorderBottom2;
        }

        internal void SetHeading(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderBottom2 = value;
        }

        internal void BindSubject(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436332)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetSubject, Instance.SetSubject);
        }

        internal string GetSubject(ICssStyleDeclaration declaration)
        {
            return declaration.BorderLeft2;
        }

        internal void SetSubject(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderLeft2 = value;
        }

        internal void SetTopic(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderTopColor2 = value;
        }

        internal void BindCategory(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436234)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetCategory, Instance.SetCategory);
        }

        internal string GetCategory(ICssStyleDeclaration declaration)
        {
            return declaration.BorderRightColor2;
        }

        internal void SetCategory(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderRightColor2 = value;
        }

        internal void BindKey(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436243)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderBottomColor2, Instance.SetKey);
        }

        internal void SetKey(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderBottomColor2 = value;
        }

        internal void BindReference(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436283)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderLeftColor2, Instance.SetReference);
        }

        internal void SetReference(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderLeftColor2 = value;
        }

        internal void BindLocation(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436417)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderTopStyle2, Instance.SetLocation);
        }

        internal void SetLocation(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderTopStyle2 = value;
        }

        internal void BindIdentifier(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436460)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderRightStyle2, Instance.SetIdentifier);
        }

        internal void SetIdentifier(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderRightStyle2 = value;
        }

        internal void BindSource(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436469)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(declaration => declaration.BorderBottomStyle2, Instance.SetSource);
        }

        internal void SetSource(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderBottomStyle2 = value;
        }

        internal void BindVersion(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436381)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetVersion, Instance.SetVersion);
        }

        internal string GetVersion(ICssStyleDeclaration declaration)
        {
            return declaration.BorderLeftStyle2;
        }

        internal void SetVersion(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderLeftStyle2 = value;
        }

        internal void BindPriority(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580436395)).WithValue(MessageSchema.StringColumn);
            property.WithAccessors<ICssStyleDeclaration, string>(Instance.GetPriority, Instance.SetPriority);
        }

        internal string GetPriority(ICssStyleDeclaration declaration)
        {
            return declaration.BorderTopWidth2;
        }

        internal void SetPriority(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderTopWidth2 = value;
        }

        internal string GetStatus(ICssStyleDeclaration declaration)
        {
            return declaration.BorderRightWidth2;
        }

        internal void SetStatus(ICssStyleDeclaration declaration, string value)
        {
            declaration.BorderRightWidth2 = value;
        }
    }
}
