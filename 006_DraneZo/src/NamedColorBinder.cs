/*
 * Lets script read a fixed set of seven named System.Drawing colors as numbers. The constructor
 * fills the name-to-color table, and RegisterColors publishes each name as read-only. ResolveColor
 * turns a prefixed name back into that color's packed ARGB value.
 */
using System;
using System.Collections.Generic;

internal sealed partial class NamedColorBinder : ConstantMapperBase
{
    public NamedColorBinder() => this.ColorByName = new Dictionary<string, System.Drawing.Color>(7)
    {
      {
        StringTable.Lookup(-1427159804),
        System.Drawing.Color.Transparent
      },
      {
        StringTable.Lookup(-1427160024),
        System.Drawing.Color.Black
      },
      {
        StringTable.Lookup(-1427159972),
        System.Drawing.Color.Blue
      },
      {
        StringTable.Lookup(-1427122580),
        System.Drawing.Color.Green
      },
      {
        StringTable.Lookup(-1427159959),
        System.Drawing.Color.Red
      },
      {
        StringTable.Lookup(-1427159917),
        System.Drawing.Color.Yellow
      },
      {
        StringTable.Lookup(-1427159936),
        System.Drawing.Color.White
      }
    };

    static NamedColorBinder() => ColorSourceType = typeof(DefaultConverter);

    public override Type ColorSourceTypeValue() => ColorSourceType;

    public override void RegisterColors()
    {
        foreach (string name in this.ColorByName.Keys)
            this.Register(name, Arity.ReadOnly);
    }

    protected override CallResult ResolveColor(string name, CallResult target, CallResult[] arguments)
    {
        // After the prefix check, the first four characters are dropped and the rest must match a
        // table key exactly, because the dictionary uses the default string comparer. Any other
        // name gives the undefined result.
        if (name.StartsWith(StringTable.Lookup(-1427644998)))
        {
            string key = name.Substring(4, name.Length - 4);
            if (this.ColorByName.ContainsKey(key))
            {
                System.Drawing.Color color = this.ColorByName[key];
                // ToArgb packs alpha, red, green and blue into one int. Red gives 0xFFFF0000,
                // which is -65536 as a signed number.
                return this.FromNumber(color.ToArgb());
            }
        }
        return this.UndefinedResult();
    }
}
