/*
 * Base for conversion options that gathers input and output data sources in insertion order and
 * opens them as streams by index; derived types name the operation through OperationName.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    public abstract class PdfConverterOptions : IPluginOptions, IInputCollector, IOutputCollector
    {
        private List<IDataSource> inputs;

        private List<IDataSource> outputs;
        
        public abstract string OperationName { get; }
        internal PdfConverterOptions()
        {
            this.inputs = new List<IDataSource>();
            this.outputs = new List<IDataSource>();
        }

        public List<IDataSource> Inputs => this.inputs;

        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs => this.outputs;
        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// A File source opens a new read-only FileStream that the caller owns. A Stream source
        /// returns the supplied stream itself, so disposing the result also closes the caller's
        /// stream. Any other type throws ArgumentException.
        /// </summary>
        internal Stream OpenInputStream(int i)
        {
            switch (this.Inputs[i].DataType)
            {
                case DataType.File:
                    return File.OpenRead((this.Inputs[i] as FileDataSource).Path);

                case DataType.Stream:
                    return (this.Inputs[i] as StreamDataSource).Data;

                default:
                    throw new ArgumentException("Incorrect input data type.");
            }
        }

        /// <summary>
        /// File.Create creates the file at the path or truncates it if it exists. Stream sources
        /// are returned as given, any other type throws, and an index past the end of the list
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal Stream OpenOutputStream(int i)
        {
            switch (this.Outputs[i].DataType)
            {
                case DataType.File:
                    return File.Create((this.Outputs[i] as FileDataSource).Path);

                case DataType.Stream:
                    return (this.Outputs[i] as StreamDataSource).Data;

                default:
                    throw new ArgumentException("Incorrect output data type.");
            }
        }
    }
}
