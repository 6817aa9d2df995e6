// Stand-in for the vendor's service configuration classes (namespace
// SeeTec.Business.ServiceConfiguration): the entity manager's settings, kept in
// <installation>/conf/EntityManager.xml.
namespace SeeTec.Business.ServiceConfiguration
{
    public class EntityManagerConfiguration
    {
        public string ServerAddress;
        public int Serverport;
        public string CoreServiceHost;
        public int? CoreServicePort;
        /// <summary>
        /// The installation is a core service server.
        /// </summary>
        public bool IsCSS;
    }
}
