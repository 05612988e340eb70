/*
 * Holds the input and output data sources of a form plugin call in two lists created once per
 * instance, so Inputs and Outputs are never null. Internal helpers let a plugin check the kind of
 * its inputs before reading a file path.
 */
using System;
using System.Collections.Generic;

using DraneZo.Facades;
using Resources = DraneZo.Plugins.Resources.Properties.Resources;

namespace DraneZo.Plugins
{
	public abstract class FormOptions : IPluginOptions, IPluginInputs, IOutputHolder
	{
		private readonly List<IDataSource> m_InputCollection;
		private readonly List<IDataSource> m_OutputCollection;

		/// <summary>
		/// Initializes a new instance of the <see cref="FormOptions"/> class.
		/// </summary>
		protected FormOptions()
		{
			m_InputCollection = new List<IDataSource>();
			m_OutputCollection = new List<IDataSource>();
		}

		/// <summary>
		/// Only the first input is checked, so inputs [file, stream] give true.
		/// </summary>
		internal bool HasFileInput()
		{
			if (Inputs.Count < 1)
			{
				return false;
			}
			else
			{
				return Inputs[0] is FileDataSource ? true : false;
			}
		}

		/// <summary>
		/// An empty input list gives false, not true.
		/// </summary>
		internal bool AllInputsAreFiles()
		{
			if (Inputs.Count < 1)
			{
				return false;
			}
			else
			{
				foreach (var input in Inputs)
				{
					if (!(input is FileDataSource))
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Casts the first input without a check, so callers first confirm HasFileInput, as
		/// FormFlattener does.
		/// </summary>
		internal string GetInputFilePath()
		{
			return (Inputs[0] as FileDataSource).Path;
		}

		public List<IDataSource> Inputs
		{
			get { return m_InputCollection; }
		}

		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		public List<IDataSource> Outputs
		{
			get { return m_OutputCollection; }
		}

		public void AddOutput(IDataSource saveDataSource)
		{
			Outputs.Add(saveDataSource);
		}
	}
}
