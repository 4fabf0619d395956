/*
 * Keeps one lazily created shared instance holding a prototype of each communication DAO and hands
 * out clones on request. The private constructor fills the list through LoadDaos. GetInstance
 * creates the instance on its first call and returns the same one afterwards. Callers look up a
 * DAO by its TypeText, either directly or through a setting object, and receive the result of
 * Clone rather than the stored prototype.
 */
using System.Collections.Generic;
using System.Linq;

using SupportWareII.Common.Dao;
using SupportWareII.Common.Interface;

using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Common.Manager
{
    /// <summary>
    /// 通信マネージャクラス
    /// </summary>
    public class CommManager
    {
        /// <summary>
        /// Set on the first GetInstance call; nothing in this class resets it.
        /// </summary>
        private static CommManager moInstance = null;
        
        /// <summary>全ICommDaoのリストを取得する</summary>
        protected List<ICommDao> moDaos;
        /// <summary>全ICommDaoのリストを取得する</summary>
        public List<ICommDao> Daos { get { return moDaos; } }

        /// <summary>
        /// privateデフォルトコンストラクタ
        /// </summary>
        private CommManager()
        {
            this.moDaos = new List<ICommDao>();
            this.LoadDaos();
        }

        /// <summary>
        /// 通信マネージャCommManagerのインスタンスを取得する処理。
        /// </summary>
        /// <returns>CommManager</returns>
        public static CommManager GetInstance()
        {
            // Lazy creation, so the DAOs are not built until a caller first asks for the manager.
            if (moInstance == null)
            {
                moInstance = new CommManager();
            }

            return moInstance;
        }

        /// <summary>
        /// コントロール接続処理を行うクラスを保持する。
        /// </summary>
        public void LoadDaos()
        {
            // Clearing first means repeated calls leave exactly these five entries, in this order.
            this.moDaos.Clear();
            this.moDaos.Add(new SerialDao());
            this.moDaos.Add(new WifiDao());
            this.moDaos.Add(new DummyDao());
            this.moDaos.Add(new Dummy550Dao());
            this.moDaos.Add(new OfflineDao());
        }

        /// <summary>
        /// 通信タイプ文字列（"Wifi"/"COM"/"Offline"）から、ICommDaoをリストから検索して取得する。
        /// 取得したオブジェクトのコピーを返す。（IClone）
        /// 存在しなければnullを返す。
        /// </summary>
        /// <param name="sTypeText">通信タイプ文字列（"Wifi"/"COM"/"Offline"）</param>
        /// <returns>ICommDao</returns>
        public ICommDao GetDao(string sTypeText)
        {
            // SingleOrDefault returns null when no DAO has this TypeText. It throws
            // InvalidOperationException if two DAOs report the same one.
            ICommDao oDao = this.moDaos.SingleOrDefault(o => o.TypeText == sTypeText);
            // The caller gets the clone, never the prototype kept in the list.
            return oDao == null ? null : oDao.Clone();
        }

        /// <summary>
        /// オブジェクトからICommDaoをリストから検索して取得する。
        /// 取得したオブジェクトのコピーを返す。（IClone）
        /// 存在しなければnullを返す。
        /// </summary>
        /// <param name="oCommSetting">ICommSettingを実装したオブジェクト。</param>
        /// <returns>ICommDao</returns>
        public ICommDao GetDao(ICommSetting oCommSetting)
        {
            // A null oCommSetting throws NullReferenceException on the property access.
            return this.GetDao(oCommSetting.TypeText);
        }
    }
}
