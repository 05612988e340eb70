/*
 * Reads the revision user list. Each userInfo child becomes a RevisionUser appended to the log
 * collection, with its time parsed as UTC, its guid stored as bytes, and its id and name.
 */
using Aspose.Cells.Xml;
using Aspose.Cells.Revisions;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
		class ImpRevisionUserNames
		{
			RevisionLogCollection _Logs;
			internal ImpRevisionUserNames(RevisionLogCollection logs)
			{
				_Logs = logs;
			}

			internal void Read(XmlTextReader rdr)
			{
				rdr.MoveToContent();
				if (rdr.IsEmptyElement)
				{
					return ;
				}
				rdr.Read();

				while (PalXmlUtil.MoveToNextElement(rdr))
				{
					// The user is added before its attributes are read. Skip then moves past every
					// element, userInfo or not, children included.
					if (rdr.LocalName == "userInfo")
					{
						RevisionUser user = new RevisionUser();
						_Logs.m_Users.Add(user);
						if (rdr.HasAttributes)
						{
							while (rdr.MoveToNextAttribute())
							{
								switch (rdr.LocalName)
								{
									case "dateTime":
										user.m_DateTime = PalDateTimeUtil.ParseUTC(rdr.Value0);
										break;

									case "guid":
										user.m_Guid = rdr.GetGuidValue().ToByteArray();
										break;

									case "id":
										user.m_Id = rdr.GetIntValue(0);
										break;

									case "name":
										user.m_Name = rdr.GetStringValue();
										break;
								}
							}
							rdr.MoveToElement();
						}
					}
					rdr.Skip();
				}
			}
		}
}
