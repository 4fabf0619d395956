/*
 * Discovers plugins of type T through MEF by scanning the current working directory and every
 * folder beneath it, then fills the protected plugin list. After loading, it enables exactly one
 * plugin per plugin name. The constructor runs the load, so a derived class already has a filled
 * list when its own constructor body starts. GetPlugin sees only enabled entries, so after
 * EnablePlugins only the highest PluginVersion of each name can be reached through it. Calling
 * LoadPlugins again rebuilds both the list and the enabled flags from scratch.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;

using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;

namespace SupportWareII.Common.Manager
{
    /// <summary>
    /// pluginManagerクラスの抽象抽象基底クラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AbstractBasePluginManager<T> where T : IPlugin
    {
        /// <summary>プラグインリストを取得する</summary>
        [ImportMany]
        protected List<T> moPlugins;
        /// <summary>プラグインリストを取得する</summary>
        public List<T> Plugins { get { return moPlugins; } }

        /// <summary>
        /// プラグインを保持する
        /// </summary>
        protected AbstractBasePluginManager()
        {
            // The list must exist before LoadPlugins runs, because LoadPlugins calls Clear on it.
            this.moPlugins = new List<T>();

            this.LoadPlugins();
        }

        /// <summary>
        /// アプリケーションのフォルダパスを取得し、配下のすべてのフォルダのファイルを読み込む。
        /// [CompositionContainer].ComposePartsメソッドにより、モジュールを構成する。
        /// EnablePluginsメソッドにより、デフォルトで使用する同名プラグインが一つであることを保証する。
        /// </summary>
        public void LoadPlugins()
        {
            // Starting from an empty list keeps a reload from holding entries left over from an
            // earlier call.
            this.moPlugins.Clear();

            // Index 0 is the working directory, which the next line uses as the root of the
            // recursive search. For example, subfolders Plugins and Plugins\A give three paths and
            // so three catalogs.
            var sPaths = new List<string>() { Directory.GetCurrentDirectory(), };
            sPaths.AddRange(Directory.GetDirectories(sPaths[0], "*", SearchOption.AllDirectories));

            // One DirectoryCatalog is built per folder and they are merged into an
            // AggregateCatalog, because a DirectoryCatalog reads only its own folder and not its
            // subfolders.
            var scContainer = new CompositionContainer(
                            new AggregateCatalog(
                                sPaths.Select(sPath => new DirectoryCatalog(sPath)).ToList()
                                ));
            // Fills the [ImportMany] field of this instance with every export of T found in the
            // catalogs.
            scContainer.ComposeParts(this);


            // Must run after composition, since it sets the flags on the plugins just imported.
            this.EnablePlugins();
        }

        /// <summary>
        /// プラグイン名で一致するものを値を返す。
        /// </summary>
        /// <param name="sPluginName">プラグイン名</param>
        /// <returns></returns>
        public T GetPlugin(string sPluginName)
        {
            // Returns default(T) when no enabled plugin has the given name. Disabled older
            // versions are never returned.
            return this.moPlugins.Where(o => o.Enabled).Where(o => o.PluginName == sPluginName).FirstOrDefault();
        }

        /// <summary>
        /// デフォルトで使用するプラグインを有効化する。
        /// プラグイン名単位で、バージョンが一番新しいものを有効化し、それ以外は無効化する。
        /// </summary>
        protected void EnablePlugins()
        {
            // プラグインそれぞれ無効化
            this.moPlugins.ForEach(o => o.Enabled = false);

            // プラグイン名(重複除外)をキーにグルーピングし、バージョン降順に並べたときの先頭を有効化する
            (from s in moPlugins.Select(o => o.PluginName).Distinct()
             select moPlugins.Where(o => o.PluginName == s)).ToList().ForEach(oPlugins =>
             {
                 // For example, plugins named A with versions 1 and 2 leave only version 2
                 // enabled. If two share the highest version, the first in list order wins.
                 var oMaxVersionPlugin = oPlugins.Where(o => o.PluginVersion
                     == oPlugins.Max(p => p.PluginVersion)).First();
                 oMaxVersionPlugin.Enabled = true;
             });
        }
    }
}
