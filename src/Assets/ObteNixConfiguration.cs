/*
 * Global static settings: an AR mode flag and a download base address.
 */
namespace Assets
{
    public static class ObteNixConfiguration
    {
        public static bool ARMode = true;
        public static string DOWNLOAD_LOCATION = "http://mod.downloads.example/furnitureapp/";
    }
}
