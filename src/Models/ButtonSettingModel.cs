/*
 * Holds one lens button's configuration: its function, focus speed, AF limit, and the focus and
 * iris times, delays, skip counts and move counts that LensSettingModel decodes from EEPROM.
 * Fields ending in 3, 2, 1 and 0 hold single decimal digits, most significant first; for example,
 * SkipCount3 holds thousands and FocusSec2 holds hundreds. Every numeric field starts at zero and
 * Function starts at NONE, so an undecoded button reads as empty.
 */
using System;

namespace LensUtility.Models
{
    class ButtonSettingModel
    {
        private const int defaultVal = 0;

        public ButtonFunc Function { get; set; }
        /// <summary>
        /// Enum.ToObject maps any integer, including one with no named ButtonFunc member, so no
        /// byte is rejected here.
        /// </summary>
        public void SetFunction(int val)
        {
            this.Function = (ButtonFunc)Enum.ToObject(typeof(ButtonFunc), val);
        }

        public byte FocusSpeed { get; set; }
        public int FocusSec2 { get; set; }
        public int FocusSec1 { get; set; }
        public int FocusSec0 { get; set; }
        /// <summary>
        /// Each button gets its own AFLimitModel, of which LensSettingModel fills only Limit1.
        /// </summary>
        public AFLimitModel AFLimit {get;set;}
        public int IrisSec2 { get; set; }
        public int IrisSec1 { get; set; }
        public int IrisSec0 { get; set; }
        public int FocusDelay1 { get; set; }
        public int FocusDelay0 { get; set; }
        public int IrisDelay1 { get; set; }
        public int IrisDelay0 { get; set; }
        public int SkipCount3 { get; set; }
        public int SkipCount2 { get; set; }
        public int SkipCount1 { get; set; }
        public int SkipCount0 { get; set; }
        public int MoveCount3 { get; set; }
        public int MoveCount2 { get; set; }
        public int MoveCount1 { get; set; }
        public int MoveCount0 { get; set; }

        public ButtonSettingModel()
        {
            this.Function = ButtonFunc.NONE;
            this.FocusSpeed = defaultVal;
            this.FocusSec2 = defaultVal;
            this.FocusSec1 = defaultVal;
            this.FocusSec0 = defaultVal;
            this.AFLimit = new AFLimitModel();
            this.IrisSec2 = defaultVal;
            this.IrisSec1 = defaultVal;
            this.IrisSec0 = defaultVal;
            this.FocusDelay1 = defaultVal;
            this.FocusDelay0 = defaultVal;
            this.IrisDelay1 = defaultVal;
            this.IrisDelay0 = defaultVal;
            this.SkipCount3 = defaultVal;
            this.SkipCount2 = defaultVal;
            this.SkipCount1 = defaultVal;
            this.SkipCount0 = defaultVal;
            this.MoveCount3 = defaultVal;
            this.MoveCount2 = defaultVal;
            this.MoveCount1 = defaultVal;
            this.MoveCount0 = defaultVal;
        }
    }
}
