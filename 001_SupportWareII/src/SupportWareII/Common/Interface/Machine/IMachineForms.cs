/*
 * Lets a device plug-in initialize its screens against the application's FormContainer.
 */
using SupportWareII.Common.Data;
using SupportWareII.Windows.BaseClass;

namespace SupportWareII.Common.Interface.Machine
{
    /// <summary>
    /// フォーム（各装置のメイン画面など）に関わる通信です。
    /// </summary>
    public interface IMachineForms
    {
        void Initialize(FormContainer oFormContainer);
    }
}
