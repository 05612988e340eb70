                /*
                 * Models a container node that reads its id, title, visibility and canvas from a
                 * style scope, and collects child nodes for rendering. It keeps the last tab
                 * element added and any nested container nodes as children, and exposes them
                 * through plain getters. LoadStyles must run before the getters return populated
                 * values; until then the id, title and canvas are null and visibility is true.
                 * ApplyAttribute reacts to one attribute key by calling visit actions that depend
                 * on whether a tab is attached, and Validate reports when none is.
                 */
                using System.Collections.Generic;

                internal sealed class ContainerNode5 : ElementBase4, IRenderTarget
                {
                    /// <summary>
                    /// Set by AddChild, where a later tab element replaces an earlier one; null
                    /// means no tab, which decides the branches in ApplyAttribute, Validate and
                    /// GetParentName.
                    /// </summary>
                    private TabElement _tabRef;
                    private LineInfo _canvas;
                    private string _id;
                    private string _title;
                    private readonly List<ContainerNode5> _children = new List<ContainerNode5>();
                    private bool _isVisible = true;

                    public ContainerNode5(Context owner)
                        : base(owner)
                    {
                    }

                    public override void LoadStyles(ChainedScope scope)
                    {
                        _canvas = LineInfo.FromScope(scope);
                        _title = scope.Lookup(94).GetText();
                        _id = scope.Lookup(128).GetText();
                        _isVisible = scope.Lookup(234).GetCode() == 130;
                        // A non-empty id takes precedence: the title is dropped, so GetTitle
                        // returns null, and no content is set or reset through the action handler.
                        if (!string.IsNullOrEmpty(_id))
                        {
                            _title = null;
                        }
                        else
                        {
                            // With no id, an empty or missing title resets the content key to
                            // ContentDefault, while a non-empty title calls SetContent with the
                            // content key, a fixed table string and the display key; the title
                            // text itself is not passed.
                            if (string.IsNullOrEmpty(_title))
                                GetActionHandler().ResetContent(this, GetContentKey(), ContentDefault);
                            else
                                GetActionHandler().SetContent(this, GetContentKey(), StringTable5.Lookup(-844702810), GetDisplayKey());
                        }
                    }

                    internal override void ApplyAttribute(IRange builder, string key, string value)
                    {
                        // Only one attribute key is handled and any other key is ignored; for that
                        // key, one value triggers a visit only when a tab is attached, another
                        // only when none is, and every other value is passed on to ActionVisitTab.
                        if (StringTable5.Lookup(-844714396).Equals(key))
                        {
                            if (value.Equals(StringTable5.Lookup(-844700638)))
                            {
                                if (_tabRef != null)
                                    ActionVisitFirst(builder, StringTable5.Lookup(-843831485));
                            }
                            else if (value.Equals(StringTable5.Lookup(-844700655)))
                            {
                                if (_tabRef == null)
                                    ActionVisitFirstWith(builder, StringTable5.Lookup(-843831485), StringTable5.Lookup(-843831461));
                            }

                            else
                            {
                                ActionVisitTab(builder, key, value);
                            }
                        }
                    }

                    internal override void Validate()
                    {
                        if (_tabRef == null)
                            ActionVisitDefault(StringTable5.Lookup(-843831447));
                    }

                    internal override void AddChild(Context handler)
                    {
                        // Children of any other type are ignored.
                        if (handler is TabElement)
                            _tabRef = handler as TabElement;
                        else if (handler is ContainerNode5) 
                            _children.Add(handler as ContainerNode5);
                    }

                    public LineInfo Canvas()
                    {
                        return _canvas;
                    }

                    public string GetParentName()
                    {
                        if (_tabRef != null)
                            return _tabRef.GetName();

                        return string.Empty;
                    }

                    public string GetId()
                    {
                        return _id;
                    }

                    public string GetTitle()
                    {
                        return _title;
                    }

                    public bool IsVisible()
                    {
                        return _isVisible;
                    }

                    /// <summary>
                    /// Returns the live list, so a caller that modifies it changes this node's
                    /// children.
                    /// </summary>
                    public List<ContainerNode5> GetChildren()
                    {
                        return _children;
                    }

                    public override string KindName()
                    {
                        // Returns the same table string that ApplyAttribute compares as its second
                        // recognized value.
                        return StringTable5.Lookup(-844700655);
                    }

                    public override int KindCode()
                    {
                        return 6;
                    }
                }
