/*
 * Builds a tree from a token stream with one token of lookahead: state holds the kind of the
 * current token, set in the constructor and advanced with bedv once a token is used, and bedt
 * gives its text. Kind 1 opens a sequence and 2 closes it, 3 is a name, 4 an optional value after
 * it, 5 starts a label that must continue with 3 and then 6, and 7 yields an error node.
 * ReadSequence recurses for nested sequences and uses ReadItem for other entries, attaching
 * children through treeBuilder. A null from any step is passed up through every caller, with no
 * recovery.
 */
using System;

        internal sealed class TokenTreeReader {

        protected TokenReader tokenSource;
        protected int state;
        protected NodeFactory6 nodeFactory;
        protected ITreeNodeOps treeBuilder;

            public TokenTreeReader(TokenReader lexer, NodeFactory6 table, ITreeNodeOps builder)
            {
            this.tokenSource = lexer;
                this.nodeFactory = table;
                this.treeBuilder = builder;
            this.state = lexer.bedv();
            }

            /// <summary>
            /// Kind 1 reads a sequence; kind 3 reads one item that must leave state at -1, so any
            /// trailing token gives null.
            /// </summary>
            public object ReadValue()
            {
                if (this.state == 1)
                {
                    return this.ReadSequence();
                }
                else if (this.state == 3)
                {
                    object obj3 = this.ReadItem();
                    if (this.state != -1)
                    {
                        return null;
                    }
                    return obj3;
                }
                else
                {
                    return null;
                }
            }
            
            public Checkpoint ReadSequence()
            {
                if (this.state != 1)
                {
                    return null;
                }
                // The first entry must be an item: ReadItem returns null on kind 1, so a sequence
                // that opens with a nested sequence gives null.
                this.state = this.tokenSource.bedv();
                Checkpoint pw = this.ReadItem();
                if (pw == null)
                {
                    return null;
                }
                // Entries continue while the current kind can start one; anything else must be the
                // closing kind 2, which is consumed before returning.
                while (this.state == 1 || this.state == 3 || this.state == 5 || this.state == 7)
                {
                    if (this.state == 1)
                    {
                        Checkpoint pwInternal = this.ReadSequence();
                        if (pwInternal == null)
                        {
                            return null;
                        }
                        this.treeBuilder.__n068ce42eb515c4377cb92e90(pw, pwInternal);
                    }
                    else
                    {
                        Checkpoint pwInternal = this.ReadItem();
                        if (pwInternal == null)
                        {
                            return null;
                        }
                        this.treeBuilder.__n068ce42eb515c4377cb92e90(pw, pwInternal);
                    }
                }
                if (this.state != 2)
                {
                    return null;
                }
                this.state = this.tokenSource.bedv();
                return pw;
            }

    /// <summary>
    /// An optional label (5, name, 6) is read first and applied to the node that follows.
    /// </summary>
    public Checkpoint ReadItem()
            {
                string s = null;
                if (this.state == 5)
                {
                    this.state = this.tokenSource.bedv();
                    if (this.state != 3)
                    {
                        return null;
                    }
                    s = this.tokenSource.bedt.ToString();
                    this.state = this.tokenSource.bedv();
                    if (this.state != 6)
                    {
                        return null;
                    }
                    this.state = this.tokenSource.bedv();
                }
                // Kind 7 gives an error node at a fixed location, carrying the label if one was
                // read.
                if (this.state == 7)
                {
                    this.state = this.tokenSource.bedv();
                    ILayoutSettings location = new SourceLocation(0, StringTable5.Lookup(-844757322));
                    NodeFactory6.LeafNode errorNode = new NodeFactory6.ErrorNode(location);
                    if (s != null)
                    {
                        errorNode.fske = s;
                    }
                    return errorNode;
                }
                if (this.state != 3)
                {
                    return null;
                }
                string s2 = this.tokenSource.bedt.ToString();
                this.state = this.tokenSource.bedv();
                // This fixed name returns treeBuilder's node directly, dropping any label, and a
                // value token after it is left unread.
                if (s2.Equals(StringTable5.Lookup(-844751866)))
                {
                    return this.treeBuilder.__n6ba300ef2b60d61a93168e75();
                }
                string s3 = s2;
                string value = null;
                // A value token replaces the name as the node's text, while the factory lookup
                // below still uses the name.
                if (this.state == 4)
                {
                    value = this.tokenSource.bedt.ToString();
                    s3 = value;
                    this.state = this.tokenSource.bedv();
                }
                // fsjs returning 0 means the name is unknown, and the item fails.
                int value2 = this.nodeFactory.fsjs(s2);
                if (value2 == 0)
                {
                    return null;
                }
                Checkpoint node = this.treeBuilder.__n46ce73405cce94e00d9358c9(value2, s3);
                // The exact-type check skips subclasses of LeafNode, so they get neither the label
                // nor fskf.
                if (s != null && node.GetType() == typeof(NodeFactory6.LeafNode))
                {
                    ((NodeFactory6.LeafNode)node).fske = s;
                }
                if (value != null && node.GetType() == typeof(NodeFactory6.LeafNode))
                {
                    ((NodeFactory6.LeafNode)node).fskf = true;
                }
                return node;
            }
    }
