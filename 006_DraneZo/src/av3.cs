using System;

internal abstract partial class EncodedContent
{
    /// <summary>
    /// UTF-8 encoded form of a string, produced on demand each time bytes are requested.
    /// </summary>
    private sealed class Utf8Content : EncodedContent
    {
        private string text;

        public override byte[] ToBytes()
        {
            // Encodes the whole string every call, so the returned array is fresh and callers may
            // change it freely.
            return System.Text.Encoding.UTF8.GetBytes(this.text);
        }
    }
}

internal abstract class ErrorCatalog : CatalogBase
{
    public sealed partial class ErrorCode : global::ErrorDetail
    {
        public static readonly ErrorCode Primary = new ErrorCode(new ErrorText(StringResources.GetString(-1076396838)));
        public static readonly ErrorCode Secondary = new ErrorCode(new ErrorText(StringResources.GetString(-1076396854)));
    }

    public sealed partial class ErrorDetail : ErrorDefinition
    {
        private static readonly string[] Keys = new string[] { StringResources.GetString(-1076396755) };

        /// <summary>
        /// Frozen once at type initialization, so this shared default is not meant to gain
        /// attributes later.
        /// </summary>
        public static readonly ErrorDetail Default = (ErrorDetail)new ErrorDetail(StringResources.GetString(-1076396801), Array.Empty<IAttribute>()).Freeze();

        /// <summary>
        /// Each call builds a new detail wrapping the given code; the result is not frozen here.
        /// </summary>
        public static ErrorDetail CreateWarning(ErrorCode code)
        {
            return new ErrorDetail(StringResources.GetString(-1076396822), new IAttribute[] { code });
        }

        /// <summary>
        /// Same shape as CreateWarning but under a different name, so the two differ only by that
        /// name.
        /// </summary>
        public static ErrorDetail CreateError(ErrorCode code)
        {
            return new ErrorDetail(StringResources.GetString(-1076396914), new IAttribute[] { code });
        }
    }
}

internal sealed partial class ReportFormats : CatalogBase, IDescribable, IIdentified, IExportable
{
    public sealed class ReportOption : ErrorDefinition
    {
        /// <summary>
        /// Attributes must be added before Freeze, so the tag step has to stay ahead of it.
        /// </summary>
        private ReportOption(string name, bool tagged = true) : base(name, Array.Empty<IAttribute>())
        {
            if (tagged)
            {
                AddAttributes(new IAttribute[] { Tags.Standard });
            }
            Freeze();
        }

        public static readonly ReportOption OptionOne = new ReportOption(StringResources.GetString(-1076399852), true);
        public static readonly ReportOption OptionTwo = new ReportOption(StringResources.GetString(-1076399845), true);
        public static readonly ReportOption OptionThree = new ReportOption(StringResources.GetString(-1076399824), true);
        public static readonly ReportOption OptionFour = new ReportOption(StringResources.GetString(-1076399837), true);
        public static readonly ReportOption OptionFive = new ReportOption(StringResources.GetString(-1076399905), true);
        public static readonly ReportOption OptionSix = new ReportOption(StringResources.GetString(-1076399927), true);
        public static readonly ReportOption OptionSeven = new ReportOption(StringResources.GetString(-1076399877), true);
        public static readonly ReportOption OptionEight = new ReportOption(StringResources.GetString(-1076399970), true);
        public static readonly ReportOption OptionNine = new ReportOption(StringResources.GetString(-1076399945), true);
        public static readonly ReportOption OptionTen = new ReportOption(StringResources.GetString(-1076399959), true);
        public static readonly ReportOption OptionEleven = new ReportOption(StringResources.GetString(-1076400063), true);
        public static readonly ReportOption OptionTwelve = new ReportOption(StringResources.GetString(-1076400016), true);
        public static readonly ReportOption OptionThirteen = new ReportOption(StringResources.GetString(-1076400020), true);
        /// <summary>
        /// The only option built untagged, so it carries no standard tag.
        /// </summary>
        public static readonly ReportOption OptionFourteen = new ReportOption(StringResources.GetString(-1076399645), false);
    }
}

internal sealed class MessagingConstants
{
    internal static class Queues
    {
        public static readonly QueueName QueueOne = new QueueName(StringResources.GetString(-1077149573));
        public static readonly QueueName QueueTwo = new QueueName(StringResources.GetString(-1077149665));
        public static readonly QueueName QueueThree = new QueueName(StringResources.GetString(-1077149645));
    }
}

internal sealed partial class OrderRequest : Worker
{
    internal sealed partial class OrderBuilder : CommandBase
    {
        public static OrderBuilder Create(Session session, Cursor cursor)
        {
            return new OrderBuilder(session, cursor);
        }

        /// <summary>
        /// Builds the request from the session captured at creation, not from anything in the
        /// context.
        /// </summary>
        protected override WorkItem Build(Context context)
        {
            return new OrderRequest(GetSession(), context);
        }

        /// <summary>
        /// Fields sit at fixed byte offsets: width is four bytes at 0, the next fields two bytes
        /// each from 4 to 22, then limit and timeout at 32 and 34.
        /// </summary>
        public void SetWidth(int value)
        {
            GetCursor().WriteInt32(0, value);
        }

        public void SetHeight(int value)
        {
            GetCursor().WriteInt16(4, value);
        }

        public void SetDepth(int value)
        {
            GetCursor().WriteInt16(6, value);
        }

        public void SetMargin(int value)
        {
            GetCursor().WriteInt16(8, value);
        }

        public void SetPadding(int value)
        {
            // Written unsigned, unlike the signed neighbours at 8 and 12, so negative values here
            // do not mean the same thing.
            GetCursor().WriteUInt16(10, value);
        }

        public void SetBorder(int value)
        {
            GetCursor().WriteInt16(12, value);
        }

        public void SetOffset(int value)
        {
            GetCursor().WriteInt16(14, value);
        }

        public void SetScale(int value)
        {
            GetCursor().WriteInt16(16, value);
        }

        public void SetRotation(int value)
        {
            GetCursor().WriteUInt16(18, value);
        }

        public void SetOpacity(int value)
        {
            GetCursor().WriteUInt16(20, value);
        }

        public void SetSpacing(int value)
        {
            GetCursor().WriteUInt16(22, value);
        }

        /// <summary>
        /// Offset jumps from 22 to 32, so bytes 24 to 31 are never written by this builder.
        /// </summary>
        public void SetLimit(int value)
        {
            GetCursor().WriteUInt16(32, value);
        }

        public void SetTimeout(int value)
        {
            GetCursor().WriteUInt16(34, value);
        }
    }
}
