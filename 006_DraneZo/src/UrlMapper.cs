/*
 * Exposes the parts of a UrlParts object as named properties, plus one method. Origin and search
 * params are read-only and are registered with a null setter. The other parts are read-write
 * strings. Getters wrap values through elfy, and setters convert ajoz() to string with
 * Convert.ChangeType before assigning. How setting one part changes the others is left entirely to
 * UrlParts.
 */
using System;

internal sealed class UrlMapper : StylePropertyGroupBase<UrlParts>
{
    public override string ElementName() {
        return ResourceStrings.yfi(990677614);
    }
    protected override void RegisterMembers(PropertyCollectionBase<UrlParts>.PropertyRegistrar registrar) {
        // A ReadOnly entry passes null for its setter, so writes to this name have no delegate to
        // call.
        registrar.elgc(ResourceStrings.yfi(990684362), ValueKind.ReadOnly, new PropertyGetter<UrlParts, CssValue>(GetOrigin), null);
        registrar.elgc(ResourceStrings.yfi(990705619), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetUsername), new PropertySetter<UrlParts, CssValue>(SetUsername));
        registrar.elgc(ResourceStrings.yfi(990609093), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetPassword), new PropertySetter<UrlParts, CssValue>(SetPassword));
        registrar.elgc(ResourceStrings.yfi(990705602), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetProtocol), new PropertySetter<UrlParts, CssValue>(SetProtocol));
        registrar.elgc(ResourceStrings.yfi(990705692), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetHost), new PropertySetter<UrlParts, CssValue>(SetHost));
        registrar.elgc(ResourceStrings.yfi(990705201), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetHostname), new PropertySetter<UrlParts, CssValue>(SetHostname));
        registrar.elgc(ResourceStrings.yfi(990705184), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetPort), new PropertySetter<UrlParts, CssValue>(SetPort));
        registrar.elgc(ResourceStrings.yfi(990705195), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetPathname), new PropertySetter<UrlParts, CssValue>(SetPathname));
        registrar.elgc(ResourceStrings.yfi(990492597), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetSearch), new PropertySetter<UrlParts, CssValue>(SetSearch));
        registrar.elgc(ResourceStrings.yfi(990705178), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetHash), new PropertySetter<UrlParts, CssValue>(SetHash));
        registrar.elgc(ResourceStrings.yfi(990705165), ValueKind.ReadOnly, new PropertyGetter<UrlParts, CssValue>(GetSearchParams), null);
        registrar.elgc(ResourceStrings.yfi(990479774), ValueKind.ReadWrite, new PropertyGetter<UrlParts, CssValue>(GetHref), new PropertySetter<UrlParts, CssValue>(SetHref));
        // elgb registers a callable method, not a property. The method's delegate takes the
        // argument array and returns a CssValue.
        registrar.elgb(ResourceStrings.yfi(990705272), new MethodDelegate<UrlParts, CssValue[], CssValue>(StringifyUrl));
    }
    private CssValue GetOrigin(UrlParts url)
    {
        return elfy(url.Origin);
    }
    private CssValue GetUsername(UrlParts url)
    {
        return elfy(url.Username);
    }
    private void SetUsername(UrlParts url, CssValue value)
    {
        // ChangeType to string returns null for a null input. A number is formatted with the
        // current culture, so 1.5 may arrive as "1,5".
        url.Username = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetPassword(UrlParts url)
    {
        return elfy(url.Password);
    }
    private void SetPassword(UrlParts url, CssValue value)
    {
        url.Password = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetProtocol(UrlParts url)
    {
        return elfy(url.Protocol);
    }
    private void SetProtocol(UrlParts url, CssValue value)
    {
        url.Protocol = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetHost(UrlParts url)
    {
        return elfy(url.Host);
    }
    private void SetHost(UrlParts url, CssValue value)
    {
        // Host is assigned as given. Whether that also updates Hostname or Port depends on
        // UrlParts, not on this mapper.
        url.Host = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetHostname(UrlParts url)
    {
        return elfy(url.Hostname);
    }
    private void SetHostname(UrlParts url, CssValue value)
    {
        url.Hostname = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetPort(UrlParts url)
    {
        return elfy(url.Port);
    }
    private void SetPort(UrlParts url, CssValue value)
    {
        // Port is kept as text, so a numeric 8080 is stored as "8080" without any range check
        // here.
        url.Port = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetPathname(UrlParts url)
    {
        return elfy(url.Pathname);
    }
    private void SetPathname(UrlParts url, CssValue value)
    {
        url.Pathname = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetSearch(UrlParts url)
    {
        return elfy(url.Search);
    }
    private void SetSearch(UrlParts url, CssValue value)
    {
        // Search takes the converted string unchanged, whether or not it carries a leading
        // separator.
        url.Search = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetHash(UrlParts url)
    {
        return elfy(url.Hash);
    }
    private void SetHash(UrlParts url, CssValue value)
    {
        url.Hash = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue GetSearchParams(UrlParts url)
    {
        // The `as` cast through object gives null when SearchParams is not a FormInfo, and the
        // getter then returns null instead of a wrapper.
        FormInfo searchParams = (object)url.SearchParams as FormInfo;
        // A FormInfo is wrapped by CollectionWrapperFactory.eyxp together with eeiq(), and eyxn()
        // on that wrapper supplies the returned value.
        return ((searchParams != null) ? CollectionWrapperFactory.eyxp(searchParams, eeiq()).eyxn() : null);
    }
    private CssValue GetHref(UrlParts url)
    {
        return elfy(url.Href);
    }
    private void SetHref(UrlParts url, CssValue value)
    {
        // Href takes the whole converted string in one assignment, unlike the per-part setters
        // above.
        url.Href = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }
    private CssValue StringifyUrl(UrlParts url, CssValue[] args)
    {
        // The args array is ignored. The method returns eiot()'s text, wrapped the same way as the
        // getters.
        string text = url.eiot();
        return elfy(text);
    }
}
