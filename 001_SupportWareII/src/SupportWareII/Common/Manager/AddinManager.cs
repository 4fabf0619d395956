/*
 * Keeps one lazily created manager for IAddin plugins and forwards the Initialized and Closed
 * notifications only to plugins whose Enabled is true, using the plugin list held by the base
 * class.
 */
using SupportWareII.Common.Interface;

using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;

namespace SupportWareII.Common.Manager
{
    public class AddinManager : AbstractBasePluginManager<IAddin>
    {
        private static AddinManager moInstance = null;

        public AddinManager()
        {
        }

        public static AddinManager GetInstance()
        {
            if(moInstance == null)
            {
                moInstance = new AddinManager();
            }

            return moInstance;
        }

        public void Initialized()
        {
            moPlugins.FindAll(o => o.Enabled).ForEach(o => o.Initialized());
        }

        public void Closed()
        {
            moPlugins.FindAll(o => o.Enabled).ForEach(o => o.Closed());
        }
    }
}
