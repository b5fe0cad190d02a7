/*
 * Switch functions numbered 0, 1 and 4; 2 and 3 have no name.
 */
namespace LensUtility.Models
{
	public enum SwitchFunc
	{
		AFLIMIT = 0,
		AFLIMIT_MF = 1,
		MULTI_SELECT = 4,
	}
}
