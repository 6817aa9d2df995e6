/*
 * Holds the administration tool's settings, which are currently a culture identifier, and reads or
 * writes them as VMS_Administration.xml beside the running assembly through one shared
 * ConfigurationUtils. On first access, Conf creates an empty default instead of reading the file,
 * so file contents reach it only when a Load result is assigned to Conf.
 */
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Reflection;

using SeeTec.Business.ServiceConfiguration;
using SeeTec.Base;
using SeeTec.Base.Configuration;

namespace AdministrationTool
{
	public class SeeTecAdministrationConf
	{
		private static ConfigurationUtils<SeeTecAdministrationConf> Utils = new ConfigurationUtils<SeeTecAdministrationConf>();

		[XmlIgnore]
		private static SeeTecAdministrationConf Instance = null;

		public int LCID;
		
		static SeeTecAdministrationConf()
		{
			Utils.ShortFormat = false;
			// The CodeBase URI is turned into a local path, so the file is found in the assembly's
			// folder rather than the working directory.
			Utils.FileName = SeeTec.Base.FileUtils.CombinePath(Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "VMS_Administration.xml");
		}

		public static SeeTecAdministrationConf Conf
		{
			get
			{
				if (Instance == null)
				{
					Instance = CreateDefault();
				}
				return Instance;
			}
			set { Instance = value; }
		}

		public static SeeTecAdministrationConf CreateDefault()
		{
			return new SeeTecAdministrationConf()
			{

			};
		}

		public static SeeTecAdministrationConf Load()
		{
			// FileName is set again before every load and store, to the same path the static
			// constructor uses.
			Utils.FileName = SeeTec.Base.FileUtils.CombinePath(Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "VMS_Administration.xml");
			return Utils.LoadFromFile();
		}

		[XmlIgnore]
		public CultureInfo Culture
		{
			get
			{
				// A fresh instance has LCID 0, and setting null writes -1, so both give null. Any
				// positive LCID builds a culture with user overrides turned off.
				if (LCID > 0)
					return new CultureInfo(LCID, false);

				return null;
			}

			set
			{
				LCID = value == null ? (-1) : value.LCID;
			}
		}

		public bool Store()
		{
			Utils.FileName = SeeTec.Base.FileUtils.CombinePath(Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "VMS_Administration.xml");
			return Utils.StoreToFile(this);
		}
	}
}
