/*
 * Fixed reply texts for Dummy550Dao: each private method takes no input, touches no state and
 * returns one CRLF-separated string. All of them except the SDATA template start with an "RMDTX80"
 * line. The two measurement-condition texts insert the ToStringEnum text of E_MeasType.PCurve and
 * E_CalcStd.ISO_97_09, so changing those enums' string forms also changes these replies.
 */
using System;
using System.Reflection;
using Brasanor.Zalvinia.Log;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common.Interface;
using SupportWareII.Result.Data;

namespace SupportWareII.Common.Dao {
    public partial class Dummy550Dao : ICommDao {
        /// <summary>
        /// moLog is static and built from the declaring type found by reflection, so all partial
        /// parts of Dummy550Dao share this one logger.
        /// </summary>
        private readonly static ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Matches resMeasData line for line, except that it has no Date and Time lines.
        /// </summary>
        private string resMeasCond() {
            return "RMDTX80\r\nMeasure data\r\nComment=                \r\nシリアルNo.=               2\r\nファイル名=        MEASDATA\r\n" + E_MeasType.PCurve.ToStringEnum() + "\r\n" + E_CalcStd.ISO_97_09.ToStringEnum() + "\r\nEval. len.=12.50mm\r\nMeasurement speed=0.5mm/s\r\nCutoff value=2.5mm\r\nFilter Type=Gaussian\r\nMeas. range=400.0um\r\nForm remove=Straight\r\nλs Value=Off\r\nForm pol. inver.=OFF\r\nPickup=Standard\r\nPc Upp.Limit=10.00Rzum\r\nPc Low.Limit=-10.00Rzum\r\nR-end del. length=10.0mm\r\nStp.Ref.Hgt.=0.00um\r\nStp.Del.Len.=0um\r\nArea cal.leng.=0um\r\n";
        }

        /// <summary>
        /// Date and Time are fixed literals, so every call returns identical text.
        /// </summary>
        private string resMeasData() {
            return "RMDTX80\r\nMeasure data\r\nComment=                \r\nシリアルNo.=               2\r\nファイル名=        MEASDATA\r\nDate=2016/01/12\r\nTime=02:03:48\r\n" + E_MeasType.PCurve.ToStringEnum() + "\r\n" + E_CalcStd.ISO_97_09.ToStringEnum() + "\r\nEval. len.=12.50mm\r\nMeasurement speed=0.5mm/s\r\nCutoff value=2.5mm\r\nFilter Type=Gaussian\r\nMeas. range=400.0um\r\nForm remove=Straight\r\nλs Value=Off\r\nForm pol. inver.=OFF\r\nPickup=Standard\r\nPc Upp.Limit=10.00Rzum\r\nPc Low.Limit=-10.00Rzum\r\nR-end del. length=10.0mm\r\nStp.Ref.Hgt.=0.00um\r\nStp.Del.Len.=0um\r\nArea cal.leng.=0um\r\n";
        }

        /// <summary>
        /// SDATA (読み出した測定データ) の応答の雛形。{Date} {Time} {MeasType} {CalcStd} は resSDATA で置き換える
        /// </summary>
        private string resSDATAtemplate() {
            // The header here is SDATA80 rather than RMDTX80. {MeasType} and {CalcStd} each fill a
            // whole line, in the same place where resMeasData puts the enum texts.
            return "SDATA80\r\nMeasure data\r\nComment=                \r\nシリアルNo.=               2\r\nファイル名=        MEASDATA\r\nDate={Date}\r\nTime={Time}\r\n{MeasType}\r\n{CalcStd}\r\nEval. len.=12.50mm\r\nMeasurement speed=0.5mm/s\r\nCutoff value=2.5mm\r\nFilter Type=Gaussian\r\nMeas. range=400.0um\r\nForm remove=Straight\r\nλs Value=Off\r\nForm pol. inver.=OFF\r\nPickup=Standard\r\nPc Upp.Limit=10.00Rzum\r\nPc Low.Limit=-10.00Rzum\r\nR-end del. length=10.0mm\r\nStp.Ref.Hgt.=0.00um\r\nStp.Del.Len.=0um\r\nArea cal.leng.=0um\r\n";
        }

        /// <summary>
        /// After the header and MM, each line is a name,value pair in groups of eleven. The Ra
        /// group has Ra, Rasd, Ra+sd, Ra-sd, Ramax, Ramin and Ra-1 to Ra-5. Ramax 3.984 and Ramin
        /// 3.967 are the largest and smallest of the five numbered values.
        /// </summary>
        private string resParameter() {
            return "RMDTX80\r\nMM\r\nRa,3.974\r\nRasd,0.007\r\nRa+sd,3.981\r\nRa-sd,3.968\r\nRamax,3.984\r\nRamin,3.967\r\nRa-1,3.973\r\nRa-2,3.979\r\nRa-3,3.967\r\nRa-4,3.984\r\nRa-5,3.968\r\nRy,13.558\r\nRysd,0.160\r\nRy+sd,13.719\r\nRy-sd,13.398\r\nRymax,13.828\r\nRymin,13.338\r\nRy-1,13.602\r\nRy-2,13.338\r\nRy-3,13.828\r\nRy-4,13.494\r\nRy-5,13.529\r\nRz,13.193\r\nRzsd,0.084\r\nRz+sd,13.278\r\nRz-sd,13.109\r\nRzmax,13.256\r\nRzmin,13.028\r\nRz-1,13.256\r\nRz-2,13.028\r\nRz-3,13.251\r\nRz-4,13.215\r\nRz-5,13.216\r\nSm,100.238\r\nSmsd,0.121\r\nSm+sd,100.359\r\nSm-sd,100.116\r\nSmmax,100.375\r\nSmmin,100.063\r\nSm-1,100.375\r\nSm-2,100.125\r\nSm-3,100.313\r\nSm-4,100.063\r\nSm-5,100.313\r\nS,100.142\r\nSsd,0.137\r\nS+sd,100.280\r\nS-sd,100.005\r\nSmax,100.250\r\nSmin,99.875\r\nS-1,100.174\r\nS-2,100.174\r\nS-3,100.239\r\nS-4,99.875\r\nS-5,100.250\r\n";
        }

        private string resData() {
            // Holds two blocks, P and R, separated by an empty line. Each block gives 12.50, then
            // the count 10, then exactly ten values. Unlike the other texts, it ends without a
            // trailing CRLF.
            return "RMDTX80\r\nMM\r\nP\r\n12.50\r\n10\r\n-12.400\r\n-12.274\r\n-11.883\r\n-11.658\r\n-11.089\r\n-10.712\r\n-10.332\r\n-9.834\r\n-9.417\r\n-8.860\r\n\r\nMM\r\nR\r\n12.50\r\n10\r\n-3.487\r\n-3.370\r\n-2.988\r\n-2.771\r\n-2.212\r\n-1.843\r\n-1.473\r\n-0.983\r\n-0.574\r\n-0.024";
        }

    }
}
