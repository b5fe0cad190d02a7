using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// アセンブリに関する一般情報は以下の属性セットをとおして制御されます。
// アセンブリに関連付けられている情報を変更するには、
// 次に示す属性値を変更してください。
[assembly: AssemblyTitle("LensUpdater_1_0_0_0")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("LensUpdater_1_0_0_0")]
[assembly: AssemblyCopyright("Copyright © 2017-2018 DALMEVO Co.,Ltd.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// ComVisible を false に設定すると、その型はこのアセンブリ内で COM コンポーネントから 
//参照不可能になります。COM からこのアセンブリ内の型を参照する場合は、
// その型の ComVisible 属性を true に設定してください。
[assembly: ComVisible(false)]

//アセンブリが COM に公開される場合、次の GUID がタイプ ライブラリの ID になります
[assembly: Guid("df23ac49-f656-43ab-b3a7-3a20bd78a87f")]

// アセンブリのバージョン情報は次の 4 つの値で構成されています:
//
//      メジャー バージョン
//      マイナー バージョン
//      ビルド番号
//      Revision
//
[assembly: AssemblyVersion("5.0.0.0")]
[assembly: AssemblyFileVersion("5.0.0.0")]
[assembly: InternalsVisibleTo("LensUtility.Tests")]
