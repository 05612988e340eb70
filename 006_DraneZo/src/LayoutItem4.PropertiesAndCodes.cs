                /*
                 * Part of a layout item that holds its weight, two code index tables, owner, style
                 * and read-only flag behind getters, and converts integer codes into LayoutKind
                 * values.
                 */
                using System;

                internal sealed partial class LayoutItem4 : SerializableBlock, ILayoutItem
                {
                    public static string GetDisplayName()
                    {
                        return StringTable5.Lookup(-844871329);
                    }
                    private float _weight;
                    protected bool readOnly;
                    private CodeIndexTable _primary;
                    private CodeIndexTable _secondary;
                    private LayoutOwner _owner;
                    private LayoutStyle _style;

                    public float GetWeight()
                    {
                        return _weight;
                    }

                    public CodeIndexTable GetPrimary()
                    {
                        return _primary;
                    }

                    public CodeIndexTable GetSecondary()
                    {
                        return _secondary;
                    }

                    public LayoutOwner GetOwner()
                    {
                        return _owner;
                    }

                    public bool IsReadOnly()
                    {
                        return readOnly;
                    }

                    /// <summary>
                    /// Accepts codes 0 through 4 inclusive and casts them directly, so code 2 gives
                    /// (LayoutKind)2; codes such as -1 or 5 throw ArgumentException with the code
                    /// formatted into a message taken from the string table.
                    /// </summary>
                    public static LayoutKind FromCode(int code)
                    {
                        if (code < 0 || code > 4)
                            throw new ArgumentException(string.Format(StringTable5.Lookup(-844786349), code));
                        return (LayoutKind)code;
                    }
                }
