/*
 * Holds a named master reference for one element, reading the name from the PR_MASTER_REFERENCE
 * property and resolving it through a ResourceDictionaryNode in Initialize. A two-state flag lets
 * the reference be handed out once per cycle: the getter returns it only when idle and marks it
 * served, and IsReady or Reset puts the flag back to idle.
 */
using System;

namespace DraneZo
{
    internal sealed class MasterReferenceElement : ElementBase4, IGroupController
    {
        private static int stateIdle = 0;
        private static int stateServed = 1;
        private string masterName;
        private MasterReference masterReference;
        private int state;

        public MasterReferenceElement(Context doc) : base(doc)
        {
            state = stateIdle;
        }

        /// <summary>
        /// Must run before Initialize, which looks up masterName; an empty or missing name goes to
        /// bpcp with a message.
        /// </summary>
        public override void __n19edaee0f04be08430b5e527(ChainedScope dict)
        {
            masterName = dict.Lookup(PropertyId.PR_MASTER_REFERENCE).__n98cb7c69fdf47356fbd786d7();
            if (string.IsNullOrEmpty(masterName))
                bpcp(StringTable5.Lookup(-844729603));
        }

        internal override void AcceptVisitor()
        {
            ((ViewState2)bpca).bwty(this);
        }

        internal override void ProcessAttribute(IRange kw, string name, string value)
        {
            if (StringTable5.Lookup(-844714396).Equals(name))
                bpcn(kw, name, value);
        }

        /// <summary>
        /// Ignores its arguments. The first call after construction, Reset or a true IsReady
        /// returns masterReference; later calls return null.
        /// </summary>
        public MasterReference __n1accc09d2d533e0c4ec71c0e(bool inherit, bool filter, bool inclAnnot, bool inclParent)
        {
            if (state == stateIdle)
            {
                state = stateServed;
                return masterReference;
            }

            return null;
        }

        public void Reset()
        {
            state = stateIdle;
        }

        /// <summary>
        /// Returns true only when the reference has been served, and rearms the flag as a side
        /// effect, so an immediate second call returns false.
        /// </summary>
        public bool IsReady()
        {
            if (state == stateIdle)
                return false;
            state = stateIdle;
            return true;
        }

        public bool IsActive()
        {
            return false;
        }

        public bool IsEnabled()
        {
            return false;
        }

        public override string GetTypeName()
        {
            return StringTable5.Lookup(-844729648);
        }

        public override int GetKind()
        {
            return 69;
        }

        public void Initialize(ResourceDictionaryNode a)
        {
            masterReference = a.GetPage(masterName);
            if (masterReference == null)
                ServiceResolver2.ResolveService(bpcf().fbql()).__n4850813ef13d0c68083556d6(this, bpca.bpcv(), masterName, bpce());
        }

        /// <summary>
        /// Entries that are not ResourceItem2 are cast to EndTagToken, and masterReference is
        /// dereferenced, so this expects Initialize to have found a page. Returns true at the first
        /// match.
        /// </summary>
        public bool Validate(System.Collections.Generic.Dictionary<string, ElementBase4> fields)
        {
            foreach (ElementBase4 w in fields.Values)
            {
                if (w is ResourceItem2)
                    continue;
                if (masterReference.edro(58).bywn().Equals(((EndTagToken)w).bxkl()))
                    return true;
            }

            return false;
        }

        public bool IsValid()
        {
            return false;
        }

        public bool __n47a5196bebd1d0da70e0b250()
        {
            return true;
        }
    }
}
