/*
 * Reads each service's XML settings file from the conf folder below the installation directory,
 * keeps each loaded object with a flag that is set when its file could not be loaded, and lists
 * the machine's IPv4 addresses for selection. Each holder class owns a static ConfigurationUtils
 * whose FileName is set during Init's load, and its write method stores back through that same
 * instance, so writes go to the right file only after Init has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Serialization;
using SeeTec.Base;
using SeeTec.Base.Configuration;
using SeeTec.Business.ServiceConfiguration;
using SeeTec.TextResources;

namespace AdministrationTool.Configuration
{
    /// <summary>
    /// The service configuration of the installation: one XML file per service under
    /// &lt;installation&gt;/conf. A service is available when its file loads.
    /// </summary>
    public class Configuration
    {
        public string InstallationDirectory;
        public List<string> IpAddresses = new List<string>();
        public NetworkPassword NetPassword;
        public bool EntMgrNotAvailable;
        public EntityManager EntManager = new EntityManager();
        public bool DbNotAvailable;
        public Database Database;
        public bool MdsMgrNotAvailable;
        public MdsManager MdsManager;
        public bool OpcMgrNotAvailable;
        public OpcManager OpcManager;
        public bool CmMgrNotAvailable;
        public CmManager CmManager;
        public bool UserCredentialNotAvailable { get; set; }
        public UserCredentials Credentials { get; set; }
        public bool CredentialsChecked { get; set; }

        /// <summary>
        /// Init must run before the flags, IsCSS or any write method are used; it can be called
        /// again, since the address list is cleared before it is refilled.
        /// </summary>
        public void Init()
        {
            InstallationDirectory = EnvironmentUtils.GetInstallationDirectory();
            EntManager.Conf = Load(EntityManager.Utils, "EntityManager.xml");
            EntMgrNotAvailable = EntManager.Conf == null;
            Database = Load(Database.Utils, "Database.xml");
            DbNotAvailable = Database == null;
            MdsManager = Load(MdsManager.Utils, "MDS.xml");
            MdsMgrNotAvailable = MdsManager == null;
            OpcManager = Load(OpcManager.Utils, "OPC.xml");
            OpcMgrNotAvailable = OpcManager == null;
            CmManager = Load(CmManager.Utils, "CM.xml");
            CmMgrNotAvailable = CmManager == null;
            // A missing network password file gives an empty object instead of null, and Load has
            // already set the file name, so a later Store writes to that path.
            NetPassword = Load(NetworkPassword.Utils, "NetworkPassword.xml") ?? new NetworkPassword();
            Credentials = UserCredentials.Load();
            UserCredentialNotAvailable = Credentials == null;
            // Credentials count as checked only when they were loaded.
            CredentialsChecked = !UserCredentialNotAvailable;

            IpAddresses.Clear();
            // The first entry is the localized automatic choice; the IPv4 unicast addresses of
            // every network interface follow it.
            IpAddresses.Add(Resource1.Automatic);
            IpAddresses.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString()));
        }

        /// <summary>
        /// Points the shared utils instance at conf/fileName under the installation directory in
        /// long format and loads it; Init treats a null result as an unavailable service.
        /// </summary>
        private T Load<T>(ConfigurationUtils<T> utils, string fileName) where T : class
        {
            utils.ShortFormat = false;
            utils.FileName = FileUtils.CombinePath(InstallationDirectory, "conf", fileName);
            return utils.LoadFromFile();
        }

        /// <summary>
        /// The installation is a core service server.
        /// </summary>
        public bool IsCSS
        {
            // Short-circuits so Conf is not read when the entity manager file failed to load.
            get { return !EntMgrNotAvailable && EntManager.Conf.IsCSS; }
        }

        /// <summary>
        /// Something answers on localhost at the entity manager's port.
        /// </summary>
        public bool EntMgrRunning
        {
            get
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        // Wait returns false after one second without a connection, so a silent
                        // port gives false rather than blocking; Connected confirms that the
                        // attempt succeeded.
                        return client.ConnectAsync("localhost", EntManager.Conf.Serverport).Wait(1000) && client.Connected;
                    }
                }
                catch (Exception)
                {
                    // Any exception, such as a refused connection or a missing entity manager
                    // configuration, reports not running.
                    return false;
                }
            }
        }
    }

    public class EntityManager
    {
        internal static readonly ConfigurationUtils<EntityManagerConfiguration> Utils = new ConfigurationUtils<EntityManagerConfiguration>();

        public EntityManagerConfiguration Conf;

        public bool WriteEntConfiguration()
        {
            return Utils.StoreToFile(Conf);
        }
    }

    public class Database
    {
        internal static readonly ConfigurationUtils<Database> Utils = new ConfigurationUtils<Database>();

        public string Name;
    }

    public class MdsManager
    {
        internal static readonly ConfigurationUtils<MdsManager> Utils = new ConfigurationUtils<MdsManager>();

        public List<Zone> Zones = new List<Zone>();
        public string ServerAddress;
        public string EntMgrHost;
        public int EntMgrPort;

        public bool WriteMDSConfiguration()
        {
            return Utils.StoreToFile(this);
        }
    }

    public class OpcManager
    {
        internal static readonly ConfigurationUtils<OpcManager> Utils = new ConfigurationUtils<OpcManager>();

        public int OPCPort;
        public string CoreServiceHost;
        public int CoreServicePort;
        public string ServerAddress;

        public bool WriteOPCConfiguration()
        {
            return Utils.StoreToFile(this);
        }
    }

    public class CmManager
    {
        internal static readonly ConfigurationUtils<CmManager> Utils = new ConfigurationUtils<CmManager>();

        public string EntMgrHost;
        public int EntMgrPort;
        public string ServerAddress;

        public bool WriteCMConfiguration()
        {
            return Utils.StoreToFile(this);
        }
    }

    /// <summary>
    /// The installation's network password, encrypted as UserCredentials encrypts its own.
    /// </summary>
    public class NetworkPassword : UserCredentials
    {
        internal static readonly ConfigurationUtils<NetworkPassword> Utils = new ConfigurationUtils<NetworkPassword>();

        /// <summary>
        /// XmlIgnore keeps the plain password out of the serialized file; it reads and writes the
        /// inherited NASPassPlain.
        /// </summary>
        [XmlIgnore]
        public string PasswordPlain
        {
            get { return NASPassPlain; }
            set { NASPassPlain = value; }
        }

        /// <summary>
        /// Hides the base Store, so only a call through a NetworkPassword reference writes via this
        /// class's utils to NetworkPassword.xml.
        /// </summary>
        public new bool Store()
        {
            return Utils.StoreToFile(this);
        }
    }
}
