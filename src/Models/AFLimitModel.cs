/*
 * Holds three AF limit bytes decoded from EEPROM; each stays zero until LensSettingModel assigns
 * it.
 */
namespace LensUtility.Models
{
    class AFLimitModel
    {
        const byte DEFAULT = 0;

        public byte Limit1 { get; set; }
        public byte Limit2 { get; set; }
        public byte Limit3 { get; set; }

        public AFLimitModel()
        {
            Limit1 = DEFAULT;
            Limit2 = DEFAULT;
            Limit3 = DEFAULT;
        }
    }
}
