/*
 * Serializes one connection to XML through a shared stream writer. WriteConnection opens the
 * element and writes its attributes, then the X, Y, DirX, DirY, type, auto-generation and prompt
 * child elements in a fixed order, and finally closes the element. Each Write* helper emits a
 * single child element, so calling one alone needs an element already opened by the caller.
 */
using System;
using Aspose.Diagram;

internal sealed class ConnectionWriter2
{
	private Connection connection;

	private XmlStreamWriter writer;

	internal ConnectionWriter2(Connection connection, XmlStreamWriter writer)
	{
		this.connection = connection;
		this.writer = writer;
	}

	internal void WriteConnection()
	{
		this.writer.StartElement(StringTable.GetString2(-231419251));
		this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231413361));
		this.writer.WriteAttribute(StringTable.GetString2(-231419198), this.connection.IX);
		// One name attribute carries Name when it is non-empty, and NameU otherwise.
		bool flag = this.connection.Name.Length > 0;
		if (flag)
		{
			this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), this.connection.Name);
		}
		else
		{
			this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), this.connection.NameU);
		}
		this.WriteX();
		this.WriteY();
		this.WriteDirX();
		this.WriteDirY();
		this.WriteType();
		this.WriteAutoGen();
		this.WriteConnectionPrompt();
		this.writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), this.connection.X);
	}

	internal void WriteY()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), this.connection.Y);
	}

	internal void WriteDirX()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412298), this.connection.DirX);
	}

	internal void WriteDirY()
	{
		this.writer.WriteDoubleValueElement(StringTable.GetString2(-231412343), this.connection.DirY);
	}

	internal void WriteType()
	{
		// The type is written as a formula element from its Ufe together with its value cast to
		// int.
		this.writer.WriteFormulaElement(StringTable.GetString2(-231412324), this.connection.Type.Ufe, (int)this.connection.Type.Value);
	}

	internal void WriteAutoGen()
	{
		this.writer.WriteBoolValueElement(StringTable.GetString2(-231412329), this.connection.AutoGen);
	}

	internal void WriteConnectionPrompt()
	{
		this.writer.WriteStrValueElement(StringTable.GetString2(-231412635), this.connection.Prompt);
	}
}
