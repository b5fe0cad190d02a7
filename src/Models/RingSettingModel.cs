/*
 * Holds the focus ring settings decoded from EEPROM: three enums set from raw integers through
 * Enum.ToObject, signed angle and sensitivity values, and an unsigned iris angle.
 */
using System;

namespace LensUtility.Models
{
    class RingSettingModel
    {
        public RingSettingModel()
        {
            this.Function = RingFunction.ManualFocus;
            this.Direction = RingDirection.Forward;
            this.RingResponse = LensUtility.Models.RingResponse.NonLinear;
            this.RingAngle = 0;
            this.InterruptSenstive = 0;
            this.MFRingIrisAngle = 0;
        }

        public RingFunction Function { get; set; }
        /// <summary>
        /// Enum.ToObject accepts integers with no matching member, so an unknown byte is kept as an
        /// unnamed enum value instead of being rejected.
        /// </summary>
        public void SetFunction(int val)
        {
            this.Function = (RingFunction)Enum.ToObject(typeof(RingFunction), val);
        }
        public RingDirection Direction { get; set; }
        public void SetDirection(int val)
        {
            this.Direction = (RingDirection)Enum.ToObject(typeof(RingDirection), val);
        }
        public RingResponse RingResponse {get;set;}
        public void SetRingResponse(int val)
        {
            this.RingResponse = (RingResponse)Enum.ToObject(typeof(RingResponse), val);
        }
        public sbyte RingAngle { get; set; }
        public sbyte InterruptSenstive { get; set; }
        public byte MFRingIrisAngle { get; set; }
    }
}
