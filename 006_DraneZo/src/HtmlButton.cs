                using System;
                using System.Runtime.InteropServices;

                /// <summary>
                /// Script-visible model of an HTML button. Each property maps to the DOM name given
                /// in its DomName attribute.
                /// </summary>
                [ComVisible(true)]
                [Scriptable]
                [DomName("HTMLButtonElement")]
                [Priority(PriorityLevel.Internal)]
                internal sealed class HtmlButton : HtmlElement
                {
                    private ElementRef2 _elementRef;

                    /// <summary>
                    /// Keystroke that should be used to move the caret (text cursor) to the control.
                    /// </summary>
                    /// <value>The access key.</value>
                    [DomName("accessKey")]
                    public string AccessKey
                    {
                        get
                        {
                            // string.Empty is passed as the fallback, so a missing access key
                            // reads as an empty string rather than null.
                            return GetStyleValue(AttributeNames.Html.AccessKey, string.Empty);
                        }

                        set
                        {
                            SetStyleValue(AttributeNames.Html.AccessKey, value);
                        }
                    }

                    /// <summary>
                    /// Gets or sets a value that indicates whether the control is disabled.
                    /// </summary>
                    /// <value><b>true</b> if disabled; otherwise, <b>false</b>.</value>
                    [DomName("disabled")]
                    public bool Disabled
                    {
                        get
                        {
                            // Only the presence of the attribute counts: any value, even an empty
                            // one, reads as true.
                            return AttributeAccessor.HasAttribute(this, AttributeNames.Html.Disabled);
                        }
                        set
                        {
                            // SetFlag receives the boolean, so setting false goes through the same
                            // call as setting true.
                            AttributeAccessor.SetFlag(this, AttributeNames.Html.Disabled, value);
                        }
                    }

                    /// <summary>
                    /// Gets or sets a unique name for the control.
                    /// </summary>
                    /// <value>The name.</value>
                    [DomName("name")]
                    public string Name
                    {
                        get
                        {
                            // A missing name reads as string.Empty.
                            return GetStyleValue(AttributeNames.Html.Name, string.Empty);
                        }
                        set
                        {
                            SetStyleValue(AttributeNames.Html.Name, value);
                        }
                    }

                    /// <summary>
                    /// There is no getter, so scripts can assign the tab index but cannot read it
                    /// through this property.
                    /// </summary>
                    [DomName("tabIndex")]
                    public int TabIndex
                    {
                        set
                        {
                            // The int is passed to SetStyleValue as is, with no range check here.
                            SetStyleValue(AttributeNames.Html.TabIndex, value);
                        }
                    }

                    /// <summary>
                    /// Gets or sets the type of the control.
                    /// </summary>
                    /// <value>The type of the control.</value>
                    [DomName("type")]
                    public string Type
                    {
                        get
                        {
                            // A missing type reads as string.Empty; no default control type is
                            // supplied here.
                            return GetStyleValue(AttributeNames.Html.Type, String.Empty);
                        }
                        set
                        {
                            SetStyleValue(AttributeNames.Html.Type, value);
                        }
                    }

                    /// <summary>
                    /// Gets or sets the value of the control.
                    /// </summary>
                    /// <value>The value.</value>
                    [DomName("value")]
                    public string Value
                    {
                        get
                        {
                            // A missing value reads as string.Empty.
                            return GetStyleValue(AttributeNames.Html.Value, String.Empty);
                        }
                        set
                        {
                            SetStyleValue(AttributeNames.Html.Value, value);
                        }
                    }
                }
