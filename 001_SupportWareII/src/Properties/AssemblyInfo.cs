using System.Windows;

// MLang コントロールの既定のスタイルは Themes/Generic.xaml にある
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
