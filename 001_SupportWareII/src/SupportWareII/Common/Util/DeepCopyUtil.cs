/*
 * Makes a deep copy by writing the object with DataContractSerializer into a memory stream and
 * reading it back. T must therefore be serializable by that serializer.
 */
using System.IO;
using System.Runtime.Serialization;

namespace SupportWareII.Common.Util
{
    /// <summary>
    /// Deepコピーに関するUtilクラス。
    /// </summary>
    public static class DeepCopyUtil
    {
        #region プラグイン再作成用インスタンスコピー
        /// <summary>
        /// Deepコピー。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T source)
        {
            using (var ms = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(ms, source);

                // Rewinds to the start; otherwise ReadObject would begin at the end of the written
                // data.
                ms.Position = 0;
                return (T)serializer.ReadObject(ms);
            }
        }
        #endregion
	}
}
