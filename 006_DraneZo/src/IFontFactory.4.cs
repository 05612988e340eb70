/// <summary>
/// Creates yxq fonts by name, style and embed choice, by style alone, or with defaults.
/// </summary>
internal interface IFontFactory {
  yxq CreateFont(string name, System.Drawing.FontStyle style, bool embed);
  yxq CreateStyledFont(System.Drawing.FontStyle style);
  yxq CreateDefaultFont();
}
