                /*
                 * Describes a style catalog with no sheets and two rules: one built from the
                 * current WftnValue through NameValuePair2.Describe, and one wrapping a boolean
                 * text setting.
                 */
                using System.Collections.Generic;
                using System.ComponentModel;

                internal sealed class SelectionOptionsProvider : IStyleCatalog {

                    /// <summary>
                    /// Each member carries a Description attribute with its text form, and the
                    /// values run from 0 to 4.
                    /// </summary>
                    internal enum WftnValue 
                    {
                        [Description("normal")]
                        Normal = 0x00000000,

                        [Description("separator")]
                        Separator = 0x00000001,

                        [Description("continuationSeparator")]
                        Continuation_separator = 0x00000002,

                        [Description("continuationNotice")]
                        Continuation_notice = 0x00000003,

                        [Description("null value")]
                        NullValue = 0x00000004
                    }
                    
                    /// <summary>
                    /// Starts at NullValue, so GetRules describes that member unless the type is
                    /// changed.
                    /// </summary>
                    private WftnValue m_type = WftnValue.NullValue;
                    private BoolSetting textAttribute;

                    public NameValuePair2[] GetSheets()
                    {
                        // Always an empty array; the catalog exposes rules only.
                        return new NameValuePair2[]{
                                                          };
                    }
                    public ChildNode2[] GetRules()
                    {
                        var result = new List<ChildNode2>
                                         {
                                             new ChildNode2(StringTable5.Lookup(-844747364), NameValuePair2.Describe<WftnValue>(m_type)),
                                             new ChildNode2(StringTable5.Lookup(-844725038), (IStyleCatalog)textAttribute)
                                         };
                        return result.ToArray();
                    }
                }
