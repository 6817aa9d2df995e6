// Stand-in for the vendor's base library (namespace SeeTec.Base): logging to a file, the
// installation directory, paths, error codes, hex, DES with padding, the UI dispatcher and
// wait cursor, method results. Only the members that the administration tool calls.
using System;
using System.IO;
using System.Windows.Forms;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace SeeTec.Base
{
    public enum Error
    {
        OK,
        Unknown
    }

    public class MethodResult<T>
    {
        public Error Result { get; set; }
        public T ReturnValue { get; set; }
    }

    public class Logger
    {
        private readonly string name;

        internal Logger(string name)
        {
            this.name = name;
        }

        public void Info(string method, string text)
        {
            LoggerFactory.Write("INFO ", name, method, text);
        }

        public void Error(string method, string text)
        {
            LoggerFactory.Write("ERROR", name, method, text);
        }
    }

    public static class LoggerFactory
    {
        private static string logFile;

        public static Logger GetLogger(Type type)
        {
            return new Logger(type.Name);
        }

        /// <summary>
        /// The stand-in has no logging configuration of its own: configFile is ignored and every
        /// logger appends to logFile, whose folder is created.
        /// </summary>
        public static void InitFromFileOrDefault(string configFile, string logFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(logFile));
            LoggerFactory.logFile = logFile;
        }

        internal static void Write(string level, string logger, string method, string text)
        {
            if (logFile == null)
            {
                return;
            }
            File.AppendAllText(logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}.{3}:{4}{5}", DateTime.Now, level, logger, method, text, Environment.NewLine));
        }
    }

    public static class EnvironmentUtils
    {
        /// <summary>
        /// The installation is named by VMS_INSTALLATION_DIRECTORY; without it, the program's own folder.
        /// </summary>
        public static string GetInstallationDirectory()
        {
            string dir = Environment.GetEnvironmentVariable("VMS_INSTALLATION_DIRECTORY");
            return string.IsNullOrEmpty(dir) ? AppDomain.CurrentDomain.BaseDirectory : dir;
        }
    }

    public static class FileUtils
    {
        public static string CombinePath(params string[] parts)
        {
            return Path.Combine(parts);
        }
    }

    public static class StringUtils
    {
        public static byte[] StringToByteArrayHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            }
            return bytes;
        }

        public static string ByteArrayToStringHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }

    /// <summary>
    /// DES in ECB mode on whole 8-byte blocks, through BouncyCastle: the credential files use an
    /// all-zero key, which the framework's DES refuses as weak.
    /// </summary>
    public static class CryptUtils
    {
        public static Error EncryptDES(byte[] key, byte[] text, out byte[] cryptogram)
        {
            cryptogram = RunDES(true, key, text);
            return Error.OK;
        }

        public static Error DecryptDES(byte[] key, byte[] cryptogram, out byte[] text)
        {
            text = RunDES(false, key, cryptogram);
            return Error.OK;
        }

        private static byte[] RunDES(bool encrypt, byte[] key, byte[] input)
        {
            DesEngine engine = new DesEngine();
            engine.Init(encrypt, new KeyParameter(key));
            byte[] output = new byte[input.Length];
            for (int offset = 0; offset < input.Length; offset += engine.GetBlockSize())
            {
                engine.ProcessBlock(input, offset, output, offset);
            }
            return output;
        }

        /// <summary>
        /// Pads to a whole number of blocks with n bytes of value n (1 to blockSize).
        /// </summary>
        public static byte[] AddPadding(int blockSize, byte[] bytes)
        {
            int pad = blockSize - bytes.Length % blockSize;
            byte[] padded = new byte[bytes.Length + pad];
            Array.Copy(bytes, padded, bytes.Length);
            for (int i = bytes.Length; i < padded.Length; i++)
            {
                padded[i] = (byte)pad;
            }
            return padded;
        }

        /// <summary>
        /// Undoes AddPadding; bytes without a valid padding come back as they are.
        /// </summary>
        public static byte[] RemovePadding(byte[] bytes)
        {
            int pad = bytes.Length == 0 ? 0 : bytes[bytes.Length - 1];
            if (pad == 0 || pad > bytes.Length)
            {
                return bytes;
            }
            byte[] text = new byte[bytes.Length - pad];
            Array.Copy(bytes, text, text.Length);
            return text;
        }
    }

    public static class DelegateUtils
    {
        /// <summary>
        /// The stand-in dispatches nothing to other threads: the tool calls it only from the thread
        /// of its user interface.
        /// </summary>
        public static void SetDispatcherThread()
        {
        }

        /// <summary>
        /// The wait cursor over every open window of the program.
        /// </summary>
        public static bool WaitCursor
        {
            get { return Application.UseWaitCursor; }
            set { Application.UseWaitCursor = value; }
        }
    }
}
