/*
 * Declares the callback signatures for load results and update progress, and the enums for lens
 * functions, ring behaviour, button assignments and mount types. Each enum member has an explicit
 * number, so the numbers stay fixed if members are reordered.
 */
using LensUtility.Frameworks;
using LensUtility.Properties;
using LensUtility.Utilities;
using System.Reflection.Emit;

namespace LensUtility.Models
{
	/// <summary>
	/// The argument tells whether the load succeeded.
	/// </summary>
	public delegate void LoadedHandler(bool result);
	public delegate void ProgressChangedHandler(int progress, UpdateState state);

	enum AdjustFunc
	{
		ADJUST_PINTO = 0
	}

	enum RingFunc
	{
		RING_DIRECTION = 0,
		RING_RESPONSE = 1,
		MF_INTERRUPT_SENSITIVE = 2,
		MF_RING_IRIS_ANGLE = 3
	}

	/// <summary>
	/// The numbering skips 21, so casting 21 to ButtonFunc gives a value with no name.
	/// </summary>
	public enum ButtonFunc
	{
		NONE = 0,
		AFMF_SWITCH_LONG_PRESS = 1,
		AFMF_SWITCH_CLICK = 2,
		AFLIMIT_LONG_PRESS = 3,
		AFLIMIT_CLICK = 4,
		FOCUS_HOLD = 5,
		AFLIMIT_WHILE_PRESS = 6,
		AFLIMIT_WHILE_RELEASE = 7,
		FOCUS_PRESET = 8,
		AB_FOCUS = 9,
		FOCUS_HOLD2 = 10,
		INF_LOCK_ADJUSTABLE = 11,
		RING_SWITCH_LONG_PRESS = 12,
		RING_SWITCH_CLICK = 13,
		INF_LOCK_LONG_PRESS = 14,
		INF_LOCK_CLICK = 15,
		MFLIMIT_LONG_PRESS = 16,
		MFLIMIT_CLICK = 17,
		VC_ONOFF_LONG_PRESS = 18,
		VC_ONOFF_CLICK = 19,
		TIMELAPSE_LONG_PRESS = 20,
		FOCUS_PRESET_TIME = 22,
		AB_FOCUS_TIME = 23,
		IRIS_PRESET_TIME = 24,
		AB_IRIS_TIME = 25,
		MF_RESPONSE_SWITCH_LONG_PRESS = 26,
		MF_RESPONSE_SWITCH_CLICK = 27,
        RINGSTOPPER_LONG_PRESS = 28,
        RINGSTOPPER_CLICK = 29,
    }

    public enum RingFunction
	{
		ManualFocus = 0,
		ManualIris = 1,
	}

	public enum RingResponse
	{
		NonLinear = 0,
		Linear = 1,
	}

	public enum RingDirection
	{
		Forward = 0,
		Reverse = 1,
		/// <summary>
		/// Follows the camera's direction, a third choice beside the two fixed ones.
		/// </summary>
		FollowCamera = 2,
	}

	public enum MountType
	{
		SonyE = 0,
		CanonRF = 1,
		NikonZ = 2,
		FujiX = 3,
	}

}
