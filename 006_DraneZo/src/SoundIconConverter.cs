/// <summary>
/// Converts between SoundIcon values and two fixed strings. Format accepts only Speaker and Mic and
/// throws NotSupportedException for any other value. Parse is more lenient: any text other than the
/// two known strings, including null, yields Speaker.
/// </summary>
internal sealed class SoundIconConverter {
    public static string Format(DraneZo.Annotations.SoundIcon icon) {
        if (icon == DraneZo.Annotations.SoundIcon.Speaker) {
            return StringDecoder2.GetString(1581164112);
        }
        if (icon == DraneZo.Annotations.SoundIcon.Mic) {
            return StringDecoder2.GetString(1581164134);
        }
        throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
    }

    public static DraneZo.Annotations.SoundIcon Parse(string text) {
        if (text == StringDecoder2.GetString(1581164112)) {
            return DraneZo.Annotations.SoundIcon.Speaker;
        }
        if (text == StringDecoder2.GetString(1581164134)) {
            return DraneZo.Annotations.SoundIcon.Mic;
        }
        return DraneZo.Annotations.SoundIcon.Speaker;
    }
}
