/*
 * Holds one switch's chosen function and its AF limit settings. SetFunction turns a raw integer
 * into SwitchFunc without checking that the value is defined.
 */
using System;

namespace LensUtility.Models
{
    class SwitchSettingModel
    {
        public SwitchSettingModel()
        {
            AFLimit = new AFLimitModel();
        }
        public SwitchFunc Function { get; set; }
        public void SetFunction(int val)
        {
            Function = (SwitchFunc)Enum.ToObject(typeof(SwitchFunc), val);
        }
        // AF/MF Limit設定
        public AFLimitModel AFLimit { get; set; }
    }
}
