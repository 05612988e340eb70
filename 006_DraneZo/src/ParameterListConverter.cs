/// <summary>
/// Turns a parameter list into an lph of tg resources, pairing each name part with the literal part
/// at the same index and parsing each resource's stream with the list's parser.
/// </summary>
sealed class ParameterListConverter : IResolver5, System.IDisposable {
    public lph Resolve(ubx source) {
        var list = default(abek);
        // A null source and any source that is not an abek both raise ArgumentException.
        if (source == null) throw new System.ArgumentException(StringTable.bcuv(516983724), StringTable.bcuv(516983682));
        if ((list = (source as abek)) == null) throw new System.ArgumentException(StringTable.bcuv(516983703), StringTable.bcuv(516983765));
        return ConvertParameters(list);
    }
    lph ConvertParameters(abek list) {
        var index = 0; var resource = (tg)null;
        var result = new lph();
        for (index = 0 ; index < list.__n3bccc1b03b19fb59fa970cba().Count ; index++) {
            var namePart = list.__n3bccc1b03b19fb59fa970cba()[index];
            if (namePart.GetPartBody() != ebr.Name)
                throw new System.ArgumentException(StringTable.bcuv(516983770), StringTable.bcuv(516983352));
            var name = ((dck)namePart).beoy();
            // Each name is validated before the values run out: with three names and two values,
            // the third name is checked, then the loop stops with two resources.
            if (index >= list.__na7f821b8eb81491cbc44ed90().Count) break;
            var valuePart = list.__na7f821b8eb81491cbc44ed90()[index];
            if (valuePart.GetPartBody() != ebr.Literal)
                throw new System.ArgumentException(StringTable.bcuv(516531559), StringTable.bcuv(516983398));
            resource = new tg(((fbz)valuePart).brgo());
            result.dctu().Add(resource);
            list.ddgp(resource.agxh());
            var parser = list.__naa8e68cf81f350c44ffc1230();
            // The parser is set to Resource2.Embedded before every parse, and the result is stored
            // back on the resource through agxj.
            parser.gdjc(Resource2.Embedded);
            resource.agxj(parser.gdje(name, resource.OpenStream(), list));
        }
        return result;
    }
    public void Dispose() { }
}
