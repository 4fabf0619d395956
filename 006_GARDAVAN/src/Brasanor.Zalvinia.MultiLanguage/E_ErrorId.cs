/*
 * Error kinds that ResManagerFile writes into its "**[kind]key**" fallback strings.
 */
namespace Brasanor.Zalvinia.MultiLanguage
{
    /// <summary>
    /// エラーの種類を表す列挙体。
    /// </summary>
    public enum E_ErrorId
    {
        E_DBError,

        E_Init,

        E_NoRow,

        E_NullData
    }
}
