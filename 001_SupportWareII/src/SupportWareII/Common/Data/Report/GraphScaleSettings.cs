using System;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// グラフ縮尺設定
    /// </summary>
    [Serializable]
    public class GraphScaleSettings
    {
        #region フィールド
        /// <summary>
        /// グラフの縮尺
        /// </summary>
        private E_GraphScale meGraphScale;

        /// <summary>
        /// 縮尺の値
        /// </summary>
        private string msScaleValue;
        #endregion

        #region プロパティ
        /// <summary>
        /// グラフの縮尺(装置内のデフォルト値/セッティングの値)を取得・設定する。
        /// </summary>
        public E_GraphScale GraphScale
        {
            get { return meGraphScale; }
            set { meGraphScale = value; }
        }

        /// <summary>
        /// 縮尺の値を取得・設定する。
        /// <para>OS の書式の数値文字列(ToMultilingual.MultilingualChangeDecimalBasedOnOS で decimal にする)。</para>
        /// </summary>
        public string ScaleValue
        {
            get { return msScaleValue; }
            set { msScaleValue = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GraphScaleSettings()
        {
            meGraphScale = E_GraphScale.Default;
            msScaleValue = 0m.ToString();
        }
        #endregion
    }
}
