using System.Collections.Generic;

/// <summary>
/// Maps values to labels.
/// </summary>
internal sealed class SecondLabelMap2 : EnumValueInterpreter<int>
{
    /// <summary>
    /// The text.
    /// </summary>
    private static readonly Dictionary<int, string> Text = new Dictionary<int, string>()
                                                                        {
                                                                            { 0, StringTable.GetTagName(-510310719) },
                                                                            { 1, StringTable.GetTagName(-510310708) }
                                                                        };
}
