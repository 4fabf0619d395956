/*
 * Builds the SSYSC system-setting command. Each public constructor takes one setting enum, and
 * overload resolution on that enum's type decides which setting is written. The private
 * constructor then sends the setting's position in EType, followed by the chosen value's position
 * in its own enum. Every value is an implicit member position, so reordering or inserting enum
 * members changes the numbers sent to the device.
 */
using SupportWareII.Common;
using SupportWareII.Common.Data;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// システム設定
    /// </summary>
    public class CmdSSYSC : AbstractCommand
    {
        public const string COMMAND = "SSYSC";

        // Systemコマンドでは、Number=01234567で移動できる。
        public enum EType
        {
            /// <summary>
            /// Positions 0 to 7 are the setting numbers: LengthUnit is 0 and DegreePolarity is 7.
            /// </summary>
            LengthUnit,    // 単位系
            Language,   // 言語
            DateFormat, // 日付表示
            TimeFormat, // 時刻表示
            UsbSaveType, // USB Save Type
            SleepStatus, // センサーが動作してから電源が切れるまでの時間
            DegreeUnit, // 角度設定: 単位
            DegreePolarity, // 角度設定: 回転方向
        }

        // LengthUnit
        public enum ELengthUnit
        {
            /// <summary>
            /// mm is sent as 0 and inch as 1.
            /// </summary>
            mm,
            inch
        }

        // Language
        public enum ELanguage
        {
            ja,
            en,
            znCh,
            znTw,
            ko,
            th,
            ms,
            vi,
            id,
            de,
            fr,
            it,
            cs,
            pl,
            hu,
            tr,
            sv,
            nl,
            es,
            pt
        }

        // DateFormat
        public enum EDateFormat
        {
            /// <summary>
            /// off is 0 here and in ETimeFormat, so sending 0 turns that display off.
            /// </summary>
            off,
            yyyymmdd,
            mmddyyyy,
            ddmmyyyy
        }

        // TimeFormat
        public enum ETimeFormat
        {
            off,
            h12,
            h24
        }

        // UsbSaveType
        public enum EUsbSaveType
        {
            text,
            binary,
            isoSmd
        }

        // SleepSettings
        public enum ESleepStatus
        {
            /// <summary>
            /// The values sent are positions, not minutes: min5 goes out as 3 and min10 as 4.
            /// </summary>
            off,
            min1,
            min3,
            min5,
            min10
        }

        // 角度設定
        public enum EDegreeUnit
        {
            degree,
            dms
        }

        // 角度設定: 回転方向
        public enum EDegreePolarity
        {
            /// <summary>
            /// clockwise is sent as 0 and conterClockwise as 1.
            /// </summary>
            clockwise,
            conterClockwise
        }

        /// <summary>
        /// Example: new CmdSSYSC(ELanguage.de) arrives here with n = 1 (Language) and m = 9 (de,
        /// the tenth member). ClearParams runs before either value is added.
        /// </summary>
        private CmdSSYSC(int n, int m) : base(COMMAND)
        {
            ClearParams();
            // The setting number must come first and the value second.
            AddParam(n);
            AddParam(m);
        }

        /// <summary>
        /// 単位
        /// </summary>
        public CmdSSYSC(ELengthUnit eParam) : this((int)EType.LengthUnit, (int)eParam)
        {
        }
        /// <summary>
        /// 言語
        /// </summary>
        public CmdSSYSC(ELanguage eParam) : this((int)EType.Language, (int)eParam)
        {
        }
        /// <summary>
        /// 日付表示
        /// </summary>
        public CmdSSYSC(EDateFormat eParam) : this((int)EType.DateFormat, (int)eParam)
        {
        }
        /// <summary>
        /// 時刻表示
        /// </summary>
        public CmdSSYSC(ETimeFormat eParam) : this((int)EType.TimeFormat, (int)eParam)
        {
        }
        /// <summary>
        /// USB Save Type
        /// </summary>
        public CmdSSYSC(EUsbSaveType eParam) : this((int)EType.UsbSaveType, (int)eParam)
        {
        }
        /// <summary>
        /// Sleep Settings
        /// </summary>
        public CmdSSYSC(ESleepStatus eParam) : this((int)EType.SleepStatus, (int)eParam)
        {
        }
        /// <summary>
        /// 角度単位
        /// </summary>
        public CmdSSYSC(EDegreeUnit eParam) : this((int)EType.DegreeUnit, (int)eParam)
        {
        }
        /// <summary>
        /// 角度回転方向
        /// </summary>
        public CmdSSYSC(EDegreePolarity eParam) : this((int)EType.DegreePolarity, (int)eParam)
        {
        }
    }
}
