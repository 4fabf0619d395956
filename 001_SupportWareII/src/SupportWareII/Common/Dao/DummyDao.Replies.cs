/*
 * Holds the fixed reply texts that DummyDao hands back in place of instrument responses. Each
 * method returns one verbatim string literal. Some of them splice in the text of E_MeasType.RCurve
 * and E_CalcStd.ISO_97_09 through ToStringEnum, so those two lines follow the enum definitions.
 * The other lines, including the trailing spaces, are sent exactly as typed.
 */
using System;
using System.Reflection;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Result.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Common.Dao
{
    public partial class DummyDao : ICommDao
    {
        #region メンバー変数
        /// <summary>
        /// ログ出力Manager
        /// </summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


        #endregion


        #region DummyTable

        /// <summary>
        /// Measurement-condition reply: the same header and settings lines as resMeasData, but
        /// without the Date and Time lines.
        /// </summary>
        private string resMeasCond()
        {
            // Verbatim literal, so line breaks and the trailing spaces after "Comment=" are part
            // of the reply; re-indenting these lines changes the returned text.
            return @"RMDTX80
Measure data
Comment=                
シリアルNo.=               2
ファイル名=        MEASDATA
" + E_MeasType.RCurve.ToStringEnum() + @"
" + E_CalcStd.ISO_97_09.ToStringEnum() + @"
Eval. len.=12.50mm
Measurement speed=0.5mm/s
Cutoff value=2.5mm
Filter Type=Gaussian
Meas. range=400.0um
Form remove=Straight
λs Value=Off
Form pol. inver.=OFF
Pickup=Standard
Pc Upp.Limit=10.00Rzum
Pc Low.Limit=-10.00Rzum
R-end del. length=10.0mm
Stp.Ref.Hgt.=0.00um
Stp.Del.Len.=0um
Area cal.leng.=0um
";
        }

        /// <summary>
        /// Measurement-data reply: resMeasCond's content with a fixed Date and Time inserted after
        /// the file-name line.
        /// </summary>
        private string resMeasData()
        {
            // The enum texts are concatenated in so the measurement type and standard lines match
            // whatever ToStringEnum produces for those values.
            return @"RMDTX80
Measure data
Comment=                
シリアルNo.=               2
ファイル名=        MEASDATA
Date=2016/01/12
Time=02:03:48
" + E_MeasType.RCurve.ToStringEnum() + @"
" + E_CalcStd.ISO_97_09.ToStringEnum() + @"
Eval. len.=12.50mm
Measurement speed=0.5mm/s
Cutoff value=2.5mm
Filter Type=Gaussian
Meas. range=400.0um
Form remove=Straight
λs Value=Off
Form pol. inver.=OFF
Pickup=Standard
Pc Upp.Limit=10.00Rzum
Pc Low.Limit=-10.00Rzum
R-end del. length=10.0mm
Stp.Ref.Hgt.=0.00um
Stp.Del.Len.=0um
Area cal.leng.=0um
";
        }

        /// <summary>
        /// SDATA (読み出した測定データ) の応答の雛形
        /// {Date} {Time} {MeasType} {CalcStd} は resSDATA で置き換える
        /// </summary>
        private string resSDATAtemplate()
        {
            // Starts with SDATA80 instead of RMDTX80; apart from the placeholders, the body
            // matches resMeasData line for line.
            return @"SDATA80
Measure data
Comment=                
シリアルNo.=               2
ファイル名=        MEASDATA
Date={Date}
Time={Time}
{MeasType}
{CalcStd}
Eval. len.=12.50mm
Measurement speed=0.5mm/s
Cutoff value=2.5mm
Filter Type=Gaussian
Meas. range=400.0um
Form remove=Straight
λs Value=Off
Form pol. inver.=OFF
Pickup=Standard
Pc Upp.Limit=10.00Rzum
Pc Low.Limit=-10.00Rzum
R-end del. length=10.0mm
Stp.Ref.Hgt.=0.00um
Stp.Del.Len.=0um
Area cal.leng.=0um
";
        }

        /// <summary>
        /// Parameter reply: the header, "MM", then name,value pairs for Ra, Ry, Rz, Sm and S.
        /// </summary>
        private string resParameter()
        {
            // Each parameter has mean, sd, mean+sd, mean-sd, max, min and five readings -1 to -5;
            // for example Ra+sd 3.981 = 3.974 + 0.007 and Ramax 3.984 equals Ra-4.
            return @"RMDTX80
MM
Ra,3.974
Rasd,0.007
Ra+sd,3.981
Ra-sd,3.968
Ramax,3.984
Ramin,3.967
Ra-1,3.973
Ra-2,3.979
Ra-3,3.967
Ra-4,3.984
Ra-5,3.968
Ry,13.558
Rysd,0.160
Ry+sd,13.719
Ry-sd,13.398
Rymax,13.828
Rymin,13.338
Ry-1,13.602
Ry-2,13.338
Ry-3,13.828
Ry-4,13.494
Ry-5,13.529
Rz,13.193
Rzsd,0.084
Rz+sd,13.278
Rz-sd,13.109
Rzmax,13.256
Rzmin,13.028
Rz-1,13.256
Rz-2,13.028
Rz-3,13.251
Rz-4,13.215
Rz-5,13.216
Sm,100.238
Smsd,0.121
Sm+sd,100.359
Sm-sd,100.116
Smmax,100.375
Smmin,100.063
Sm-1,100.375
Sm-2,100.125
Sm-3,100.313
Sm-4,100.063
Sm-5,100.313
S,100.142
Ssd,0.137
S+sd,100.280
S-sd,100.005
Smax,100.250
Smin,99.875
S-1,100.174
S-2,100.174
S-3,100.239
S-4,99.875
S-5,100.250
";
        }

        /// <summary>
        /// Profile-data reply: two blocks, P then R, separated by one empty line; each block has
        /// "MM", its letter, 12.50, a count of 10 and ten values.
        /// </summary>
        private string resData()
        {
            // Unlike the other replies, the last value here has no trailing line break.
            return @"RMDTX80
MM
P
12.50
10
-12.400
-12.274
-11.883
-11.658
-11.089
-10.712
-10.332
-9.834
-9.417
-8.860

MM
R
12.50
10
-3.487
-3.370
-2.988
-2.771
-2.212
-1.843
-1.473
-0.983
-0.574
-0.024";
        }

        #endregion
    }
}
