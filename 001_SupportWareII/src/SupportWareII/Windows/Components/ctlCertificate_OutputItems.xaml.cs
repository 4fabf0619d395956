/*
 * Keeps a set of curve-output checkboxes, found by walking the logical tree under grdCurveInfo, in
 * step with an OutputCurveInfo whose CurveInfos list is matched to the checkboxes by CurveType.
 * Before any transfer, SetDefault merges the data list with a snapshot of the screen so that every
 * on-screen CurveType has an entry. Data flows to the screen through InitData and
 * OutputCurveSetting, which set the enabled state first and the checked state second. It flows
 * back through ApplyDataCurveInfo and the public GetChecked. ProductOutputItemCharaCurve and Clear
 * override the enabled state of some or all boxes with a flag.
 */
namespace SupportWareII.Windows.Components
{
    using System;
    using SupportWareII.Common.Controller;
    using SupportWareII.Common.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using SupportWareII.Common.Interface;
    using SupportWareII.Windows;
    using SupportWareII.Result.Data;
    using SupportWareII.SysCond.Exceptions;
    using System.Windows.Forms;
    using SupportWareII.SysCond;
    using Brasanor.Zalvinia.Log;
    using SupportWareII.Result.Data.DataMember;
    
    // 成績書出力項目の各種チェックボックス
    public partial class ctlCertificate_OutputItems : AbsEditControl
    {

        public ctlCertificate_OutputItems()
        {
            this.InitializeComponent();
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 各種項目チェックボックスを初期化
        /// </summary>
        // --------------------------------------------------------------------------
        public void InitData(OutputCurveInfo oDataCurveInfo, List<CurveInfo> oCurveInfos = null)
        {
            // A null list means the current screen state is snapshotted here; callers that already
            // hold a snapshot pass it in to avoid a second tree walk.
            oCurveInfos = oCurveInfos ?? this.GetCurveInfoList();
            this.SetDefault(oDataCurveInfo, oCurveInfos);
            // SetChecked must follow SetDefault: it looks up each checkbox's CurveType in the data
            // list, and the merge is what adds entries for types the data lacked.
            this.SetChecked(oDataCurveInfo);
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 画面上のOutputItemsからチェックボックスリストを作成(OutputCurveInfoではない)
        /// </summary>
        // --------------------------------------------------------------------------
        public List<CurveInfo> GetCurveInfoList()
        {
            var list = new List<CurveInfo>();
            var getCheckBoxList = this.GetCurveInfoCheckBoxList();
            foreach (var o in getCheckBoxList)
            {
                // Copies type, label, data/chara kind, enabled and checked state; IsChecked is
                // read through .Value, so the boxes are treated as two-state.
                var curveInfo = new CurveInfo(o.CurveType, o.CurveString, o.DataOrChara, o.IsEnabled, o.IsChecked.Value);
                list.Add(curveInfo);
            }
            return list;//画面に表示されるプロファイルのリスト
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 成績書(Json出力では別データ)の出力情報ビジビリティ
        /// </summary>
        // --------------------------------------------------------------------------
        public Visibility CertificateInfoVisibility
        {
            get;
            set;
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 成績書の測定日ビジビリティ
        /// </summary>
        // --------------------------------------------------------------------------
        public Visibility MeasDateVisibility
        {
            get;
            set;
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 画面に表示される各DependencyからListを作成
        /// </summary>
        // --------------------------------------------------------------------------
        private List<CheckBox_CurveInfo> GetCurveInfoCheckBoxList(DependencyObject oDep = null, List<CheckBox_CurveInfo> oList = null)
        {
            // Called without arguments, the walk starts at grdCurveInfo with a fresh list;
            // recursive calls pass the child and the shared list, so every level appends into the
            // same result.
            oDep = oDep ?? this.grdCurveInfo;
            oList = oList ?? new List<CheckBox_CurveInfo>();
            var children = LogicalTreeHelper.GetChildren(oDep);
            oList.AddRange(children.OfType<CheckBox_CurveInfo>().ToList());
            // Recurses into every DependencyObject child, including the checkboxes themselves, so
            // checkboxes nested at any depth are found; direct children are added before their
            // descendants.
            children.OfType<DependencyObject>().ToList().ForEach(subDep => this.GetCurveInfoCheckBoxList(subDep, oList));
            return oList;
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 各Controlの情報を元にCurveInfoを組み立てる。
        /// チェックボックスとOutputCurveInfoの状態を同期させる。
        /// </summary>
        // --------------------------------------------------------------------------
        public void ApplyDataCurveInfo(OutputCurveInfo oDataCurveInfo = null)
        {
            oDataCurveInfo = oDataCurveInfo ?? new OutputCurveInfo();
            var getCurveInfo = this.GetCurveInfoList();
            // Example: the data holds A and X, and the screen shows A and B. After SetDefault the
            // data holds A and B, and GetChecked and GetEnable then overwrite the Value and Enable
            // of A and B with the screen's.
            this.SetDefault(oDataCurveInfo, getCurveInfo);
            this.GetChecked(oDataCurveInfo, getCurveInfo);
            this.GetEnable(oDataCurveInfo, getCurveInfo);
        }

        public void GetChecked(OutputCurveInfo oDataCurveInfo)
        {
            // Like ApplyDataCurveInfo, but writes back only the checked state and leaves Enable in
            // the data untouched.
            var getCurveInfo = this.GetCurveInfoList();
            this.SetDefault(oDataCurveInfo, getCurveInfo);
            this.GetChecked(oDataCurveInfo, getCurveInfo);
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// フォーム事項項目の値分、すべてのチェックボックスのEnable状態を変更
        /// </summary>
        // --------------------------------------------------------------------------
        public void Clear(Boolean tValue)
        {
            this.ClearEnable(tValue);
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// チェック状態に応じて、成績書を出力できるかを返す
        /// </summary>
        // --------------------------------------------------------------------------
        public Boolean CheckStatus()
        {
            // Returns true when at least one checkbox is enabled, whatever the checked states are;
            // with no checkboxes found it returns false.
            if (this.GetCurveInfoCheckBoxList().Where(s => s.IsEnabled).Count() <= 0) return false;
            return true;
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 各チェックボックスのEnable状態を変更
        /// </summary>
        // --------------------------------------------------------------------------
        private void ClearEnable(Boolean tValue)
        {
            this.GetCurveInfoCheckBoxList().ForEach(oChk => oChk.IsEnabled = tValue);
        }

        #region Set係
        private void SetDefault(OutputCurveInfo oDataCurveInfo, List<CurveInfo> oCurveInfos = null)
        {
            oCurveInfos = oCurveInfos ?? this.GetCurveInfoList();
            // Drops data entries whose CurveType no longer appears on screen; the surviving
            // entries keep their order.
            oDataCurveInfo.CurveInfos = oDataCurveInfo.CurveInfos.Where(o => oCurveInfos.Any(p => p.CurveType == o.CurveType)).ToList();
            // Appends the screen's entries for types the data lacks, so those take the screen's
            // current Value and Enable; the appended objects are the snapshot's own instances.
            oDataCurveInfo.CurveInfos.AddRange(oCurveInfos.Where(o => !oDataCurveInfo.CurveInfos.Any(p => p.CurveType == o.CurveType)).ToList());
        }

        private void SetChecked(OutputCurveInfo oDataCurveInfo)
        {
            this.GetCurveInfoCheckBoxList().ForEach(oChk =>
            {
                // Disabled boxes are always unchecked regardless of the stored Value, so the
                // enabled state must already be set before this runs.
                if (oChk.IsEnabled) oChk.IsChecked = oDataCurveInfo.CurveInfos.SingleOrDefault(s => s.CurveType == oChk.CurveType).Value;
                else oChk.IsChecked = false;
            });
        }

        private void SetEnable(OutputCurveInfo oDataCurveInfo)
        {

            // Copies each entry's Enable to its checkbox; relies on SetDefault having added an
            // entry for every on-screen type.
            this.GetCurveInfoCheckBoxList().ForEach(oChk => oChk.IsEnabled = oDataCurveInfo.CurveInfos.SingleOrDefault(s => s.CurveType == oChk.CurveType).Enable);
        }

        /// <summary>
        /// Pairs each screen entry o with the data entry s of the same CurveType and calls fn(o,
        /// s), filtered by cond when one is given; s would be null for a type the data lacks, which
        /// a prior SetDefault rules out.
        /// </summary>
        private void ForEachMatchingCurveInfo(OutputCurveInfo oDataCurveInfo, List<CurveInfo> oCurveInfos, Action<CurveInfo, CurveInfo> fn, Func<CurveInfo, CurveInfo, Boolean> cond = null)
        {
            (oCurveInfos ?? this.GetCurveInfoList()).ForEach(o =>
            {
                var s = oDataCurveInfo.CurveInfos.SingleOrDefault(p => p.CurveType == o.CurveType);
                if (cond == null || cond.Invoke(o, s)) fn.Invoke(o, s);
            });
            return;
        }

        private void GetChecked(OutputCurveInfo oDataCurveInfo, List<CurveInfo> oCurveInfos = null)
        {
            // Screen to data: copies each checkbox's checked state into the matching data entry.
            this.ForEachMatchingCurveInfo(oDataCurveInfo, oCurveInfos, (o, s) => s.Value = o.Value);
        }

        private void GetEnable(OutputCurveInfo oDataCurveInfo, List<CurveInfo> oCurveInfos = null)
        {
            // Screen to data: copies each checkbox's enabled state into the matching data entry.
            this.ForEachMatchingCurveInfo(oDataCurveInfo, oCurveInfos, (o, s) => s.Enable = o.Enable);
        }
        #endregion


        public void OutputCurveSetting(MeasDataInfo oMeasDataInfo)
        {
            // Uses the curve settings carried by the measurement data info.
            this.OutputCurveSetting(oMeasDataInfo.DataCurveInfo);
        }



        public void OutputCurveSetting(OutputCurveInfo oDataCurveInfo)
        {
            var getCurveInfo = this.GetCurveInfoList();
            this.SetDefault(oDataCurveInfo, getCurveInfo);
            // The enabled state is applied before InitData so that SetChecked, which unchecks
            // disabled boxes, sees the data's Enable values.
            this.SetEnable(oDataCurveInfo);
            this.InitData(oDataCurveInfo, getCurveInfo);
        }

        // ------------------------------------------------------------------------------
        /// <summary>
        /// カスタマイズで設定された出力デフォルト値(oDataCurveInfo)に基づき、
        /// 形状アイテムのチェックボックスの状態を設定する
        /// </summary>
        /// <param name="oDataCurveInfo"></param>
        // ------------------------------------------------------------------------------     
        internal void ProductOutputItemCharaCurve(OutputCurveInfo oDataCurveInfo, Boolean tValue)
        {
            // Only boxes of kind CharaCurve are touched. Passing false disables and unchecks them
            // all; passing true restores the data's Enable and Value.
            this.ProductCharaCurveEnable(oDataCurveInfo, tValue);
            this.ProductCharaCurveChecked(oDataCurveInfo, tValue);
        }

        private void ProductCharaCurveEnable(OutputCurveInfo oDataCurveInfo, Boolean tValue)
        {
            // Each box gets data Enable AND tValue from the first data entry with its CurveType;
            // for example, Enable true with tValue false gives a disabled box.
            this.GetCurveInfoCheckBoxList().Where(checkBox => checkBox.DataOrChara == E_DataOrChara.CharaCurve).ToList().
                ForEach(checkbox => checkbox.IsEnabled = oDataCurveInfo.CurveInfos.Where(s => s.CurveType == checkbox.CurveType).ToList().FirstOrDefault().Enable & tValue);
        }

        private void ProductCharaCurveChecked(OutputCurveInfo oDataCurveInfo, Boolean tValue)
        {
            // The checked state is data Value AND tValue; unlike SetChecked, it does not depend on
            // IsEnabled.
            this.GetCurveInfoCheckBoxList().Where(oChk => oChk.DataOrChara == E_DataOrChara.CharaCurve).ToList().
                ForEach(oChk => oChk.IsChecked = oDataCurveInfo.CurveInfos.Where(s => s.CurveType == oChk.CurveType).ToList().FirstOrDefault().Value & tValue);
        }
    }
}
