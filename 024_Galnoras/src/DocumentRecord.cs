/*
 * Immutable sixteen-field record in which every field has its own type parameter, is set once in
 * the constructor and is exposed through a get-only property. Equals and GetHashCode both walk all
 * sixteen fields in the same order through each type's default comparer. As a result, two records
 * are equal exactly when every field pair is equal, and equal records always hash alike.
 */
using System;
using System.Collections.Generic;

internal sealed class DocumentRecord<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>
{
    public T0 Id { get; }
    public T1 Guid { get; }
    public T2 doc_type { get; }
    public T3 fileType { get; }
    public T4 page_count { get; }
    public T5 Url { get; }
    public T6 pdfDownloadUrl { get; }
    public T7 Name { get; }
    public T8 image_urls { get; }
    public T9 token { get; }
    public T10 License { get; }
    public T11 pdfPrintUrl { get; }
    public T12 pageHtml { get; }
    public T13 pageCss { get; }
    public T14 documentDescription { get; }
    public T15 urlForResourcesInHtml { get; }

    /// <summary>
    /// Parameters map one-to-one onto the properties in declaration order, and lic lands in
    /// License. Nothing is validated or cloned, so reference-typed arguments stay shared with the
    /// caller.
    /// </summary>
    public DocumentRecord(T0 id, T1 guid, T2 doc_type, T3 fileType, T4 page_count, T5 url, 
        T6 pdfDownloadUrl, T7 name, T8 image_urls, T9 token, T10 lic, T11 pdfPrintUrl, 
        T12 pageHtml, T13 pageCss, T14 documentDescription, T15 urlForResourcesInHtml)
    {
        this.Id = id;
        this.Guid = guid;
        this.doc_type = doc_type;
        this.fileType = fileType;
        this.page_count = page_count;
        this.Url = url;
        this.pdfDownloadUrl = pdfDownloadUrl;
        this.Name = name;
        this.image_urls = image_urls;
        this.token = token;
        this.License = lic;
        this.pdfPrintUrl = pdfPrintUrl;
        this.pageHtml = pageHtml;
        this.pageCss = pageCss;
        this.documentDescription = documentDescription;
        this.urlForResourcesInHtml = urlForResourcesInHtml;
    }

    public override bool Equals(object obj)
    {
        // Only a record with exactly the same sixteen type arguments passes the cast; null or
        // anything else returns false before any field is compared.
        var other = obj as DocumentRecord<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>;
        // The && chain stops at the first unequal field, and EqualityComparer<T>.Default treats
        // two null fields as equal.
        return other != null
            && EqualityComparer<T0>.Default.Equals(Id, other.Id)
            && EqualityComparer<T1>.Default.Equals(Guid, other.Guid)
            && EqualityComparer<T2>.Default.Equals(doc_type, other.doc_type)
            && EqualityComparer<T3>.Default.Equals(fileType, other.fileType)
            && EqualityComparer<T4>.Default.Equals(page_count, other.page_count)
            && EqualityComparer<T5>.Default.Equals(Url, other.Url)
            && EqualityComparer<T6>.Default.Equals(pdfDownloadUrl, other.pdfDownloadUrl)
            && EqualityComparer<T7>.Default.Equals(Name, other.Name)
            && EqualityComparer<T8>.Default.Equals(image_urls, other.image_urls)
            && EqualityComparer<T9>.Default.Equals(token, other.token)
            && EqualityComparer<T10>.Default.Equals(License, other.License)
            && EqualityComparer<T11>.Default.Equals(pdfPrintUrl, other.pdfPrintUrl)
            && EqualityComparer<T12>.Default.Equals(pageHtml, other.pageHtml)
            && EqualityComparer<T13>.Default.Equals(pageCss, other.pageCss)
            && EqualityComparer<T14>.Default.Equals(documentDescription, other.documentDescription)
            && EqualityComparer<T15>.Default.Equals(urlForResourcesInHtml, other.urlForResourcesInHtml);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running value by the same constant and adds the next field's
        // hash, so the position of a field affects the result. Every field compared in Equals is
        // mixed in here, which keeps the two methods consistent: a field added to one must be
        // added to the other.
        int hash = -455465902;
        hash = -1521134295 * hash + EqualityComparer<T0>.Default.GetHashCode(Id);
        hash = -1521134295 * hash + EqualityComparer<T1>.Default.GetHashCode(Guid);
        hash = -1521134295 * hash + EqualityComparer<T2>.Default.GetHashCode(doc_type);
        hash = -1521134295 * hash + EqualityComparer<T3>.Default.GetHashCode(fileType);
        hash = -1521134295 * hash + EqualityComparer<T4>.Default.GetHashCode(page_count);
        hash = -1521134295 * hash + EqualityComparer<T5>.Default.GetHashCode(Url);
        hash = -1521134295 * hash + EqualityComparer<T6>.Default.GetHashCode(pdfDownloadUrl);
        hash = -1521134295 * hash + EqualityComparer<T7>.Default.GetHashCode(Name);
        hash = -1521134295 * hash + EqualityComparer<T8>.Default.GetHashCode(image_urls);
        hash = -1521134295 * hash + EqualityComparer<T9>.Default.GetHashCode(token);
        hash = -1521134295 * hash + EqualityComparer<T10>.Default.GetHashCode(License);
        hash = -1521134295 * hash + EqualityComparer<T11>.Default.GetHashCode(pdfPrintUrl);
        hash = -1521134295 * hash + EqualityComparer<T12>.Default.GetHashCode(pageHtml);
        hash = -1521134295 * hash + EqualityComparer<T13>.Default.GetHashCode(pageCss);
        hash = -1521134295 * hash + EqualityComparer<T14>.Default.GetHashCode(documentDescription);
        hash = -1521134295 * hash + EqualityComparer<T15>.Default.GetHashCode(urlForResourcesInHtml);
        return hash;
    }
}
