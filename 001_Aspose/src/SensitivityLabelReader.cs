/*
 * Reads sensitivity labels from an XML reader into the worksheet collection. ReadLabels first
 * checks that the reader is on the expected start element, and throws CellsException with
 * InvalidData if it is not. It then visits the child elements and hands each one with the label
 * element name to ReadLabel. ReadLabel creates a SensitivityLabel and passes it to the collection
 * before filling its fields from the element's attributes.
 */
using Aspose.Cells;
using Aspose.Cells.Metas;

internal sealed class SensitivityLabelReader
{
    internal SensitivityLabelReader(WorksheetCollection worksheets)
    {
        this.worksheets = worksheets;
    }

    private void EnsureRootElement(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.azqs || reader.GetQualifiedName() != StringTable.xjd(-301176519))
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301176535));
        }
    }

    internal void ReadLabels(XmlTokenReader reader)
    {
        this.EnsureRootElement(reader);
        // An empty root element has no children, so its content is skipped and no label is read.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        // Steps past the root start tag so the loop begins at its first child.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301242323))
            {
                this.ReadLabel(reader);
            }
        }
    }

    private void ReadLabel(XmlTokenReader reader)
    {
        SensitivityLabel sensitivityLabel = new SensitivityLabel();
        // The label goes to SensitivityLabels.cfyj before its attributes are read, so any
        // attribute that is absent leaves its property at the default.
        this.worksheets.SensitivityLabels.cfyj(sensitivityLabel);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetPrefix();
                if (name == StringTable.xjd(-301379500))
                {
                    sensitivityLabel.Id = reader.ReadValueString();
                }
                else
                {
                    if (name == StringTable.xjd(-301333141))
                    {
                        sensitivityLabel.IsEnabled = reader.ReadValueBool(false);
                    }
                    else
                    {
                        if (name == StringTable.xjd(-301176561))
                        {
                            // Only one exact attribute value selects cfyg; every other value gives
                            // cfyf.
                            sensitivityLabel.cfye = ((!(reader.ReadValueString() == StringTable.xjd(-301415533))) ? SensitivityLabelAssignmentType.cfyf : SensitivityLabelAssignmentType.cfyg);
                        }
                        else
                        {
                            if (name == StringTable.xjd(-301176454))
                            {
                                sensitivityLabel.SiteId = reader.ReadValueString();
                            }
                            else
                            {
                                if (name == StringTable.xjd(-301176459))
                                {
                                    // The integer is cast to SensitivityLabelMarkType without a
                                    // range check, so unknown numbers pass through as they are.
                                    sensitivityLabel.ContentMarkType = (SensitivityLabelMarkType)reader.ReadValueInt(0);
                                }
                                else
                                {
                                    if (name == StringTable.xjd(-301176485))
                                    {
                                        sensitivityLabel.cfyh = reader.ReadValueBool(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Runs after the attribute loop, so every attribute has been read before the label's
        // content is skipped.
        reader.SkipElementContent();
    }

    private WorksheetCollection worksheets;
}
