/*
 * Decodes a binary formula record: the constructor extracts the record's text, ReadRecords splits
 * the bytes after the opcode into operand records, and Evaluate replays those records on a string
 * stack to rebuild the formula text. Evaluate works only on records already collected, so
 * ReadRecords must run first.
 */
using System;

internal sealed class FormulaParser2 : FormulaBase2
{
	public FormulaParser2(OperandDecoder function, byte[] data, int version)
	{
		m_version = version;
		m_function = function;
		m_data = data;
		ParseData();
	}

	public int GetOpcode()
	{
		return m_opcode;
	}

	public string GetText()
	{
		return m_text;
	}

	public byte[] GetData()
	{
		return m_data;
	}

	[ConditionalWriteAttribute(true)]
	public override void ReadRecords()
	{
		if (m_processed)
			return;

		GetRecords().Clear();
		if (m_version <= 5)
			m_opcode = m_data[3];
		else
			m_opcode = m_data[5];
		// Operands start right after the opcode: offset 4 for version 5 and below, 6 otherwise. A
		// null operand clears the list, so a partial decode leaves no records at all.
		int offset = m_version <= 5 ? 4 : 6;
		while (offset < m_data.Length - 1)
		{
			RecordBase o = m_function.ReadOperand(m_data, offset);
			if (o != null)
			{
				GetRecords().AddRecord(o);
				offset += o.GetLength();
			}
			else
			{
				GetRecords().Clear();
				break;
			}
		}
		m_processed = true;
	}

	public string Evaluate()
	{
		int i;
		string res = string.Empty;
		m_exStack.Clear();
		foreach (RecordBase rule in GetRecords())
		{
			try
			{
				// Each record pops GetCode() strings, filling the array from the end so the
				// earliest pushed value lands at index 0; a stack that runs short clears
				// everything and stops evaluation.
				string[] elems = new string[rule.GetCode()];
				for (i = rule.GetCode() - 1; i >= 0; i--)
				{
					if (m_exStack.Depth() == 0)
						throw new System.Exception();
					else
						elems[i] = m_exStack.Pop();
				}
				if (rule.IsEmpty())
				{
					m_exStack.Push(string.Format(StringTable.GetString2(-231453605), StringTable.GetString2(-231433990), rule.FormatText(elems)));
				}
				else
					m_exStack.Push(rule.FormatText(elems));
			}
			catch (System.Exception)
			{
				m_exStack.Clear();
				break;
			}
		}
		// A result is returned only when exactly one string remains; any other depth gives an
		// empty string.
		if (m_exStack.Depth() == 1)
			res = m_exStack.Pop();
		return res;
	}

	private void ParseData()
	{
		m_opcode = m_data[5];
		// Byte 6 picks where the text starts: 96 means offset 8 and 105 means offset 11. Version 6
		// reads a null-terminated string and other versions a Unicode one, and any other byte
		// leaves m_text empty.
		switch (m_data[6])
		{
			case 96:
				if (m_version == 6)
					m_text = BinaryConverter.ReadNullTerminatedString(m_data, 8);
				else
					m_text = BinaryConverter.ReadUnicodeStringFrom(m_data, 8);
				break;
			case 105:
				if (m_version == 6)
					m_text = BinaryConverter.ReadNullTerminatedString(m_data, 11);
				else
					m_text = BinaryConverter.ReadUnicodeStringFrom(m_data, 11);
				break;
			default:
				break;
		}
	}

	private bool m_processed;
	private int m_opcode;
	private string m_text = string.Empty;
	private StringStack m_exStack = new StringStack();
	private int m_version;
	private byte[] m_data;
	private OperandDecoder m_function;
}
