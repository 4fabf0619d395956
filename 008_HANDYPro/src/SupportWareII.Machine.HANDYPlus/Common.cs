/*
 * Holds the machine name string as a shared constant for this plugin.
 */
namespace SupportWareII.Machine.HANDYPlus
{
    public class Common
    {
        public const string MACHINE_NAME = "HANDYSURF+";
    }
}
