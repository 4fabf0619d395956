// Stand-in for Windows' WMI (System.Management). Under Mono on Linux the framework's
// System.Management throws NotImplementedException, so this small replacement answers the
// two WMI classes that SupportWareII asks for from this machine itself:
//   Win32_OperatingSystem : OSLanguage = LCID of the current UI culture
//   Win32_PnPEntity       : the serial devices under /sys/class/tty that have a real device
// Only the members that SupportWareII calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>WMI の 1 インスタンス (プロパティ名と値の組)</summary>
    public class ManagementObject
    {
        private readonly string msPath;
        private readonly Dictionary<string, object> moValues;

        internal ManagementObject(string sPath, Dictionary<string, object> oValues)
        {
            msPath = sPath;
            moValues = oValues;
        }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(moValues); } }

        public object GetPropertyValue(string sName)
        {
            return Properties[sName].Value;
        }

        public object this[string sName] { get { return GetPropertyValue(sName); } }

        public override string ToString() { return msPath; }
    }

    public class PropertyData
    {
        internal PropertyData(string sName, object oValue) { Name = sName; Value = oValue; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> moValues;
        internal PropertyDataCollection(Dictionary<string, object> oValues) { moValues = oValues; }

        public PropertyData this[string sName]
        {
            get
            {
                object oValue;
                if (!moValues.TryGetValue(sName, out oValue))
                {
                    throw new ManagementException("Not found: " + sName);
                }
                return new PropertyData(sName, oValue);
            }
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string sMessage) : base(sMessage) { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> moObjects;
        internal ManagementObjectCollection(IEnumerable<ManagementObject> oObjects) { moObjects = oObjects.ToList(); }
        public int Count { get { return moObjects.Count; } }
        public IEnumerator GetEnumerator() { return moObjects.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string msClassName;
        public ManagementClass(string sPath) { msClassName = sPath.Split(':').Last(); }
        public ManagementObjectCollection GetInstances() { return new ManagementObjectCollection(LocalMachine.Instances(msClassName)); }
        public void Dispose() { }
    }

    public class ManagementObjectSearcher
    {
        private static readonly Regex moQuery = new Regex(@"FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*[""'](.*?)[""'])?", RegexOptions.IgnoreCase);
        private readonly string msQuery;

        public ManagementObjectSearcher(string sScope, string sQuery) { msQuery = sQuery; }

        public ManagementObjectCollection Get()
        {
            var oMatch = moQuery.Match(msQuery);
            if (!oMatch.Success)
            {
                throw new ManagementException("Invalid query: " + msQuery);
            }
            var oObjects = LocalMachine.Instances(oMatch.Groups[1].Value);
            if (oMatch.Groups[2].Success)
            {
                string sKey = oMatch.Groups[2].Value, sValue = oMatch.Groups[3].Value;
                oObjects = oObjects.Where(o => string.Equals(Convert.ToString(o.Properties[sKey].Value), sValue, StringComparison.OrdinalIgnoreCase));
            }
            return new ManagementObjectCollection(oObjects);
        }
    }

    /// <summary>このマシンの情報から WMI クラスのインスタンスを作る</summary>
    internal static class LocalMachine
    {
        /// <summary>シリアルポートのデバイスクラス GUID (Ports)</summary>
        private const string PORTS_CLASS_GUID = "{4d36e978-e325-11ce-bfc1-08002be10318}";

        /// <summary>/sys/class/tty の場所 (テストでは環境変数で差し替える)</summary>
        internal static string SysTtyFolder
        {
            get { return Environment.GetEnvironmentVariable("SUPPORTWARE_SYS_TTY") ?? "/sys/class/tty"; }
        }

        internal static IEnumerable<ManagementObject> Instances(string sClassName)
        {
            switch (sClassName.ToLowerInvariant())
            {
                case "win32_operatingsystem":
                    return new[] { new ManagementObject("Win32_OperatingSystem=@", new Dictionary<string, object>
                    {
                        { "OSLanguage", (uint)CultureInfo.CurrentUICulture.LCID },
                    }) };
                case "win32_pnpentity":
                    return SerialDevices().ToList();
                default:
                    throw new ManagementException("Invalid class: " + sClassName);
            }
        }

        /// <summary>
        /// 実デバイスを持つ tty を Win32_PnPEntity として返す。
        /// DeviceID は USB の場合 "USB\VID_xxxx&amp;PID_yyyy\..." 、Name は "名前 (/dev/ttyXXX)"。
        /// </summary>
        private static IEnumerable<ManagementObject> SerialDevices()
        {
            if (!Directory.Exists(SysTtyFolder))
            {
                yield break;
            }
            foreach (var sTty in Directory.GetDirectories(SysTtyFolder).Concat(Directory.GetFiles(SysTtyFolder)).OrderBy(s => s))
            {
                string sDevice = Path.Combine(sTty, "device");
                if (!Directory.Exists(sDevice) || !File.Exists(Path.Combine(sDevice, "..", "idVendor")) && !File.Exists(Path.Combine(sDevice, "..", "..", "idVendor")))
                {
                    continue;
                }
                string sUsb = File.Exists(Path.Combine(sDevice, "..", "idVendor")) ? Path.Combine(sDevice, "..") : Path.Combine(sDevice, "..", "..");
                string sVendor = File.ReadAllText(Path.Combine(sUsb, "idVendor")).Trim().ToUpperInvariant();
                string sProduct = File.ReadAllText(Path.Combine(sUsb, "idProduct")).Trim().ToUpperInvariant();
                string sName = Path.GetFileName(sTty);
                yield return new ManagementObject(
                    @"\\" + Environment.MachineName + @"\root\cimv2:Win32_PnPEntity.DeviceID=""USB\\VID_" + sVendor + "&PID_" + sProduct + @"\\" + sName + @"""",
                    new Dictionary<string, object>
                    {
                        { "DeviceID", @"USB\VID_" + sVendor + "&PID_" + sProduct + @"\" + sName },
                        { "ClassGuid", PORTS_CLASS_GUID },
                        { "Name", "USB Serial Port (/dev/" + sName + ")" },
                    });
            }
        }
    }
}
