/*
 * Disposes the values of fields marked with UsingAttribute, walking the object's whole inheritance
 * chain. Public Dispose and the finalizer both set a flag before cleanup, so a later call does
 * nothing, then call the virtual Dispose(bool). DisposeFields reads the fields of each type level
 * and passes their values to DisposeObject, which disposes IDisposable values and descends into
 * IList elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;

namespace Brasanor.Zalvinia.DisposeTool
{
    /// <summary>
    /// Allowed only on fields; the values of marked fields are disposed by DisposableType.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class UsingAttribute : Attribute
    {
        public UsingAttribute()
        {

        }
    }



    /// <summary>
    /// 必ずファイナライザを呼ぶなら、Dispose関数が呼ばれるならDispose()を子孫インスタンスに渡す。
    /// </summary>
    [Serializable]
    public abstract class DisposableType : IDisposable
    {
        #region フィールド
        bool mtDisposed = false;
        #endregion

        #region プロパティ
        protected bool IsDisposed
        {
            get { return mtDisposed; }
        }
        #endregion

        #region 公開関数

        ~DisposableType()
        {
            if (!mtDisposed)
            {
                mtDisposed = true;
                // The default override ignores the disposing flag, so marked fields are disposed
                // here too.
                Dispose(false);
            }
        }

        public void Dispose()
        {
            if (!mtDisposed)
            {
                mtDisposed = true;

                Dispose(true);

                GC.SuppressFinalize(this);
            }
        }
        #endregion

        #region 仮想関数
        /// <summary>
        /// ファイナライザなどで破棄される場合は、disposing = false で呼ばれる。
        /// GCを抑制している場合は、こちらの引数で行う
        /// </summary>
        /// <param name="disposing">呼び出し規約に従うかどうか。</param>
        protected virtual void Dispose(bool disposing)
        {
            // UsingAttributeによって紐づいているインスタンスの一括破棄を行う
            DisposeFields(this, GetType());
        }
        #endregion

        #region 静的メソッド

        public static void DisposeFields(object obj, Type oType)
        {
            // DeclaredOnly limits each level to its own fields, so private fields of base classes
            // are reached by the BaseType recursion below.
            foreach (var item in oType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod)
                .Where(f => Attribute.IsDefined(f, typeof(UsingAttribute))))
            {
                DisposeObject(item.GetValue(obj));
            }

            // Recursion stops at System.Object, whose BaseType is null.
            if (oType.BaseType != null)
            {
                DisposeFields(obj, oType.BaseType);
            }
        }

        protected static void DisposeObject(object member)
        {
            if (member != null)
            {
                IDisposable disposableMember = member as IDisposable;

                if (disposableMember != null)
                {
            
                disposableMember.Dispose();
                }
            else
            {
                // IDisposable でないインスタンスを保持しているが、コレクションの可能性があればチェックする
                var list = member as IList;
                // An IDisposable list is disposed instead of walked; nested lists are walked
                // recursively, and non-IList collections are skipped.
                if (list != null)
                {
                    foreach (var innnerItem in list)
                    {
                        // コレクションのアイテム毎に修内的に処理
                        DisposeObject(innnerItem);
                    }
                }
            }
            }
        }
        #endregion
    }
}
