/*
 * Walks a logical element tree and pushes each TextBox's Text binding (or multi-binding) and each
 * ListBox's SelectedItem binding back to its source, so that their validation rules run. It
 * reports false if any visible, enabled control ends up with errors. IsValid clears the static
 * ErrID first; the first failing control found fills ErrID and takes focus. The whole tree is
 * always visited, so every bound control's error state is refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SupportWareII.Windows.Validator
{
    public static class ValidationTool
    {
        /// <summary>
        /// バリデーションを実行してOKなのかどうかを返却する
        /// </summary>
        /// <param name="oParent">親</param>
        /// <returns>妥当ならtrue</returns>
        public static bool IsValid(DependencyObject oParent)
        {
            ErrID = string.Empty;
            return IsValidCore(oParent);
        }

        /// <summary>
        /// エラーID
        /// </summary>
        public static string ErrID { get; set; }

        /// <summary>
        /// バリデーションチェック
        /// </summary>
        /// <param name="oParent">親要素</param>
        /// <returns>妥当ならTrue</returns>
        private static bool IsValidCore(DependencyObject oParent)
        {
            bool result = true;

            if (oParent != null)
            {
                BindingExpressionBase bindingExpression = null;

                if (oParent is TextBox)
                {
                    bindingExpression = ((TextBox)oParent).GetBindingExpression(TextBox.TextProperty);
                    if (bindingExpression == null)
                    {
                        bindingExpression = BindingOperations.GetMultiBindingExpression((TextBox)oParent, TextBox.TextProperty);
                    }
                }
                else if (oParent is ListBox)
                {
                    bindingExpression = ((ListBox)oParent).GetBindingExpression(ListBox.SelectedItemProperty);
                }

                try
                {
                    if (bindingExpression != null)
                    {
                        // UpdateSource runs the binding's validation rules, which sets or clears
                        // Validation.HasError on the element.
                        bindingExpression.UpdateSource();
                    }
                }
                catch (System.Exception)
                {
                    // 数値であれば数値としてしかControlに入らない仕様にしているので、
                    // 数値に無理やり文字列を入れようとすると変換に失敗して例外を吐くため、キャッチして何もしない
                }

                if (Validation.GetHasError(oParent) && oParent is Control && (oParent as Control).IsVisible && (oParent as Control).IsEnabled)
                {
                    var errors = Validation.GetErrors(oParent);

                    // Only the first failure sets ErrID and focus, so the message comes from the
                    // earliest failing control in tree order. Its rule must derive from
                    // ValidatorBase for the key to be read.
                    if (string.IsNullOrEmpty(ErrID))
                    {
                        ErrID = (errors[0].RuleInError as ValidatorBase).ErrMsgResKey;
                        (oParent as Control).Focus();
                    }

                    result = false;
                }
            }

            // Recurses into the children even when this element failed, and once any descendant
            // fails the result stays false.
            foreach (object child in LogicalTreeHelper.GetChildren(oParent))
            {
                if (child is DependencyObject)
                {
                    if (!ValidationTool.IsValidCore((DependencyObject)child))
                    {
                        result = false;
                    }
                }
            }

            return result;
        }
    }
}
