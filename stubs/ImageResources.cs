// Stand-in for the vendor's image library (namespace SeeTec.ImageResources). Its images are
// blank placeholders: the manifest resources SeeTec.ImageResources.AdminTool.* in this
// assembly, and an empty bitmap for each identifier.
using System;
using System.Drawing;

namespace SeeTec.ImageResources
{
    public enum ImageIdentifier
    {
        VMS_IND_VideoManagementSystem_Logo
    }

    public static class ImageCacheManager
    {
        public static Image GetImage(Guid installationID, ImageIdentifier identifier, int size)
        {
            return new Bitmap(size, size);
        }
    }
}
