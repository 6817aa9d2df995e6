namespace AdministrationTool.Configuration
{
    /// <summary>
    /// A recording zone of the media database service.
    /// </summary>
    public class Zone
    {
        /// <summary>
        /// Size limit in bytes; -1 is unlimited.
        /// </summary>
        public long MaxSize;
        public string Path;
        public string Type;
    }
}
