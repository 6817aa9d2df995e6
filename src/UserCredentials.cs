/*
 * Keeps a user name and a DES-encrypted password in conf\NASUserCredentials.xml under the
 * installation directory, loading and saving through a shared ConfigurationUtils. Only User and
 * the hex Password are serialized. NASPassPlain converts between plain text and Password using the
 * private Key.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

using SeeTec.Base;
using SeeTec.Base.Configuration;

using DesUtils = SeeTec.Base.CryptUtils;

namespace AdministrationTool
{
	public class UserCredentials
	{
		private static ConfigurationUtils<UserCredentials> Utils = new ConfigurationUtils<UserCredentials>();
		public static UserCredentials Conf = new UserCredentials();
		
		static UserCredentials()
		{
			Utils.ShortFormat = false;
			String sInstallationDir = EnvironmentUtils.GetInstallationDirectory();
			if (String.IsNullOrEmpty(sInstallationDir))
			{
				sInstallationDir = EnvironmentUtils.GetInstallationDirectory();
			}
			// FileInfo.FullName turns the joined installation path into an absolute path before it
			// is given to Utils.
			FileInfo CfgFile = new FileInfo(Path.Combine(sInstallationDir, "conf\\NASUserCredentials.xml"));
			Utils.FileName = CfgFile.FullName;
		}
		
		private byte[] Key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		public string User { get; set; }
		[XmlIgnore]
		public string NASPassPlain 
		{
			get 
			{
				// If decryption throws, the exception is swallowed, and the empty array still goes
				// on to RemovePadding and UTF-8 decoding.
				byte[] cryptogram = StringUtils.StringToByteArrayHex(Password); byte[] text = new byte[0];
				try { DesUtils.DecryptDES(Key, cryptogram, out text); }
				catch (System.Exception) { };
				text = DesUtils.RemovePadding(text);
				return Encoding.UTF8.GetString(text);
			}
			set 
			{
				byte[] text = System.Text.Encoding.UTF8.GetBytes(value);
				// The UTF-8 bytes are padded before encryption, and the cryptogram is kept only as
				// hex in Password, which is the form that is written to the file.
				byte[] paddedText = DesUtils.AddPadding(16, text); byte[] cryptogram = new byte[0];
				try { DesUtils.EncryptDES(Key, paddedText, out cryptogram); }
				catch (System.Exception) { };
				Password = StringUtils.ByteArrayToStringHex(cryptogram);
			}
		}
		public string Password { get; set; }

		public UserCredentials()
		{
			User = "";
			// This runs after the field initializers, so Key is already set. A new instance
			// therefore gets the encrypted empty string in Password rather than null.
			NASPassPlain = "";
		}

		public static UserCredentials Load()
		{
			return Utils.LoadFromFile();
		}

		public bool Store()
		{
			return Utils.StoreToFile(this);
		}
	}
}
