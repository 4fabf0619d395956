namespace SupportWareII.Windows.BaseClass
{
    /// <summary>
    /// 装置プラグインが画面を登録する入れ物 (IMachineForms.Initialize に渡す)
    /// </summary>
    public class FormContainer
    {
    }
}
