/*
 * Signature for a parameterless callback, used as a close notification.
 */
namespace LensUtility.Frameworks
{
	public delegate void CloseEventHandler();
}
