// Stand-in for the vendor's business-logic library and the entity manager server behind it
// (namespaces SeeTec.BusinessLogic and SeeTec.BusinessLogic.HeavyweightEntities). It runs in
// process: the installation's users are kept in <installation>/conf/Users.xml with salted
// SHA-256 password hashes. Only the members that the administration tool calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SeeTec.Base;
using SeeTec.Base.Configuration;
using SeeTec.BusinessLogic.HeavyweightEntities;

namespace SeeTec.BusinessLogic.HeavyweightEntities
{
    public class User
    {
        public long ID;
        public string Name;
        public string PasswordHash;
        public string Password2Hash;
        public bool ForceSecurePassword;
        public DateTime LastPassChange;
        /// <summary>
        /// The user has to change the password at the next login.
        /// </summary>
        public bool MustChangePassword;

        public void UpdateLastPassChange()
        {
            LastPassChange = DateTime.Now;
        }
    }
}

namespace SeeTec.BusinessLogic
{
    public class ClientLoginInfo
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Password2 { get; set; }
        public int Port { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// Called when the user has to change the password; false makes the login fail.
        /// </summary>
        public Func<bool> ChangePassword { get; set; }
        public Guid InstallationID { get; set; }
    }

    /// <summary>
    /// The users file of the installation.
    /// </summary>
    public class UserStore
    {
        private static readonly ConfigurationUtils<UserStore> Utils = new ConfigurationUtils<UserStore>();

        public string Salt;
        public List<User> Users = new List<User>();

        internal static UserStore Load()
        {
            Utils.FileName = FileUtils.CombinePath(EnvironmentUtils.GetInstallationDirectory(), "conf", "Users.xml");
            return Utils.LoadFromFile() ?? new UserStore();
        }

        internal Error Store()
        {
            return Utils.StoreToFile(this) ? Error.OK : Error.Unknown;
        }

        internal User Find(long userID)
        {
            return Users.FirstOrDefault(u => u.ID == userID);
        }

        internal static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return StringUtils.ByteArrayToStringHex(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
            }
        }
    }

    public class InstallationManager
    {
        private static readonly InstallationManager Instance = new InstallationManager();
        private readonly Dictionary<Guid, InstallationFacade> installations = new Dictionary<Guid, InstallationFacade>();

        public static InstallationManager GetInstance()
        {
            return Instance;
        }

        public List<Guid> GetInstallationIDs()
        {
            return installations.Keys.ToList();
        }

        public static string GetLongInstallationName(Guid installationID)
        {
            return string.Format("{0} ({1})", EnvironmentUtils.GetInstallationDirectory(), installationID);
        }

        /// <summary>
        /// Logs the user in and registers the installation under a new ID, which is also put into
        /// loginInfo. A user who has a second password must give it too. A user who has to change
        /// the password is asked through loginInfo.ChangePassword first; a refusal fails the login.
        /// </summary>
        public MethodResult<Guid> Init(ClientLoginInfo loginInfo)
        {
            UserStore store = UserStore.Load();
            User user = store.Users.FirstOrDefault(u => u.Name == loginInfo.User);
            if (user == null || user.PasswordHash != UserStore.Hash(store.Salt, loginInfo.Password) ||
                (user.Password2Hash != null && user.Password2Hash != UserStore.Hash(store.Salt, loginInfo.Password2)))
            {
                return new MethodResult<Guid> { Result = Error.Unknown };
            }

            InstallationFacade installation = new InstallationFacade(Guid.NewGuid(), store.Salt, user.ID);
            installations.Add(installation.ID, installation);
            loginInfo.InstallationID = installation.ID;
            if (user.MustChangePassword && (loginInfo.ChangePassword == null || !loginInfo.ChangePassword()))
            {
                installation.Dispose();
                return new MethodResult<Guid> { Result = Error.Unknown };
            }
            return new MethodResult<Guid> { Result = Error.OK, ReturnValue = installation.ID };
        }

        /// <summary>
        /// Null when no installation is registered under that ID.
        /// </summary>
        public InstallationFacade GetInstallation(Guid installationID)
        {
            InstallationFacade installation;
            installations.TryGetValue(installationID, out installation);
            return installation;
        }

        internal void Remove(Guid installationID)
        {
            installations.Remove(installationID);
        }
    }

    public class InstallationFacade : IDisposable
    {
        internal InstallationFacade(Guid id, string salt, long userID)
        {
            ID = id;
            Salt = salt;
            AuthAgent = new AuthAgent { CurrentUserID = userID };
            EntityAgent = new EntityAgent();
        }

        internal Guid ID { get; private set; }
        public string Salt { get; private set; }
        public AuthAgent AuthAgent { get; private set; }
        public EntityAgent EntityAgent { get; private set; }

        /// <summary>
        /// Logs the user off; the installation stays registered until Dispose.
        /// </summary>
        public void Disconnect()
        {
            AuthAgent.CurrentUserID = 0;
        }

        public void Dispose()
        {
            InstallationManager.GetInstance().Remove(ID);
        }
    }

    public class AuthAgent
    {
        public long CurrentUserID { get; internal set; }

        public User GetUser(long userID)
        {
            return UserStore.Load().Find(userID);
        }

        /// <summary>
        /// Stores the hashes of the new passwords (a null second password removes it) and clears
        /// the user's must-change mark.
        /// </summary>
        public Error SetPasswordWithPlainPass(long userID, string password, string password2, string salt)
        {
            UserStore store = UserStore.Load();
            User user = store.Find(userID);
            if (user == null)
            {
                return Error.Unknown;
            }
            user.PasswordHash = UserStore.Hash(salt, password);
            user.Password2Hash = password2 == null ? null : UserStore.Hash(salt, password2);
            user.MustChangePassword = false;
            return store.Store();
        }
    }

    public class EntityAgent
    {
        public MethodResult<T> GetHeavyweightEntityByID<T>(long id) where T : class
        {
            T entity = UserStore.Load().Find(id) as T;
            return new MethodResult<T> { Result = entity == null ? Error.Unknown : Error.OK, ReturnValue = entity };
        }

        /// <summary>
        /// Saves a user entity under its ID.
        /// </summary>
        public Error SetEntity(object entity)
        {
            User user = entity as User;
            UserStore store = UserStore.Load();
            int index = user == null ? -1 : store.Users.FindIndex(u => u.ID == user.ID);
            if (index < 0)
            {
                return Error.Unknown;
            }
            store.Users[index] = user;
            return store.Store();
        }
    }
}
