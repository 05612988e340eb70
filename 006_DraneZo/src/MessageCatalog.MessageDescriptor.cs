/*
 * Defines five frozen message descriptors, all created in the static constructor. Three of them
 * (Message2, Message3 and Message4) receive one name/value annotation in the private constructor
 * before freezing. The other two are frozen with no annotations.
 */
using System;

internal sealed partial class MessageCatalog : ElementBase, IDescribable, IAnnotatable, IMarkable {
    public sealed class MessageDescriptor : EnumerationBase {
        public static readonly MessageCatalog.MessageDescriptor Message1;
        public static readonly MessageCatalog.MessageDescriptor Message2;
        public static readonly MessageCatalog.MessageDescriptor Message3;
        public static readonly MessageCatalog.MessageDescriptor Message4;
        public static readonly MessageCatalog.MessageDescriptor Message5;
        /// <summary>
        /// The base constructor starts with an empty annotation array. annotated defaults to true,
        /// so only an explicit false skips the extra annotation, and Freeze runs last in both
        /// cases.
        /// </summary>
        private MessageDescriptor(string name, bool annotated = true) : base(name, Array.Empty<Annotation>())
        {
            bool flag = annotated;
            if (flag)
            {
                this.AddAnnotations(new Annotation[]
                {
                        new NamedValue(StringTable.Get(-530984131), new StringValue(StringTable.Get(-530987173)))
                });
            }
            this.Freeze();
        }
        /// <summary>
        /// Runs once, before the first use of any descriptor, and builds them in order.
        /// </summary>
        static MessageDescriptor()  {
            Message1 = new MessageCatalog.MessageDescriptor(StringTable.Get(-530983943), false);
            Message2 = new MessageCatalog.MessageDescriptor(StringTable.Get(-530983957), true);
            Message3 = new MessageCatalog.MessageDescriptor(StringTable.Get(-530983969), true);
            Message4 = new MessageCatalog.MessageDescriptor(StringTable.Get(-530984013), true);
            Message5 = new MessageCatalog.MessageDescriptor(StringTable.Get(-530984024), false);
        }
    }
}
