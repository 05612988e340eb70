/*
 * Keeps a two-way mapping between integer codes and names in two dictionaries that the
 * registration methods update together, and converts text character by character through
 * CharacterMapper3. Register adds or overwrites entries, while Set first removes the reverse entry
 * of a code's old name. The octal-string overloads parse the code in base 8 and then delegate to
 * the integer versions. CopyFrom and Clone build new dictionaries, so later edits to a copy do not
 * reach the source.
 */
using System.Collections.Generic;

#nullable disable
namespace DraneZo;

internal class BaseMap : IStringOps
{
  /// <summary>
  /// Forward map from code to name; codesByName is its reverse, and every write updates both.
  /// </summary>
  protected Dictionary<int, string> valuesByCode;
  protected Dictionary<string, int> codesByName;
  /// <summary>
  /// While true, every Register and Set overload returns without changing anything.
  /// </summary>
  private bool isLocked;

  public BaseMap(bool initialize)
  {
    this.valuesByCode = new Dictionary<int, string>();
    this.codesByName = new Dictionary<string, int>();
  }

  public BaseMap(BaseMap source) => this.CopyFrom(source);

  internal virtual ImageFormat2 CreateState() => default(ImageFormat2);

  public void CopyFrom(BaseMap source)
  {
    this.valuesByCode = new Dictionary<int, string>(source.valuesByCode);
    this.codesByName = new Dictionary<string, int>(source.codesByName);
  }

  public bool HasName(string name) => this.codesByName.ContainsKey(name);

  public bool HasCode(int code) => this.valuesByCode.ContainsKey(code);

  public virtual string[] GetNames()
  {
    string[] strArray = new string[this.codesByName.Keys.Count];
    int num = 0;
    foreach (string key in this.codesByName.Keys)
      strArray[num++] = key;
    return strArray;
  }

  public virtual string GetName(int code)
  {
    string str;
    return !this.valuesByCode.TryGetValue(code, out str) ? StringDecoder2.DecodeString(1580668227) : str;
  }

  public virtual int GetCode(string name)
  {
    int num;
    // Unknown names return 0, so a missing name looks the same as one registered under code 0.
    return !this.codesByName.TryGetValue(name, out num) ? 0 : num;
  }

  public void Register(string octalCode, string name)
  {
    // Otherwise the code is parsed as base 8, so "17" becomes 15; Convert.ToInt32 throws
    // FormatException on digits 8 or 9.
    if (this.isLocked || !(octalCode != StringDecoder2.DecodeString(1580637853)))
      return;
    int code = System.Convert.ToInt32(octalCode, 8);
    this.Register(code, name);
  }

  public void Register(int code, string name)
  {
    if (this.isLocked)
      return;
    // Overwriting a code keeps the previous name's reverse entry, so two names can point to one
    // code.
    this.valuesByCode[code] = name;
    this.codesByName[name] = code;
  }

  public void Set(string octalCode, string name)
  {
    if (this.isLocked || !(octalCode != StringDecoder2.DecodeString(1580637853)))
      return;
    int code = System.Convert.ToInt32(octalCode, 8);
    this.Set(code, name);
  }

  public void Set(int code, string name)
  {
    if (this.isLocked)
      return;
    string oldName;
    if (this.valuesByCode.TryGetValue(code, out oldName))
    {
      this.valuesByCode.Remove(code);
      int oldCode;
      // The reverse entry is removed only if it still points at this code, so a name moved to
      // another code keeps that mapping.
      if (this.codesByName.TryGetValue(oldName, out oldCode) && oldCode == code)
        this.codesByName.Remove(oldName);
    }
    this.valuesByCode[code] = name;
    this.codesByName[name] = code;
  }

  public ResourceHolder5 Clone()
  {
    ResourceHolder5 clone = new ResourceHolder5(this.CreateState());
    ResourceHolder5 holder = clone;
    Dictionary<int, string> dictionary = new Dictionary<int, string>(this.valuesByCode);
    holder.valuesByCode = dictionary;
    Dictionary<string, int> source = new Dictionary<string, int>(this.codesByName);
    clone.codesByName = source;
    return clone;
  }

  public virtual string TransliterateText(string text)
  {
    string str = string.Empty;
    // Each input char adds one mapped char, so empty input gives an empty string.
    for (int index = 0; index < text.Length; ++index)
      str += this.TransliterateChar(text[index]).ToString();
    return str;
  }

  public virtual string ConvertTextWithOptions(string text, bool firstOption, bool secondOption)
  {
    string str = string.Empty;
    for (int index = 0; index < text.Length; ++index)
      str += this.ConvertCharAlternate(text[index]).ToString();
    return str;
  }

  public virtual char TransliterateChar(char character)
  {
    char symbol = character;
    // MeasureCharacter's result is cast to char.
    return (char) CharacterMapper3.MeasureCharacter(symbol, this);
  }

  public virtual char ConvertCharAlternate(char character)
  {
    char symbol = character;
    return CharacterMapper3.ToCharacter(symbol, this);
  }

  public virtual void AppendChar(char character, ref CharBuffer3 buffer)
  {
    // Only the Symbol member of the caller's buffer is assigned.
    buffer.Symbol = CharacterMapper3.ToCharacter(character, this);
  }
}
