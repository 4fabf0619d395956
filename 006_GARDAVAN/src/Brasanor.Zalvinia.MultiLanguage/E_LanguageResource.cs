namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// 言語リソースの扱い方
    /// </summary>
    public enum E_LanguageResource
    {
        /// <summary>
        /// mdbファイルを使用して多言語メッセージを表示
        /// </summary>
        E_Res_Mdb,

        /// <summary>
        /// Langフォルダのxmlファイルで多言語メッセージを表示
        /// </summary>
        E_Res_File,

        /// <summary>
        /// accdbファイルを使用して多言語メッセージを表示
        /// </summary>
        E_Res_ACCDB,

        /// <summary>
        /// sdfファイルを使用して多言語メッセージを表示
        /// </summary>
        E_Res_SDF,

        /// <summary>
        /// sdfファイルを使用して多言語メッセージを表示(SQL Server Compact 4.0用)
        /// </summary>
        E_Res_SDF_CE4,

        /// <summary>
        /// sqliteファイルを使用して多言語メッセージを表示
        /// </summary>
        E_Res_SQLITE
    }
}
