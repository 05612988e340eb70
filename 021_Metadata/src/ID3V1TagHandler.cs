/*
 * Binds ID3v1 tags to the generic metadata accessor. Checking for, reading and applying the tag
 * all go to the supplied handler, new tags come from the default constructor, and normalization
 * returns the tag unchanged.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;



internal sealed class ID3V1TagHandler : MetadataAccessorBase<ID3V1Tag>
{
    private readonly IId3TagHandler tagHandler;

    public ID3V1TagHandler(IId3TagHandler handler)
    : base(MetadataType.ID3V1, handler)
    {
        this.tagHandler = handler;
    }

    protected override ID3V1Tag NormalizeTag(ID3V1Tag tag)
    {
        return tag;
    }

    protected override ID3V1Tag CreateTag()
    {
        return new ID3V1Tag();
    }

    protected override bool HasTag()
    {
        return this.tagHandler.HasID3V1();
    }

    protected override ID3V1Tag GetTag()
    {
        return (ID3V1Tag)this.tagHandler.GetID3V1();
    }

    protected override void ApplyTag()
    {
        this.tagHandler.UpdateID3V1();
    }

    protected override void Validate(ID3V1Tag tag)
    {
        // A failed check throws MetadataValidationException with the handler's error list; a valid
        // tag returns without any change.
        var result = this.tagHandler.ValidateTag(tag);

        if (!result.GetIsValid())
        {
            throw new GalnoRas.Metadata.Exceptions.MetadataValidationException(result.GetErrors());
        }
    }
}
