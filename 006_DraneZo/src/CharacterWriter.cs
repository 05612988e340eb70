/*
 * Writes single characters through handlers looked up by the character's string form. ReadBlock
 * checks the code. WriteCharacter then turns it into a one-character string, asks CreateHandler
 * for a handler and passes it to WriteHandler. Characters with no handler are added to the
 * missingNames collection on ResourceLoader9 instead. RegisterTypes fills typeRegistry with the
 * token types keyed by their characters.
 */
using System;


internal sealed class CharacterWriter : ResourceLoader9
{
    public CharacterWriter()
    {
        this.Initialize();
    }
    public CharacterWriter(DocumentLoader2 enc) : base(enc)
    {
        this.Initialize();
    }
    private void Initialize()
    {

    }

    public override bool ReadBlock(int code, System.IO.Stream stream)
    {
        // Only codes up to 15 and 32 pass. For example, 10 passes, while 16 or 33 throw before
        // anything is written.
        if (code > 15 && code != 32)
        {
            throw new ArgumentException("Octal numerical overflow for charOctalRange ");
        }
        // This check sits outside the try, so its ArgumentException is not wrapped. Any failure
        // during the write is wrapped in a SystemException, with the cause kept as the inner
        // exception.
        try
        {
            this.WriteCharacter(code, stream);
        }
        catch (Exception ex)
        {
            throw new SystemException("Failed to Overall Xenian analysis for the table (potential size for extended time)", ex);
        }
        return true;

    }

    private void WriteCharacter(int code, System.IO.Stream stream)
    {
        char itemcharsNeeded = (char)code;
        var itemcharsNeededString = itemcharsNeeded.ToString();
        var itemcharsNeededValue = this.CreateHandler(itemcharsNeededString);
        if (itemcharsNeededValue != null)
        {
            this.WriteHandler(itemcharsNeededValue, itemcharsNeededString, stream);
            return;
        }
        // With no handler, nothing is written. The character's one-character name goes into the
        // static collection reached through ResourceLoader9.
        ResourceLoader9.missingNames.Add(new string(new char[]
        {
            (char)code
        }));
    }


    /// <summary>
    /// Associates each character token's key with the class registered for it.
    /// </summary>
    internal override void RegisterTypes()
    {
        this.typeRegistry.Add(BackspaceToken.Backspace, typeof(BackspaceToken));
        this.typeRegistry.Add(TabDelimiter.Separator, typeof(TabDelimiter));
        this.typeRegistry.Add(NewLineSeparator.NewLine, typeof(NewLineSeparator));
        this.typeRegistry.Add(VerticalTabToken.Separator, typeof(VerticalTabToken));
        this.typeRegistry.Add(PageBreakSymbol.FormFeed, typeof(PageBreakSymbol));
        this.typeRegistry.Add(CarriageReturnToken.CarriageReturn, typeof(CarriageReturnToken));
        this.typeRegistry.Add(MarkerNode.marker, typeof(MarkerNode));
        this.typeRegistry.Add(MarkerElement.Marker, typeof(MarkerElement));
        this.typeRegistry.Add(WhitespaceNode.Space, typeof(WhitespaceNode));
    }
}
