/*
 * Gives the form-registration hook for this machine. Initialize leaves the container untouched, so
 * the machine adds no screens of its own.
 */
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Windows.BaseClass;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class Forms : IMachineForms
    {
        #region IMachineForms メンバ

        /// <summary>
        /// 装置固有の画面の登録 (登録する画面はない)
        /// </summary>
        /// <param name="oFormContainer">画面の入れ物</param>
        public void Initialize(FormContainer oFormContainer)
        {
        }

        #endregion
    }
}
