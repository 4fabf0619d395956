/*
 * Maps the operating system's language to an E_LanguageId. It reads the OSLanguage property of the
 * Win32_OperatingSystem class through WMI on every access, with no caching, and converts that LCID
 * with a fixed switch. Any LCID not listed, including the 0 left when WMI returns no instance,
 * gives English.
 */
using System;
using System.Management;

namespace Brasanor.Zalvinia.MultiLanguage
{
    public static class ResManagerUtil
    {
        /// <summary>
        /// OSの表示言語 LCIDを基に言語 Idを返す
        /// </summary>
        public static E_LanguageId OperationSystem_LangId
        {
            get
            {
                // Stays 0 if the collection is empty, which falls to the English default.
                int iLcid = 0;

                //lcidの取得
                ManagementClass cClass = new ManagementClass("Win32_OperatingSystem");
                // Runs a live WMI query each time the property is read, so it costs more than a
                // field read.
                ManagementObjectCollection cCollection = cClass.GetInstances();
                // If several instances come back, the last one's value wins.
                foreach (ManagementObject oOperatingSystem in cCollection)
                {
                    string sLcid = oOperatingSystem.Properties["OSLanguage"].Value.ToString();
                    // Convert.ToInt16 throws for text that is not a number or for values above
                    // 32767; the exception leaves this property.
                    iLcid = Convert.ToInt16(sLcid);
                }
                // Reached only when the loop did not throw.
                cCollection.Dispose();
                cClass.Dispose();

                // Example: OSLanguage "1041" parses to 1041 and returns E_Lang_Japanese.
                switch (iLcid)
                {
                    case 1041:
                        return E_LanguageId.E_Lang_Japanese;
                    case 1033:
                        return E_LanguageId.E_Lang_English;
                    case 1031:
                        return E_LanguageId.E_Lang_German;
                    case 1036:
                        return E_LanguageId.E_Lang_French;
                    case 1040:
                        return E_LanguageId.E_Lang_Italy;
                    case 1034:
                        return E_LanguageId.E_Lang_Spain;
                    // Three LCIDs map to simplified Chinese; 1028 and 3076 below go to traditional
                    // Chinese instead.
                    case 4:
                    case 2052:
                    case 4100:
                        return E_LanguageId.E_Lang_Chinese;
                    case 1042:
                        return E_LanguageId.E_Lang_Korean;
                    case 1028:
                    case 3076:
                        return E_LanguageId.E_Lang_Traditional_Chinese;
                    case 1054:
                        return E_LanguageId.E_Lang_Thai;
                    case 1086:
                        return E_LanguageId.E_Lang_Malay;
                    case 1066:
                        return E_LanguageId.E_Lang_Vietnamese;
                    case 1057:
                        return E_LanguageId.E_Lang_Indonesian;
                    case 1029:
                        return E_LanguageId.E_Lang_Czech;
                    case 1045:
                        return E_LanguageId.E_Lang_Polish;
                    case 1038:
                        return E_LanguageId.E_Lang_Hungarian;
                    case 1055:
                        return E_LanguageId.E_Lang_Turkish;
                    case 1053:
                    case 2077:
                        return E_LanguageId.E_Lang_Swedish;
                    case 1043:
                    case 2067:
                        return E_LanguageId.E_Lang_Dutch;
                    case 2070:
                    case 1046:
                        return E_LanguageId.E_Lang_Portuguese;
                    default:
                        // English is the fallback for every LCID not listed above.
                        return E_LanguageId.E_Lang_English;
                }
            }
        }
    }
}
