/*
 * A sealed AttributeValue2 variant: its node chain is one new FlagSetting, its label and emitted
 * code both use 178, and visiting does nothing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemProvider4 : AttributeValue2
    {
        public override IList<IByteBuffer> GetNodeChain()
        {
            // A new list and FlagSetting are built on each call, so callers never share the
            // returned chain.
            IList<IByteBuffer> list = new List<IByteBuffer>(1);
            FlagSetting item = new FlagSetting();
            list.Add(item);
            return list;
        }

        [SpecialName]
        public override string Label()
        {
            return AttributeValue2.ToHexString(178);
        }

        public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
        {
            emitter.godk(178);
        }

        protected internal override void VisitNode(Attribute3 attribute)
        {
        }
    }
