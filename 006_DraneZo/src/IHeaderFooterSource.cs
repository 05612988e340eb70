/*
 * With nullable annotations on, both getters declare non-null header and footer returns.
 */
#nullable enable
internal interface IHeaderFooterSource {
    HeaderSource GetHeaders();
    FooterSource GetFooters();
}
#nullable restore
