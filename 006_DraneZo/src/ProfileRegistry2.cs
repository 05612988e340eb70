/*
 * Declares two enumeration-style types inside ProfileRegistry2: ProfileKind, with two static
 * instances, and FeatureSet, whose shared DefaultInstance is built once with eight named children
 * and then sealed. WithFeatures adds children to a set and returns that same set for chaining.
 * Clone7 builds a new set from an existing one through the copy constructor.
 */
using System.Text;

internal sealed partial class ProfileRegistry2 : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class ProfileKind : EnumBase
    {
        public static ProfileKind FirstKind = new ProfileKind(StringDecoder2.GetString(1581240095));

        public static ProfileKind SecondKind = new ProfileKind(StringDecoder2.GetString(1581240105));
    }

    public sealed partial class FeatureSet : EnumBase, ProfileRegistry2.mpw, Element3, INamed3
    {
        /// <summary>
        /// Built by CreateDefault when FeatureSet's static fields are initialized.
        /// </summary>
        public static FeatureSet DefaultInstance = CreateDefault();

        public FeatureSet WithFeatures(mpz[] features)
        {
            ErrorDetail[] children = default;
            // Relies on array covariance from mpz[] to ErrorDetail[]; the same array object is
            // passed on, not a copy.
            children = features;
            AddChildren(children);
            FeatureSet self = this;
            // Returns the receiver rather than a new set, so the call mutates this instance.
            return self;
        }

        public FeatureSet Clone7()
        {
            FeatureSet copy = new FeatureSet(this);
            return copy;
        }

        private static FeatureSet CreateDefault()
        {
            // The set's own name uses the same string id as the name of its sixth child.
            FeatureSet featureSet = new FeatureSet(StringDecoder2.GetString(1581236328));
            featureSet.AddChildren(
                new ErrorDetail[]
                {
                    new SerializableGroup(StringDecoder2.GetString(1581240122), new NodeClone(
                            StringDecoder2.GetString(1581240285)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581249345), new XmlWrapper(
                            StringDecoder2.GetString(1581240278)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581249391), new XmlWrapper(
                            StringDecoder2.GetString(1581240307)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581240239), new XmlWrapper(
                            StringDecoder2.GetString(1581240251)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581239898), new XmlWrapper(
                            StringDecoder2.GetString(1581239911)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581236328), new XmlWrapper(
                            StringDecoder2.GetString(1581239811)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581237855), new XmlWrapper(
                            StringDecoder2.GetString(1581239843)
                    )),
                    new NodeGroup3(StringDecoder2.GetString(1581240031), new XmlWrapper(
                            StringDecoder2.GetString(1581240047)
                    ))
                }
            );
            // Sealed only after all children are added; this is the last step before the instance
            // is shared.
            featureSet.Seal();
            FeatureSet result = featureSet;
            return result;
        }
    }
}
