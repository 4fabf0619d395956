/*
 * Walks a window's logical tree depth first and calls LoadResource on every IMLangComponent it
 * meets. One call therefore refreshes all multi-language controls under a window. Each parent is
 * refreshed before its children.
 */
using Brasanor.Zalvinia.MultiLanguage.Component;
using System;
using System.Windows;
using System.Windows.Markup;

namespace SupportWareII.Windows.Components
{
    public static class MultiLangTool
    {
        public static void CallLoadResource(Window oWindow)
        { 
            CallLoadResourceControl(oWindow);
        }

        public static void CallLoadResourceControl(DependencyObject oParent)
        {
            if (oParent is IMLangComponent)
                (oParent as IMLangComponent).LoadResource();

            // Items of a ListBox are walked in addition to its logical children. Data items that
            // are not DependencyObjects are skipped, so plain strings or records are never
            // refreshed.
            if (oParent is System.Windows.Controls.ListBox)
            {
                foreach (var oChild in (oParent as System.Windows.Controls.ListBox).Items)
                {
                    if (oChild is DependencyObject)
                    {
                        CallLoadResourceControl(oChild as DependencyObject);
                    }
                }
            }               

            
            // Non-element logical children, such as string content, are ignored by the type check.
            foreach (Object oChild in LogicalTreeHelper.GetChildren(oParent))
            {
                if (oChild is DependencyObject)
                {
                    CallLoadResourceControl(oChild as DependencyObject);
                }
            }
        }
    }
}
