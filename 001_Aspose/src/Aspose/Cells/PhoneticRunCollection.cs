/*
 * Typed list of phonetic runs with two ways to duplicate them. GetCopy builds a fresh collection
 * of new run objects, while Copy appends new copies of another collection's runs to this one.
 */
using System.Collections;


namespace Aspose.Cells
{
	internal class PhoneticRunCollection : CollectionBase<PhoneticRun>
	{
		internal void Add(PhoneticRun run)
		{
			InnerList.Add(run);
		}

		public PhoneticRun this[int index]
		{
			get
			{
				return (PhoneticRun)InnerList[index];
			}
 
		}

		internal PhoneticRunCollection GetCopy()
		{
			PhoneticRunCollection rc = new PhoneticRunCollection();
			foreach(PhoneticRun run in this)
			{
				PhoneticRun newRun = new PhoneticRun();
				newRun.StartIndex = run.StartIndex;
				newRun.Length=run.Length;
				newRun.Value=run.Value;
				rc.InnerList.Add(newRun);
			}
			return rc;
		}

		/// <summary>
		/// Existing runs are kept, so the result holds this collection's runs followed by the
		/// source's runs.
		/// </summary>
		internal void Copy(PhoneticRunCollection source, CopyOptions options)
		{
			foreach(PhoneticRun run in source)
			{
				PhoneticRun newRun = new PhoneticRun();
				newRun.StartIndex = run.StartIndex;
				newRun.Length=run.Length;
				newRun.Value=run.Value;
				Add(newRun);
			}
		}
	}
}
