namespace Brasanor.Zalvinia.MultiLanguage.Properties
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    //  または Visual Studio のようなツールを使用して自動生成されました。
    //  メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    //  ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brasanor.Zalvinia.MultiLanguage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_Chinese
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_Chinese", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_English
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_English", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_French
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_French", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_German
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_German", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_Italy
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_Italy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_Japanese
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_Japanese", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_Korean
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_Korean", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static global::System.Drawing.Bitmap E_Lang_Spain
        {
            get
            {
                object obj = ResourceManager.GetObject("E_Lang_Spain", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
