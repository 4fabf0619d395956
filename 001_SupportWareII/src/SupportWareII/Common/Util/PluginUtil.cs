using System;
using System.Linq;

using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common.Util
{
    /// <summary>
    /// プラグイン用Utilクラス
    /// </summary>
    public static class PluginUtil
    {
        /// <summary>
        /// Converts the STR to enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sEnum">The s enum.</param>
        /// <returns></returns>
        public static T ConvertStrToEnum<T>(string sEnum)
        {
            // Matches on the ToStringEnum text, not the member name. First throws when nothing
            // matches, and if two members share a text, the one Enum.GetValues yields first wins.
            return (from o in Enum.GetValues(typeof(T)).Cast<Enum>()
                    where o.ToStringEnum() == sEnum select o).Cast<T>().First();
        }

        /// <summary>
        /// Converts the STR from enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oEnum">The oEnum.</param>
        /// <returns></returns>
        public static string ConvertStrFromEnum<T>(T oEnum)
        {
            return (oEnum as Enum).ToStringEnum();
        }
    }
}
