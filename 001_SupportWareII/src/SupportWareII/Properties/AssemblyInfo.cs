using System.Windows;

// MLang コントロールの既定のスタイルは Themes/Generic.xaml にある
// (Mono には PresentationFramework が無く、この属性があると設定の DataContract 読み書きが失敗する: WPF の動く Windows でだけ付ける)
#if !MONO_HOST
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
#endif
