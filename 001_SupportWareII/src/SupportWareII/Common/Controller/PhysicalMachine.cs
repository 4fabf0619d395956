/*
 * Holds one discovered prober: its communication setting, plugin, open dao, machine setting and JP
 * mode, under an Id assigned at construction. The setters and the load and save methods return the
 * same instance so calls can be chained. Load and save both go through Machine, using the stored
 * Dao.
 */
using static SupportWareII.Common.PluginDefine;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using System;

namespace SupportWareII.Common.Controller
{
    /// <summary>
    /// ＳＷⅡで一つの通信処理を持ったプローバー
    /// </summary>
    public class PhysicalMachine
    {
        public string Id { get; private set; }
        public E_JPMode? JPMode { get; private set; }
        public ICommSetting CommSetting { get; private set; }
        public IMachine Machine { get; private set; }
        public ICommDao Dao { get; private set; }
        public IMachineSetting MachineSetting { get; private set; }

        public PhysicalMachine(ICommSetting oCommSetting, IMachine oMachine, ICommDao oDao, IMachineSetting oMachineSetting, E_JPMode? oJPMode)
        {
            // A fresh GUID per instance, so two entries built from the same setting still get
            // different ids; Controller.GetPhysicalMachineById looks entries up by it.
            this.Id = Guid.NewGuid().ToString();
            this.CommSetting = oCommSetting;
            this.Machine = oMachine;
            this.Dao = oDao;
            this.MachineSetting = oMachineSetting;
            this.JPMode = oJPMode;
        }

        public PhysicalMachine SetMachineSetting(IMachineSetting oMachineSetting)
        {
            this.MachineSetting = oMachineSetting;

            return this;
        }

        public PhysicalMachine SetMachine(IMachine oMachine)
        {
            this.Machine = oMachine;

            return this;
        }

        /// <summary>
        /// マシン設定ファイルを読み込んでセット
        /// </summary>
        public PhysicalMachine LoadMachineSetting()
        {
            // Needs Machine to be set; the offline entry Controller creates has a null Machine, so
            // calling this or SaveMachineSetting on it throws NullReferenceException.
            this.MachineSetting = Machine.LoadSetting(this.Dao);

            return this;
        }

        /// <summary>
        /// マシン設定ファイルを保存
        /// </summary>
        public PhysicalMachine SaveMachineSetting()
        {
            Machine.SaveSetting(this.Dao, this.MachineSetting);

            return this;
        }
    }
}
