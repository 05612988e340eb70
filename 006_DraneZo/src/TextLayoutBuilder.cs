/// <summary>
/// Recomputes per-glyph widths for a text element and returns a repositioned element. The per-index
/// helpers read the optional channel map and return null, -1 or 0 when there is none. GetResource
/// walks the map items first, then any characters left over. Each width comes from the map weight
/// when a glyph is joined, and from the font otherwise. The previous advance minus width is carried
/// into the next entry, -1 is stored where that adds nothing, and each width is subtracted from the
/// start x. Even bidi levels get a new element with widths, map data and text reversed; odd levels
/// move and rebuild the original element.
/// </summary>
internal sealed class TextLayoutBuilder : ResourceBase4 {
    private MeshData.MeshChannelMap channelMap;
    internal TextLayoutBuilder(TextElement element) : base(element) {
        if (Resource.GetChannelData() != null) {
            channelMap = new MeshData.MeshChannelMap(Resource.GetChannelData(), Resource.GetText().Length, null);
        }
    }
    private MeshData.IndexTriple GetTriple(int index) {
        if (channelMap == null) {
            return null;
        }
        return channelMap.GetTriple(index);
    }
    private GlyphInfo2 GetJoint(int index) {
        if (channelMap == null) {
            return null;
        }
        return channelMap.GetJoint(index);
    }
    private float GetWeight(int index) {
        if (channelMap == null) {
            return -1f;
        }
        return channelMap.GetWeight(index);
    }
    private float GetOffset(int index) {
        if (channelMap == null) {
            return 0f;
        }
        return channelMap.GetOffset(index);
    }
    private float GetScale(int index) {
        if (channelMap == null) {
            return 0f;
        }
        return channelMap.GetScale(index);
    }
    internal override TextElement GetResource() {
        float totalWidth = 0f;
        System.Collections.Generic.IList<float> widths = new System.Collections.Generic.List<float>();
        int charIndex = 0;
        int itemIndex = 0;
        System.Drawing.PointF position = Resource.GetPosition();
        float x = position.X;
        float offset = GetOffset(itemIndex);
        float scale = GetScale(itemIndex);
        GlyphInfo2 glyph = GetJoint(itemIndex);
        float width = (glyph == null ? null : glyph.GetGlyph()) != null ? GetWeight(itemIndex) : Resource.GetFont().GetCharWidth(Resource.GetText()[charIndex]);
        float weight = GetWeight(itemIndex);
        float advance = !weight.Equals(-1f) ? GetWeight(itemIndex) : width;
        widths.Add(width.Equals(advance) ? -1f : advance);
        totalWidth += width;
        MeshData.IndexTriple triple = GetTriple(itemIndex);
        if (triple != null) {
            charIndex += triple.GetFirst() - triple.GetSecond();
        }
        charIndex++;
        itemIndex++;
        x -= width;
        while (channelMap != null && itemIndex < channelMap.Count()) {
            glyph = GetJoint(itemIndex);
            float delta = advance - width;
            float current = (glyph == null ? null : glyph.GetGlyph()) != null ? GetWeight(itemIndex) : Resource.GetFont().GetCharWidth(Resource.GetText()[charIndex]);
            x -= delta + current;
            width = current;
            weight = GetWeight(itemIndex);
            advance = !weight.Equals(-1f) ? GetWeight(itemIndex) : current;
            float adjusted = current + delta;
            widths.Add((glyph == null ? null : glyph.GetGlyph()) == null && current.Equals(adjusted) ? -1f : adjusted);
            totalWidth += adjusted;
            triple = GetTriple(itemIndex);
            if (triple != null) {
                charIndex += triple.GetFirst() - triple.GetSecond();
            }
            charIndex++;
            itemIndex++;
        }
        while (charIndex < Resource.GetText().Length) {
            float delta = advance - width;
            float current = Resource.GetFont().GetCharWidth(Resource.GetText()[charIndex]);
            x -= delta + current;
            width = current;
            weight = GetWeight(charIndex);
            advance = !weight.Equals(-1f) ? GetWeight(charIndex) : current;
            float adjusted = current + delta;
            widths.Add(current.Equals(adjusted) ? -1f : adjusted);
            totalWidth += adjusted;
            charIndex++;
        }
        float shiftedX = x - offset;
        position = Resource.GetPosition();
        System.Drawing.PointF origin = new System.Drawing.PointF(shiftedX, position.Y - scale);
        TextElement result;
        if (Resource.GetBidiLevel() % 2 == 0) {
            System.Collections.Generic.IList<MeshData.IndexTriple> triples = new System.Collections.Generic.List<MeshData.IndexTriple>();
            System.Collections.Generic.IList<float> reversedWidths = new System.Collections.Generic.List<float>();
            System.Collections.Generic.IList<GlyphInfo2> joints = new System.Collections.Generic.List<GlyphInfo2>();
            for (int i = widths.Count - 1; i >= 0; i--) {
                triples.Add(GetTriple(i));
                reversedWidths.Add(widths[i]);
                joints.Add(GetJoint(i));
            }
            widths = reversedWidths;
            string reversedText = string.Empty;
            for (int i = Resource.GetText().Length - 1; i >= 0; i--) {
                reversedText = string.Concat(reversedText, Resource.GetText()[i].ToString());
            }
            MeshData.MeshBuilder builder = new MeshData.MeshBuilder();
            for (int i = 0; i < widths.Count; i++) {
                builder.Add(triples[i], widths[i], 0f, 0f, joints[i]);
            }
            System.Drawing.SizeF textSize = Resource.GetFont().MeasureSize(reversedText);
            result = new TextElement(Resource.GetFont(), Resource.GetBrush(), Resource.GetPen(), origin, reversedText, new System.Drawing.SizeF(totalWidth, textSize.Height), 0f);
            result.SetChannelData(builder.Build());
        } else {
            MeshData.MeshBuilder builder = new MeshData.MeshBuilder();
            for (int i = 0; i < widths.Count; i++) {
                builder.Add(GetTriple(i), GetWeight(i), 0f, 0f, GetJoint(i));
            }
            result = Resource;
            result.SetPosition(origin);
            result.SetChannelData(builder.Build());
        }
        return result;
    }
}
