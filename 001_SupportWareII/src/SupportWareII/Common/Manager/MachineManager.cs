/*
 * Specializes the plugin manager for machine plugins and exposes it as one lazily created shared
 * instance. The base constructor loads the plugins and sets their enabled flags, so the list is
 * filled on the first GetInstance call. The lookups here go by MachineTypeName and search all
 * loaded plugins, including those the base class marked disabled.
 */
using System.Collections.Generic;
using System.Linq;

using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;

namespace SupportWareII.Common.Manager
{
    /// <summary>
    /// マシンマネージャクラス
    /// </summary>
    public class MachineManager : AbstractBasePluginManager<IMachine>
    {
        /// <summary> The instance</summary>
        private static MachineManager moInstance = null;

        /// <summary>
        /// プラグインリストから、MachineTypeName プロパティの一覧を取得する。
        /// </summary>
        public List<string> GetMachineTypeNameList 
        {
            get
            {
                // Disabled plugins are included, so a type name can appear more than once when
                // several versions are loaded.
                return this.moPlugins.Select(o => o.MachineTypeName).ToList();
            }
        }

        /// <summary>
        /// インスタンスを返す。
        /// </summary>
        /// <returns></returns>
        public static MachineManager GetInstance()
        {
            if (moInstance == null)
            {
                moInstance = new MachineManager();
            }

            return moInstance;
        }

        /// <summary>
        /// プライベートデフォルトコンストラクタ
        /// </summary>
        private MachineManager()
        {
        }

        /// <summary>
        /// プラグインリストから、MachineTypeName プロパティと一致するものを返す。
        /// </summary>
        /// <param name="sMachineTypeName"></param>
        /// <returns></returns>
        public IMachine GetPluginByMachineTypeName(string sMachineTypeName)
        {
            // Returns the first match in load order, or null. Unlike GetPlugin, it does not filter
            // on Enabled.
            return this.moPlugins.Where(o => o.MachineTypeName == sMachineTypeName).FirstOrDefault();
        }
    }
}
