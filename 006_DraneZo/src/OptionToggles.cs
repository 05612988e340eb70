/// <summary>
/// Writes five boolean options and two name values into the section through the inherited Write,
/// each under its own fixed decoded key; name values are first converted by Context.CreateName
/// rather than written as plain strings.
/// </summary>
internal sealed class OptionToggles : SectionWriter5
{
    public void SetFirstOption(bool a)
    {
        this.Write(
            StringDecoder2.GetString(1580231269),
            a
        );
    }

    public void SetSecondOption(bool a)
    {
        this.Write(
            StringDecoder2.GetString(1580231287),
            a
        );
    }

    public void SetThirdOption(bool a)
    {
        this.Write(
            StringDecoder2.GetString(1580231169),
            a
        );
    }

    public void SetFourthOption(bool a)
    {
        this.Write(
            StringDecoder2.GetString(1580231186),
            a
        );
    }

    public void SetFifthOption(bool a)
    {
        this.Write(
            StringDecoder2.GetString(1580231202),
            a
        );
    }

    public void SetFirstName(string a)
    {
        // Context must be set before either name setter is called, since it builds the written
        // value.
        this.Write(
            StringDecoder2.GetString(1580231375),
            this.Context.CreateName(a)
        );
    }

    public void SetSecondName(string a)
    {
        this.Write(
            StringDecoder2.GetString(1580231379),
            this.Context.CreateName(a)
        );
    }
}
