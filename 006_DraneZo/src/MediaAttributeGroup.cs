/// <summary>
/// Gathers media settings into one WordBlock. ApplyAttribute stores each node in the field whose
/// PclParameter matches its link, replacing earlier ones and ignoring others. CollectObjects always
/// returns a list holding one block: orientation reaches SetWordO only within 0–3, source reaches
/// SetWordH unchecked, size becomes a label for a BinaryNode2 or SetWordA otherwise, and the two
/// custom size values are converted only when units lie in 0–2 and a custom size is set. A media
/// type label overwrites a string size name. Destination and page-mode nodes are only stored and
/// serialized; serialization writes all ten, then 67, GetKey's value.
/// </summary>
internal sealed class MediaAttributeGroup :
        GraphicsObjectBase
{
    private NodeBinding2 orientation;
    private NodeBinding2 mediaSize;
    private NodeBinding2 customMediaSize;
    private NodeBinding2 customMediaSizeUnits;
    private NodeBinding2 mediaType;
    private NodeBinding2 mediaSource;
    private NodeBinding2 mediaDestination;
    private NodeBinding2 simplexPageMode;
    private NodeBinding2 duplexPageMode;
    private NodeBinding2 duplexPageSide;

    public override
            System.Collections.Generic.
                    IList<IBinaryData> CollectObjects()
    {
        System.Collections.Generic.
                List<IBinaryData>
                results = new System.
                Collections.Generic.List<IBinaryData>();

        WordBlock block = new WordBlock();

        if (orientation != null)
        {
            int orientationValue =
                    GraphicsObjectBase.GetIntScalar(orientation);

            if (orientationValue >= 0 &&
                    orientationValue <= 3)
            {
                block.
                        SetWordO(orientationValue);
            }
        }

        if (mediaSource != null)
        {
            int sourceValue =
                    GraphicsObjectBase.GetIntScalar(mediaSource);

            block.
                    SetWordH(sourceValue);
        }

        if (mediaSize != null)
        {
            if (mediaSize is BinaryNode2)
            {
                string sizeName =
                        GraphicsObjectBase.GetStringValue(mediaSize);

                block
                        .
                                SetLabel(sizeName);
            }
            else
            {
                int sizeValue =
                        GraphicsObjectBase.GetIntScalar(mediaSize);

                block.
                        SetWordA(sizeValue);
            }
        }

        FillStyle unitKind =
                default(FillStyle);

        float[] sizeValues;

        if (customMediaSizeUnits != null)
        {
            int units = GraphicsObjectBase.GetIntScalar(customMediaSizeUnits);

            bool unitsValid = units
                                    >=
                                    0
                            && units
                                    <=
                                    2;

            if (unitsValid)
            {
                unitKind = (FillStyle)
                        units;

                if (customMediaSize
                        !=
                        null)
                {
                    sizeValues = GraphicsObjectBase.GetPointValues(customMediaSize);

                    block.SetFirstValue(PageGeometry.ConvertByUnitKind(sizeValues[0], unitKind));
                    block.SetSecondValue(PageGeometry.ConvertByUnitKind(sizeValues[1], unitKind));
                }
            }
        }

        if (mediaType != null)
        {
            string typeName =
                    GraphicsObjectBase.
                            GetStringValue(mediaType);

            block.
                    SetLabel(typeName);
        }

        results.Add(block);
        return results;
    }

    public override void Accept(
            IGraphicsContext3 context)
    {
    }

    [System.
            Runtime.CompilerServices.
            SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(67);
    }

    public override void __nc8fb41e595cffe61f801d7f9(
            CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(orientation, writer);
        GraphicsObjectBase.WriteAttribute(mediaSize, writer);
        GraphicsObjectBase.WriteAttribute(customMediaSize, writer);
        GraphicsObjectBase.WriteAttribute(customMediaSizeUnits, writer);
        GraphicsObjectBase.WriteAttribute(mediaType, writer);
        GraphicsObjectBase.WriteAttribute(mediaSource, writer);
        GraphicsObjectBase.WriteAttribute(mediaDestination, writer);
        GraphicsObjectBase.WriteAttribute(simplexPageMode, writer);
        GraphicsObjectBase.WriteAttribute(duplexPageMode, writer);
        GraphicsObjectBase.WriteAttribute(duplexPageSide, writer);
        writer.WriteByte(67);
    }

    protected internal override void
            ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() ==
                PclParameter.Orientation)
        {
            orientation = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.MediaSize)
        {
            mediaSize = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.CustomMediaSize)
        {
            customMediaSize = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.CustomMediaSizeUnits)
        {
            customMediaSizeUnits = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.MediaType)
        {
            mediaType = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.MediaSource)
        {
            mediaSource = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.MediaDestination)
        {
            mediaDestination = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.SimplexPageMode)
        {
            simplexPageMode = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.DuplexPageMode)
        {
            duplexPageMode = attribute;
            return;
        }

        if (attribute.GetLink() ==
                PclParameter.DuplexPageSide)
        {
            duplexPageSide = attribute;
            return;
        }
    }

    public NodeBinding2 GetOrientation()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        orientation;
    }

    public void SetOrientation(NodeBinding2 value)
    {
        orientation = value;
    }

    public NodeBinding2 GetMediaSize()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        mediaSize;
    }

    public void SetMediaSize(NodeBinding2 value)
    {
        mediaSize = value;
    }

    public NodeBinding2 GetCustomMediaSize()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        customMediaSize;
    }

    public void SetCustomMediaSize(NodeBinding2 value)
    {
        customMediaSize = value;
    }

    public NodeBinding2 GetCustomMediaSizeUnits()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        customMediaSizeUnits;
    }

    public void SetCustomMediaSizeUnits(NodeBinding2 value)
    {
        customMediaSizeUnits = value;
    }

    public NodeBinding2 GetMediaType()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        mediaType;
    }

    public void SetMediaType(NodeBinding2 value)
    {
        mediaType = value;
    }

    public NodeBinding2 GetMediaSource()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        mediaSource;
    }

    public void SetMediaSource(NodeBinding2 value)
    {
        mediaSource = value;
    }

    public NodeBinding2 GetMediaDestination()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        mediaDestination;
    }

    public void SetMediaDestination(NodeBinding2 value)
    {
        mediaDestination = value;
    }

    public NodeBinding2 GetSimplexPageMode()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        simplexPageMode;
    }

    public void SetSimplexPageMode(NodeBinding2 value)
    {
        simplexPageMode = value;
    }

    public NodeBinding2 GetDuplexPageMode()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        duplexPageMode;
    }

    public void SetDuplexPageMode(NodeBinding2 value)
    {
        duplexPageMode = value;
    }

    public NodeBinding2 GetDuplexPageSide()
    {
        MediaAttributeGroup group = this;
        return
                group.
                        duplexPageSide;
    }

    public void SetDuplexPageSide(NodeBinding2 value)
    {
        duplexPageSide = value;
    }
}
