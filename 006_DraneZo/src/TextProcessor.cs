/// <summary>
/// Handler that sets gicf flags and writes entries through gicg. Transform and Process both return
/// the text unchanged.
/// </summary>
sealed class TextProcessor : ydi {
    internal override string Transform(string name, string text) {
        gicf().__na9bbe09b44c31cf34bdbe67c(true);
        gicf().__n12108b97b8bb3fc09fd38f9e(true);
        // The formatted value is 0.7 times __n5e6a3e2f0f3b5ea73cf7d914(), so a value of 20 gives
        // 14.
        gicg().__n2dae82bd903ffb7969358525(string.Format(StringTable.bcuv(517162978), 0.7 * gicf().__n5e6a3e2f0f3b5ea73cf7d914()), string.Empty);
        gicg().__n2dae82bd903ffb7969358525(StringTable.bcuv(517114200), string.Empty);
        return text;
    }
    internal override string Process(string text) {
        if (gicf().__nb9c1ccdb2873c13b81d40a11()) {
            gicf().__na9bbe09b44c31cf34bdbe67c(true);
            gicf().__n70aaa15666602eff6a436567(new abac(new TextContext(gicf()).gsww()));
        }
        gicf().__na5322ada947a2c60a31d4c92(true);
        gicf().__n0711830635a0954eeb94cfed();
        // Clears the flag that Transform set to true, then writes the same 0.7-scaled entry again.
        gicf().__n12108b97b8bb3fc09fd38f9e(false);
        gicg().__n2dae82bd903ffb7969358525(string.Format(StringTable.bcuv(517162978), 0.7 * gicf().__n5e6a3e2f0f3b5ea73cf7d914()), string.Empty);
        return text;
    }
    internal override void __ne1bead18b124dfa42df5aeca(System.Collections.Generic.Dictionary<string, ydi> handlers) {
        // Dictionary.Add throws ArgumentException if this key is already registered.
        handlers.Add(StringTable.bcuv(517114291), this);
    }
}
