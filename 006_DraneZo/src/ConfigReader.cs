/*
 * Parses one block from a TokenReader3 into a ScopedInterceptor. The entry method checks the first
 * token against two accepted openers. ReadBlock then walks tokens until the reader's ejnt test
 * ends the block, handing recognised keys to three sub-parsers. Each sub-parser is created on
 * first use unless one was supplied earlier through its setter. The reader and result live in
 * fields, so one instance handles one parse at a time.
 */
using System;

internal sealed class ConfigReader : eer
{
    private PropertyReader sectionParser;
    private TokenReader3 reader;
    private ScopedInterceptor result;
    private IRecordConverter valueParser;
    private IConverter3 listParser;

    /// <summary>
    /// Returns null when the first token is null or is not an accepted opener, and also when
    /// anything throws, so a half-built result never escapes.
    /// </summary>
    public ScopedInterceptor __n64987c8181b4f8f9fea8e51c(TokenReader3 tokenReader)
    {
      this.reader = tokenReader;
      try
      {
        string str = tokenReader.ejok();
        string s = str;
        if (s != null)
        {
          if (s == StringTable5.Lookup(-844397320) || s == StringTable5.Lookup(-844397425))
          {
            // ReadBlock replaces this.result, so the value returned is the one built during this
            // call.
            this.ReadBlock();
            return this.result;
          }
        }
        return (ScopedInterceptor) null;
      }
      catch (Exception)
      {
        return (ScopedInterceptor) null;
      }
    }

    private void ReadBlock()
    {
      this.result = new ScopedInterceptor();
      // The token after the opener names the block, and ejnt is asked with that name on every pass
      // to decide whether to continue.
      string startName = this.reader.ejok();
      while (this.reader.ejnt(startName))
      {
        string str = this.reader.ejok();
        string s = str;
        if (s != null)
        {
          if (!(s == StringTable5.Lookup(-845109115)))
          {
            if (!(s == StringTable5.Lookup(-844747323)))
            {
              if (!(s == StringTable5.Lookup(-844397421)))
              {
                // These two keys, null tokens and any unrecognised token all end in ejnv, so this
                // explicit branch behaves like the default.
                if (s == StringTable5.Lookup(-845107444) || s == StringTable5.Lookup(-844397796))
                {
                  this.reader.ejnv();
                  continue;
                }
              }
              else
              {
                this.result.SetInner(this.GetListParser().Convert(this.reader));
                continue;
              }
            }
            else
            {
              this.result.SetRunProperties(this.GetValueParser().__n64987c8181b4f8f9fea8e51c(this.reader));
              continue;
            }
          }
          else
          {
            this.GetSectionParser().ReadInlineAttributes(this.reader, this.result);
            continue;
          }
        }
        this.reader.ejnv();
      }
    }

    /// <summary>
    /// Creates an lcv the first time if none was set; later calls reuse the same instance, and the
    /// other two getters follow the same pattern.
    /// </summary>
    public IRecordConverter GetValueParser()
    {
      if (this.valueParser == null)
        this.valueParser = (IRecordConverter) new lcv();
      return this.valueParser;
    }

    public void SetValueParser(IRecordConverter parser) => this.valueParser = parser;

    public PropertyReader GetSectionParser()
    {
      if (this.sectionParser == null)
        this.sectionParser = new PropertyReader();
      return this.sectionParser;
    }

    public void SetSectionParser(PropertyReader parser) => this.sectionParser = parser;

    public IConverter3 GetListParser()
    {
      if (this.listParser == null)
        this.listParser = (IConverter3) new DocumentReader2();
      return this.listParser;
    }

    public void SetListParser(IConverter3 parser) => this.listParser = parser;
}
