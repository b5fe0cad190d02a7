namespace LensUpdater_1_0_0_0.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、
    // /str オプションと共に ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LensUpdater_1_0_0_0.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   &lt;Color x:Key=&quot;ForegroundC&quot;&gt;#939393&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;ForegroundB&quot; Color=&quot;{DynamicResource ForegroundC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;ForegroundActiveC&quot;&gt;#00BE00&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;ForegroundActiveB&quot; Color=&quot;{DynamicResource ForegroundActiveC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;ForegroundNGC&quot;&gt;#BE0000&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;ForegroundNGB&quot; Color=&quot;{DynamicResource ForegroundNGC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;ForegroundDisabledC&quot;&gt;#c0e0e0e0&lt;/Color&gt;
        ///&lt;SolidColor [残りの文字列は切り詰められました]&quot;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BaseColor {
            get {
                return ResourceManager.GetString("BaseColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &lt;Color x:Key=&quot;AccentColorC&quot;&gt;{AccentColor}&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;AccentColorB&quot; Color=&quot;{DynamicResource AccentColorC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;ForegroundC&quot;&gt;#000000&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;ForegroundB&quot; Color=&quot;{DynamicResource ForegroundC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;ForegroundHighlightC&quot;&gt;{AccentColor}&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;ForegroundHighlightB&quot; Color=&quot;{DynamicResource ForegroundHighlightC}&quot; /&gt;
        ///
        ///&lt;Color x:Key=&quot;BackgroundC&quot;&gt;#FFFFFF&lt;/Color&gt;
        ///&lt;SolidColorBrush x:Key=&quot;BackgroundB&quot; Color=&quot;{DynamicResource BackgroundC}&quot; /&gt;
        ///
        ///&lt;Color  [残りの文字列は切り詰められました]&quot;; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LightTheme {
            get {
                return ResourceManager.GetString("LightTheme", resourceCulture);
            }
        }
    }
}
