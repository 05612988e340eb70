/*
 * Holds one element's description (names, category, scope, target, index, two flags and a
 * behavior) behind simple getters. Subclasses fill it either from ready values or from parsed CSS
 * values, which the second constructor converts through mapper classes.
 */
using System;

internal abstract class ElementDescriptor2 : IColorSpaceInfo
{
    public ValueList Names;
    public Category2 Category;
    public Brush2 Scope;
    public FontFamily2 Target;
    public int Index;
    public bool HasMarker;
    public bool HasOther;
    public Behavior Mode;

    protected ElementDescriptor2(string name, int index, Brush2 scope, FontFamily2 target, Behavior mode, Category2 category, bool hasMarker, bool hasOther)
    {
        // The single name is wrapped as a one-item value list, so both constructors leave Names in
        // the same shape.
        Names = new ValueList(new CssValue[] { CssTextValue.Create(name) });
        Index = index;
        Scope = scope;
        Target = target;
        Mode = mode;
        Category = category;
        HasMarker = hasMarker;
        HasOther = hasOther;
    }

    protected ElementDescriptor2(ValueList names, CssValue category, CssValue scope, CssValue target, int index, ValueList flags, CssValue mode)
    {
        Names = names;
        Category = ColorTypeMapper.ToColorKind(category);
        Scope = ImageTypeMapper.MapKind(scope);
        Target = KeywordParser.Parse(target);
        Index = index;
        // Each flag equal to the marker value sets HasMarker and any other flag sets HasOther, so
        // an empty list leaves both false.
        foreach (CssValue flag in flags)
        {
            if (flag == Registry6.Defaults.MarkerValue)
            {
                HasMarker = true;
            }
            else
            {
                HasOther = true;
            }
        }
        // Any mode other than the alternate value maps to Default.
        Mode = mode == Registry6.Defaults.AlternateValue ? Behavior.Alternate : Behavior.Default;
    }

    public Brush2 GetScope()
    {
        return Scope;
    }

    public FontFamily2 GetTarget()
    {
        return Target;
    }

    public int GetIndex()
    {
        return Index;
    }

    public Behavior GetBehavior()
    {
        return Mode;
    }
}
