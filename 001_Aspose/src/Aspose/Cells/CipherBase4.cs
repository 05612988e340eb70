/*
 * Abstract base for record handlers built from a record id and given a ReadContext; subclasses
 * must supply opening, saving and info. IsReadOnly decides which guard fires: by default GetData
 * returns null and Commit passes while LoadFromStream throws code 10, and a read-only override
 * reverses each of these.
 */
using System.IO;
using System.Text;

namespace Aspose.Cells
{
	internal abstract class CipherBase4 : RecordBase5
	{
		protected CipherBase4(int recordId)
		{
			this.RecordId = recordId;
		}

		public virtual void SetOptions(ReadContext options)
		{
			this.options = options;
		}

		/// <summary>
		/// This method and ExportStream throw code 80 unless a subclass overrides them.
		/// </summary>
		public virtual void ApplyLoadSourceUnsupported(EncryptionOptions encryption)
		{
			throw new ShortCodeException(80);
		}

		public virtual bool IsReadOnly()
		{
			return false;
		}

		public virtual byte[] GetData()
		{
			if (this.IsReadOnly())
			{
				throw new ShortCodeException(80);
			}
			return null;
		}

		public virtual void Commit()
		{
			if (this.IsReadOnly())
			{
				throw new ShortCodeException(10);
			}
		}

		public virtual void LoadFromStream(Stream stream)
		{
			if (!this.IsReadOnly())
			{
				throw new ShortCodeException(10);
			}
		}

		public virtual short[] GetRecordIds()
		{
			return null;
		}

		public virtual void Reset()
		{
		}

		public virtual void ApplySource(EncryptionOptions encryption)
		{
		}

		public virtual void ExportStream(Stream stream)
		{
			throw new ShortCodeException(80);
		}

		public virtual bool IsWritable()
		{
			return true;
		}

		public abstract void Open();

		public abstract void OpenFrom(ISourceAdapter source);

		public abstract void SaveTo(ISourceAdapter target);

		public abstract void SaveToStream(Stream stream);

		public abstract Decoder GetInfo();

		protected readonly int RecordId;

		protected ReadContext options;
	}
}
