/*
 * Serializable value object holding nullable PDF metadata fields such as author, title, subject,
 * keywords, creator, producer and the creation and modification timestamps. Every field has a
 * public setter, and equality compares all ten fields in declaration order.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public sealed class PdfDocumentInfo : ValueObject
{
    public string? Author { get; set; }

    /// <summary>
    /// The date and its zone offset are separate nullable properties, so either one can be set
    /// without the other.
    /// </summary>
    public DateTime? CreationDate { get; set; }

    public TimeSpan? CreationTimeZone { get; set; }

    public string? Creator { get; set; }

    public string? Keywords { get; set; }

    public DateTime? ModDate { get; set; }

    public TimeSpan? ModTimeZone { get; set; }

    public string? Producer { get; set; }

    public string? Subject { get; set; }

    public string? Title { get; set; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Author;

        yield return this.CreationDate;

        yield return this.CreationTimeZone;

        yield return this.Creator;

        yield return this.Keywords;

        yield return this.ModDate;

        yield return this.ModTimeZone;

        yield return this.Producer;

        yield return this.Subject;

        yield return this.Title;
    }
}
