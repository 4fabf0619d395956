namespace Brasanor.Zalvinia.MultiLanguage.Component.ProgressDialog
{
    using System;

    /// <summary>
    /// Formキャンセルイベントデリゲート
    /// </summary>
    /// <param name="e">イベント引数</param>
    public delegate void FormCanceledEvent(EventArgs e);
}
