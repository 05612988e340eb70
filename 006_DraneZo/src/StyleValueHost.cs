internal sealed partial class StyleValueHost : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class KeywordPreset : EnumBase
    {
        /// <summary>
        /// Five shared presets, each created once from a fixed string during KeywordPreset's static
        /// initialization, so every reader of a field gets the same instance. The fields are not
        /// readonly, so assigning one replaces the preset for all later readers.
        /// </summary>
        public static StyleValueHost.KeywordPreset PresetOne = new StyleValueHost.KeywordPreset(StringDecoder2.GetString(1581247410));

        public static StyleValueHost.KeywordPreset PresetTwo = new StyleValueHost.KeywordPreset(StringDecoder2.GetString(1581239532));

        public static StyleValueHost.KeywordPreset PresetThree = new StyleValueHost.KeywordPreset(StringDecoder2.GetString(1581239436));

        public static StyleValueHost.KeywordPreset PresetFour = new StyleValueHost.KeywordPreset(StringDecoder2.GetString(1581239469));

        public static StyleValueHost.KeywordPreset PresetFive = new StyleValueHost.KeywordPreset(StringDecoder2.GetString(1581240138));
    }
}
