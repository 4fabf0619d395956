/*
 * Loads and saves the application's settings as XML with DataContractSerializer, using a fixed
 * file name in the current working directory, behind one lazily created shared instance. The
 * constructor resolves the path and loads at once; SaveSetting writes the in-memory object back.
 * Language and template folder lookups are derived from the loaded AppSettingData.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Common.Manager
{
    public class SettingManager
    {
        private const string SETTING_FILENAME = @"Brasanor.SupportWareII.Settings.xml";

        private static SettingManager moInstance = null;
        private SettingData moSetting = null;

        /// <summary>
        /// Resolved once at construction, so later changes of the current directory do not move the
        /// settings file.
        /// </summary>
        private string msFilename = null;

        public AppSettingData AppSettingData
        {
            get { return moSetting.AppSettings; }
        }

        public List<ICommSetting> CommSettingData
        {
            get { return moSetting.CommSettings; }
        }

        private SettingManager()
        {
            msFilename = GetFilename();

            LoadSetting();
        }

        public static SettingManager GetInstance()
        {
            if(moInstance == null)
            {
                moInstance = new SettingManager();
            }

            return moInstance;
        }

        public void LoadSetting()
        {
            // Replaces the whole settings object, so AppSettingData and CommSettingData return the
            // reloaded parts afterwards.
            moSetting = LoadSetting<SettingData>(msFilename);
        }

        public void SaveSetting()
        {
            SaveSetting(msFilename, moSetting);
        }

        public string GetLanguageFolder(E_LanguageId? eLanguageId = null)
        {
            E_LanguageId oLanguageId;
            // A null argument falls back to the configured language.
            if(eLanguageId == null)
            {
                oLanguageId = AppSettingData.LanguageId;
            }
            else
            {
                oLanguageId = (E_LanguageId)eLanguageId;
            }

            // The dictionary indexer throws KeyNotFoundException when the language has no folder
            // entry.
            return AppSettingData.LanguageFolder[oLanguageId];
        }

        public string GetTemplateFolder(E_LanguageId? eLanguageId = null)
        {
            string sCurrentDir = Directory.GetCurrentDirectory();
            string sTemplateDir = AppSettingData.TemplateDirectory;
            string sLangDir = GetLanguageFolder(eLanguageId);

            // Example: current directory C:\App, TemplateDirectory "Template" and language folder
            // "ja" give C:\App\Template\ja.
            return Path.Combine(sCurrentDir, sTemplateDir, sLangDir);
        }

        public static T LoadSetting<T>(string sFilename) where T : new()
        {
            if(File.Exists(sFilename) == false)
            {
                // A missing file yields a default-constructed T; nothing is written to disk until
                // SaveSetting is called.
                return new T();
            }

            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            T setting = default(T);

            using(XmlReader reader = XmlReader.Create(sFilename))
            {
                // The cast throws when the XML root does not deserialize to T.
                setting = (T)serializer.ReadObject(reader);
            }

            return setting;
        }

        public static void SaveSetting<T>(string sFilename, T o)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF-8 without a byte-order mark, with indented output.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;

            using(XmlWriter writer = XmlWriter.Create(sFilename, settings))
            {
                serializer.WriteObject(writer, o);
            }
        }

        private string GetFilename()
        {
            return Path.Combine(Directory.GetCurrentDirectory(), SETTING_FILENAME);
        }
    }
}
