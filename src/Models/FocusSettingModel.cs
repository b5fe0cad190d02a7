/*
 * Holds the decoded focus position, clamped by LensSettingModel, starting at zero.
 */
namespace LensUtility.Models
{
    class FocusSettingModel
    {
        public int Pinto { get; set; }

        public FocusSettingModel()
        {
            Pinto = 0;
        }
    }
}
