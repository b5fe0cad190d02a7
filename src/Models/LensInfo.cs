namespace LensUtility.Models
{
	/// <summary>
	/// Selects which firmware images a single update run writes and which follow-up steps remain.
	/// </summary>
	public enum UpdateMode
	{
		NORMAL,                // ファームアップデート通常モード = メイン/SafeMode同時にアップデート
		SAFEMODE,           //  SafeModeのみ更新 ※SafeMode起動後処理 = Reset StateのみNoticeから行う。
		MAIN,                   //  メインのみ更新 ※メイン起動後　Reset State + SafeMode UPdateのフロー
		VC,                       //   VCfirm更新
		MAIN_BOOT       //     メインBoot転送 
	}
	public enum UpdateState
	{
		Idle, 
		Start,
		Complete,
		Cancel,
		Error,
		NetworkError
	}
}
