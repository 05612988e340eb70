/*
 * Wraps a TreeNode in a lazily read node list. WrapSequence pairs the node with a codec and a
 * factory that builds a Subscription from them. Each enumerator creates its own subscription on
 * its first MoveNext and pulls nodes from it until one comes back null. Count and ElementAt both
 * walk a fresh enumerator from the start, so each call costs a full read and opens a new
 * subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class Resolver2
{
    public NodeList3 WrapSequence(TreeNode text)
    {
        var codec = new wfo(text);
        var holder = new DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>>(
            text, codec, (node, reader) => new Subscription(node, reader));

        using (Bindings.SubscriptionFactory.Subscribe(holder))
            return new LazySequence(holder);
    }
    
    private sealed class LazySequence : NodeList3
    {
        readonly DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> holder;
        public LazySequence(DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> holder)
        {
            this.holder = holder;
        }
        public override int Count
        {
            get
            {
                // Counts by reading every node through a new enumerator.
                int count = 0;
                using (var enumerator = this.GetEnumerator())
                    while (enumerator.MoveNext())
                        ++count;
                return count;
            }
        }
        public override IEnumerator<TreeNode> GetEnumerator()
        {
            return new LazySequenceEnumerator(this.holder);
        }
        
        public override TreeNode ElementAt(int index)
        {
            // Example: index 2 runs MoveNext three times and returns the third node; an index past
            // the end returns null, and a negative index returns the initial null Current.
            int i = 0;
            using (var enumerator = this.GetEnumerator())
            {
                while (i <= index && enumerator.MoveNext())
                    ++i;
                return enumerator.Current;
            }
        }

        internal sealed class LazySequenceEnumerator : IEnumerator<TreeNode>
        {
            private readonly DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> holder;

            private Subscription subscription;

            private TreeNode current;
            
            public LazySequenceEnumerator(DelegateHolder<TreeNode, Codec2, Func<TreeNode, Codec2, Subscription>> holder)
            {
                this.holder = holder;
            }
            
            /// <summary>
            /// Created on first use by invoking the holder's factory with its node and codec, then
            /// reused until Release.
            /// </summary>
            private Subscription GetSubscription()
            {
                if (this.subscription == null)
                {
                    var created = this.holder.cmmz().Invoke(this.holder.cmmv(), this.holder.cmmx());
                    this.subscription = created;
                }
                return this.subscription;
            }

            public TreeNode Current => this.current;
            
            private void SetCurrent(TreeNode value)
            {
                this.current = value;
            }
            
            object IEnumerator.Current => this.Current;

            public void Dispose()
            {
                Release();
            }

            /// <summary>
            /// The end is signalled by a null node, which also becomes Current.
            /// </summary>
            public bool MoveNext()
            {
                this.SetCurrent(this.GetSubscription().fnsn());
                return this.Current != null;
            }

            /// <summary>
            /// Disposes the subscription so the next MoveNext starts a new one; Current keeps its
            /// last value until then.
            /// </summary>
            public void Reset()
            {
                this.Release();
            }
            
            /// <summary>
            /// A second call finds no subscription and does nothing.
            /// </summary>
            private void Release()
            {
                if (this.subscription != null)
                {
                    this.subscription.Dispose();
                    this.subscription = null;
                }
            }
        }
    }
}
