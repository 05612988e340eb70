/*
 * Holds seven numeric text-format settings, each starting at the sentinel -10, meaning unset.
 * Parse reads id/value pairs into fields by ids 1 to 7, Serialize writes the set fields back under
 * the same ids, and Accept pushes them to the writer's text format. The bold and wide flags are
 * kept loosely in step with category and level.
 */
using System.Text;

internal abstract class SettingsBase : NumberFormatterBase
{
    private bool bold;
    private bool wide;
    /// <summary>
    /// -10 marks a field as unset: Serialize skips any field still holding it, and Accept's range
    /// checks exclude it.
    /// </summary>
    private float limit = -10f;
    private float width = -10f;
    private int version = -10;
    private int mode = -10;
    private int category = -10;
    private int level = -10;
    private int priority = -10;
    public abstract override string GetKey();
    public abstract bool IsAntialias();
    public virtual int GetMode() { return mode; }
    public virtual void SetMode(int a) { mode = a; }
    public virtual float GetWidth() { return width; }
    public virtual void SetWidth(float a) { width = a; }
    public virtual float GetLimit() { return limit; }
    public virtual void SetLimit(float a) { limit = a; }
    public virtual int GetVersion() { return version; }
    public virtual void SetVersion(int a) { version = a; }
    public virtual int GetCategory() { return category; }
    /// <summary>
    /// UpdateBold only switches bold on, when category becomes 1. Other values leave bold as it
    /// was.
    /// </summary>
    public virtual void SetCategory(int a) { category = a; UpdateBold(); }
    public virtual int GetLevel() { return level; }
    public virtual void SetLevel(int a) { level = a; UpdateWide(); }
    public virtual int GetPriority() { return priority; }
    public virtual void SetPriority(int a) { priority = a; }
    public virtual bool GetWide() { return wide; }
    /// <summary>
    /// SetWide and SetBold write level 3/0 and category 1/0 directly, without going through
    /// UpdateWide or UpdateBold.
    /// </summary>
    public virtual void SetWide(bool a) { wide = a; if (wide) level = 3; else level = 0; }
    public virtual bool GetBold() { return bold; }
    public virtual void SetBold(bool a) { bold = a; if (bold) category = 1; else category = 0; }
    
    public override int Parse(string a) {
        // The first two characters are skipped, and the rest is read as alternating dimension-id
        // and value tokens. The id is parsed as an int and the value as a float with
        // FormatProvider. The method returns 0 whatever the content.
        if (a.Length > 2) {
            Tokenizer tokenizer = new Tokenizer(a.Substring(2), StringDecoder2.GetString(1581196342));
            while (tokenizer.HasNext()) {
                int num = int.Parse(tokenizer.NextToken());
                float num2 = float.Parse(tokenizer.NextToken(), FormatProvider);
                SetDimension(num, num2);
            }
        }
        return 0;
    }
    
    public override void Accept(IGraphicsContext3 context)
    {
        // num is a bit mask: 1 when limit is in 0 to 32767.998, 2 when bold or wide is set, 4 when
        // priority is in 0 to 65535. For example, bold with limit 12 and an unset priority gives
        // 3, which calls SetStyleAndSize.
        int num = 0;
        if (limit >= 0f && limit <= 32767.998f) {
            num++;
        }
        if (bold || wide) {
            num += 2;
        }
        if (priority >= 0 && priority <= 65535) {
            num += 4;
        }
        bool flag = true;
        // Mode 1 turns the enabled flag off. Every other mode, including unset, leaves it on, and
        // SetEnabled is called in all cases.
        if (mode == 1) {
            flag = false;
        }
        // Masks 5 and 7 go to SetAll, since both carry a usable limit alongside the color.
        if (num == 5 || num == 7) {
            context.GetWriter().GetTextFormat().SetAll(ColorConverter.GetString(priority), wide, bold, (int)limit, flag, IsAntialias());
        }
        else if (num == 6) {
            context.GetWriter().GetTextFormat().SetColor(ColorConverter.GetString(priority), IsAntialias());
            context.GetWriter().GetTextFormat().SetStyle(bold, wide, IsAntialias());
        }
        else if (num == 4) {
            context.GetWriter().GetTextFormat().SetColor(ColorConverter.GetString(priority), IsAntialias());
        }
        else if (num == 3) {
            context.GetWriter().GetTextFormat().SetStyleAndSize(bold, wide, limit, IsAntialias());
        }
        else if (num == 2) {
            context.GetWriter().GetTextFormat().SetStyle(bold, wide, IsAntialias());
        }
        else if (num == 1) {
            context.GetWriter().GetTextFormat().SetSize(limit, IsAntialias());
        }
        context.GetWriter().GetTextFormat().SetEnabled(flag, IsAntialias());
        // Width is applied only when it lies in 0.1 to 576 and limit is not strictly inside 0 to
        // 32767.998, so a set size suppresses it. A limit of exactly 0 allows both size and width.
        if (width >= 0.1f && width <= 576f && (limit <= 0f || limit >= 32767.998f)) {
            context.GetWriter().GetTextFormat().SetWidth(width, IsAntialias());
        }
        // An unset level (-10) fails this check, so SetLevel is skipped.
        if (level >= -7 && level <= 7) {
            context.GetWriter().GetTextFormat().SetLevel(level, IsAntialias());
        }
    }
    
    public string Serialize(string aSyntax) {
        StringBuilder sb = new StringBuilder(aSyntax);
        // For example, aSyntax "x" with version 2, mode 1 and the rest unset gives "x1,2,2,1;",
        // because the trailing comma is removed before the semicolon.
        if (version != -10) {
            sb.Append(1);
            sb.Append(',');
            sb.Append(version);
            sb.Append(',');
        }
        if (mode != -10) {
            sb.Append(2);
            sb.Append(',');
            sb.Append(mode);
            sb.Append(',');
        }
        if (width != -10f) {
            sb.Append(3);
            sb.Append(',');
            string widthText = FormatNumber(width, NumberFormatterBase.FourDigitFormat);
            sb.Append(widthText);
            sb.Append(',');
        }
        if (limit != -10f) {
            sb.Append(4);
            sb.Append(',');
            string num = FormatNumber(limit, NumberFormatterBase.FourDigitFormat);
            sb.Append(num);
            sb.Append(',');
        }
        if (category != -10) {
            sb.Append(5);
            sb.Append(',');
            sb.Append(category);
            sb.Append(',');
        }
        if (level != -10) {
            sb.Append(6);
            sb.Append(',');
            sb.Append(level);
            sb.Append(',');
        }
        if (priority != -10) {
            sb.Append(7);
            sb.Append(',');
            sb.Append(priority);
        }
        if (sb[sb.Length - 1] == ',') {
            sb.Remove(sb.Length - 1, 1);
        }
        sb.Append(';');
        return sb.ToString();
    }
    
    private void SetDimension(int aDimension, float aValue) {
        // Ids outside 1 to 7 are ignored, and integer fields truncate the float value toward zero.
        switch (aDimension) {
            case 1:
                version = (int)aValue;
                break;
            case 2:
                mode = (int)aValue;
                break;
            case 3:
                width = aValue;
                break;
            case 4:
                limit = aValue;
                break;
            case 5:
                category = (int)aValue;
                UpdateBold();
                break;
            case 6:
                level = (int)aValue;
                UpdateWide();
                break;
            case 7:
                priority = (int)aValue;
                break;
        }
    }
    
    private void UpdateBold() {
        if (category == 1) {
            bold = true;
        }
    }
    
    private void UpdateWide() {
        if (level > 0 && level < 8) {
            wide = true;
        }
    }
}
