namespace Brasanor.Zalvinia.MultiLanguage.Component.ProgressDialog
{
    using System;

    /// <summary>
    /// Form中止イベントデリゲート
    /// </summary>
    /// <param name="e">イベント引数</param>
    public delegate void FormAbortedEvent(EventArgs e);

    /// <summary>
    /// Formキャンセルイベントデリゲート
    /// </summary>
    /// <param name="e">イベント引数</param>
    public delegate void FormCanceledEvent(EventArgs e);
}
