/*
 * Computes an MD5 digest over a VBA project: its name and ciok text, a contribution from each
 * reference, and the source lines of every module. All of it is encoded with the project's
 * encoding and concatenated with no separators.
 */
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells.Vba;

internal sealed class VbaDigestBuilder
{
    private VbaProject project;

    internal VbaDigestBuilder(VbaProject project)
    {
        this.project = project;
    }

    internal byte[] ComputeDigest()
    {
        Encoding encoding = this.project.cioa;
        MemoryStream buffer = new MemoryStream();
        byte[] nameBytes = encoding.GetBytes(this.project.Name);
        buffer.Write(nameBytes, 0, nameBytes.Length);
        byte[] constantsBytes = encoding.GetBytes(this.project.ciok);
        buffer.Write(constantsBytes, 0, constantsBytes.Length);
        foreach (VbaProjectReference reference in this.project.References)
        {
            // A registered reference contributes the single byte 123; reference types other than
            // the two handled here add nothing.
            if (reference.Type == VbaProjectReferenceType.Registered)
            {
                buffer.WriteByte(123);
            }
            else if (reference.Type == VbaProjectReferenceType.Project)
            {
                // The reference is serialized with BinaryWriter, so the lengths are little-endian
                // uint values, and the data ends with a 0 byte.
                MemoryStream referenceStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(referenceStream);
                byte[] libidBytes = encoding.GetBytes(reference.Libid);
                writer.Write((uint)libidBytes.Length);
                writer.Write(libidBytes, 0, libidBytes.Length);
                if (reference.RelativeLibid != null)
                {
                    byte[] relativeBytes = encoding.GetBytes(reference.RelativeLibid);
                    writer.Write((uint)relativeBytes.Length);
                    writer.Write(relativeBytes, 0, relativeBytes.Length);
                }
                writer.Write((uint)this.project.cioi);
                writer.Write((ushort)this.project.cioj);
                writer.Write((byte)0);
                int position = 0;
                byte[] referenceBytes = referenceStream.ToArray();
                referenceStream.Close();
                // Only bytes before the first 0 are copied. A 5-byte Libid writes the length bytes
                // 5, 0, 0, 0, so only the 5 is copied.
                byte value = referenceBytes[position];
                while (value != 0)
                {
                    buffer.WriteByte(value);
                    position++;
                    value = referenceBytes[position];
                }
            }
        }
        foreach (VbaModule module in this.project.Modules)
        {
            string code = module.Codes;
            ArrayList lines = new ArrayList();
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < code.Length; i++)
            {
                char ch = code[i];
                // A line ends at each CR or LF, so a CR LF pair yields an empty line; text after
                // the last break is never added.
                if (ch == '\r' || ch == '\n')
                {
                    lines.Add(line.ToString());
                    line = new StringBuilder();
                }
                else
                {
                    line.Append(ch);
                }
            }
            for (int j = 0; j < lines.Count; j++)
            {
                string text = (string)lines[j];
                // Empty lines, and lines that start with "attribute" in any letter case, are left
                // out.
                if (text.Length > 0 && !text.ToLower().StartsWith("attribute"))
                {
                    byte[] lineBytes = encoding.GetBytes(text);
                    buffer.Write(lineBytes, 0, lineBytes.Length);
                }
            }
        }
        byte[] digest = HashService.bqtd(buffer.ToArray(), HashAlgorithm.MD5);
        buffer.Close();
        return digest;
    }
}
