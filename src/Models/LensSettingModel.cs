/*
 * Holds a lens's settings as typed sub-models and fills them from a raw EEPROM byte image. SetData
 * stores the image, decodes it into Ring, Focus, Switch and the four button models, then raises
 * Loaded. Decoding reads fixed offsets: single bytes become enums or are clamped against ranges
 * from BasicInfoViewModel.Current. Two-byte values, read with BitConverter in the machine's byte
 * order, are split into decimal digits by helpers that saturate to nines when a value is too
 * large.
 */
using LensUtility.Utilities;
using LensUtility.ViewModels;
using System;

namespace LensUtility.Models
{
    class LensSettingModel
    {
        /// <summary>
        /// Last image passed to SetData; null until then.
        /// </summary>
        private byte[] e2p;

        public event LoadedHandler Loaded = null;

        public LensSettingModel()
        {
            e2p = null;
            Ring = new RingSettingModel();
            Focus = new FocusSettingModel();
            Switch = new SwitchSettingModel();
            Button0 = new ButtonSettingModel();
            Button1 = new ButtonSettingModel();
            Button2 = new ButtonSettingModel();
            Button3 = new ButtonSettingModel();
        }

        public RingSettingModel Ring { get; set; }
        public FocusSettingModel Focus { get; set; }
        public SwitchSettingModel Switch { get; set; }
        public ButtonSettingModel Button0 { get; set; }
        public ButtonSettingModel Button1 { get; set; }
        public ButtonSettingModel Button2 { get; set; }
        public ButtonSettingModel Button3 { get; set; }

        /// <summary>
        /// Loaded fires with true on every call, even when the image was too short and applyE2pData
        /// changed nothing.
        /// </summary>
        public void SetData(byte[] data)
        {
            this.e2p = data;
            this.applyE2pData();
            
            if (Loaded != null)
            {
                Loaded(true);
            }
        }

        private void applyE2pData()
        {
            // A null image or one shorter than AvailableE2pSize returns before any model is
            // touched, leaving earlier values in place.
            if (e2p == null || e2p.Length < LensClient.AvailableE2pSize)
            {
                return;
            }

            //リング,ダイレクトMF設定
            Ring.SetFunction(e2p[0]);
            Ring.SetDirection(e2p[1]);
            Ring.SetRingResponse(e2p[2]);
            // Each byte is reinterpreted as signed before clamping. Example: byte 250 becomes -6,
            // and with a minimum of -5 it is stored as -5.
            Ring.RingAngle = limitByRange((sbyte)e2p[3], BasicInfoViewModel.Current.RingAngleMin, BasicInfoViewModel.Current.RingAngleMax);
            // Clamped as a signed value, then stored as a byte.
            Ring.MFRingIrisAngle = (byte)limitByRange((sbyte)e2p[5], BasicInfoViewModel.Current.IrisAngleMin, BasicInfoViewModel.Current.IrisAngleMax);
            Ring.InterruptSenstive = (sbyte)e2p[9];

            //AFリミット設定
            Switch.AFLimit.Limit1 = e2p[16];
            Switch.AFLimit.Limit2 = e2p[17];
            Switch.AFLimit.Limit3 = e2p[18];
            Button0.AFLimit.Limit1 = e2p[16];
            Button1.AFLimit.Limit1 = e2p[224];
            Button2.AFLimit.Limit1 = e2p[225];
            Button3.AFLimit.Limit1 = e2p[226];

            //ピント位置
            Focus.Pinto = limitByRange((sbyte)e2p[19], BasicInfoViewModel.Current.PintoMin, BasicInfoViewModel.Current.PintoMax);

            //スイッチ機能設定
            Switch.SetFunction(e2p[64]);

            //ボタン機能設定
            Button0.SetFunction(e2p[80]);
            Button1.SetFunction(e2p[81]);
            Button2.SetFunction(e2p[82]);
            Button3.SetFunction(e2p[83]);

            //スキップカウント
            byte[] sec = new byte[4];
            toFourDigitsNumber(e2p, 84, sec);
            Button0.SkipCount3 = sec[3];
            Button0.SkipCount2 = sec[2];
            Button0.SkipCount1 = sec[1];
            Button0.SkipCount0 = sec[0];
            toFourDigitsNumber(e2p, 86, sec);
            Button1.SkipCount3 = sec[3];
            Button1.SkipCount2 = sec[2];
            Button1.SkipCount1 = sec[1];
            Button1.SkipCount0 = sec[0];
            toFourDigitsNumber(e2p, 88, sec);
            Button2.SkipCount3 = sec[3];
            Button2.SkipCount2 = sec[2];
            Button2.SkipCount1 = sec[1];
            Button2.SkipCount0 = sec[0];
            toFourDigitsNumber(e2p, 90, sec);
            Button3.SkipCount3 = sec[3];
            Button3.SkipCount2 = sec[2];
            Button3.SkipCount1 = sec[1];
            Button3.SkipCount0 = sec[0];

            //ピントネクスト、ワイドネクスト移動回数
            toFourDigitsNumber(e2p, 92, sec);
            Button0.MoveCount3 = sec[3];
            Button0.MoveCount2 = sec[2];
            Button0.MoveCount1 = sec[1];
            // The units digit is forced to 1 when all four digits are zero, so a move count is
            // never 0; skip counts above may stay 0.
            Button0.MoveCount0 = checkMoveCountNot0(sec[3], sec[2], sec[1], sec[0]);
            toFourDigitsNumber(e2p, 94, sec);
            Button1.MoveCount3 = sec[3];
            Button1.MoveCount2 = sec[2];
            Button1.MoveCount1 = sec[1];
            Button1.MoveCount0 = checkMoveCountNot0(sec[3], sec[2], sec[1], sec[0]);
            toFourDigitsNumber(e2p, 96, sec);
            Button2.MoveCount3 = sec[3];
            Button2.MoveCount2 = sec[2];
            Button2.MoveCount1 = sec[1];
            Button2.MoveCount0 = checkMoveCountNot0(sec[3], sec[2], sec[1], sec[0]);
            toFourDigitsNumber(e2p, 98, sec);
            Button3.MoveCount3 = sec[3];
            Button3.MoveCount2 = sec[2];
            Button3.MoveCount1 = sec[1];
            Button3.MoveCount0 = checkMoveCountNot0(sec[3], sec[2], sec[1], sec[0]);

            //フォーカス速度、フォーカス時間
            byte time2 = 0;
            byte time1 = 0;
            byte time0 = 0;
            // Example: a stored 523 gives FocusSec2 5, FocusSec1 2, FocusSec0 3.
            toFocusTime(e2p, 288, out time2, out time1, out time0);
            Button0.FocusSec2 = time2;
            Button0.FocusSec1 = time1;
            Button0.FocusSec0 = time0;
            toFocusTime(e2p, 290, out time2, out time1, out time0);
            Button1.FocusSec2 = time2;
            Button1.FocusSec1 = time1;
            Button1.FocusSec0 = time0;
            toFocusTime(e2p, 292, out time2, out time1, out time0);
            Button2.FocusSec2 = time2;
            Button2.FocusSec1 = time1;
            Button2.FocusSec0 = time0;
            toFocusTime(e2p, 294, out time2, out time1, out time0);
            Button3.FocusSec2 = time2;
            Button3.FocusSec1 = time1;
            Button3.FocusSec0 = time0;
            // Clamped as signed into 0..FocusSpeedMax, so byte 200 (-56 signed) becomes 0.
            Button0.FocusSpeed = (byte)limitByRange((sbyte)e2p[96], 0, BasicInfoViewModel.Current.FocusSpeedMax);
            Button1.FocusSpeed = (byte)limitByRange((sbyte)e2p[97], 0, BasicInfoViewModel.Current.FocusSpeedMax);
            Button2.FocusSpeed = (byte)limitByRange((sbyte)e2p[98], 0, BasicInfoViewModel.Current.FocusSpeedMax);
            Button3.FocusSpeed = (byte)limitByRange((sbyte)e2p[99], 0, BasicInfoViewModel.Current.FocusSpeedMax);

            //アイリス時間
            toFocusTime(e2p, 296, out time2, out time1, out time0);
            Button0.IrisSec2 = time2;
            Button0.IrisSec1 = time1;
            Button0.IrisSec0 = time0;
            toFocusTime(e2p, 298, out time2, out time1, out time0);
            Button1.IrisSec2 = time2;
            Button1.IrisSec1 = time1;
            Button1.IrisSec0 = time0;
            toFocusTime(e2p, 300, out time2, out time1, out time0);
            Button2.IrisSec2 = time2;
            Button2.IrisSec1 = time1;
            Button2.IrisSec0 = time0;
            toFocusTime(e2p, 302, out time2, out time1, out time0);
            Button3.IrisSec2 = time2;
            Button3.IrisSec1 = time1;
            Button3.IrisSec0 = time0;

            //フォーカス遅延、アイリス遅延
            byte delay1 = 0;
            byte delay0 = 0;
            toDelayTime(e2p, 304, out delay1, out delay0);
            Button0.FocusDelay1 = delay1;
            Button0.FocusDelay0 = delay0;
            toDelayTime(e2p, 306, out delay1, out delay0);
            Button1.FocusDelay1 = delay1;
            Button1.FocusDelay0 = delay0;
            toDelayTime(e2p, 308, out delay1, out delay0);
            Button2.FocusDelay1 = delay1;
            Button2.FocusDelay0 = delay0;
            toDelayTime(e2p, 310, out delay1, out delay0);
            Button3.FocusDelay1 = delay1;
            Button3.FocusDelay0 = delay0;
            toDelayTime(e2p, 312, out delay1, out delay0);
            Button0.IrisDelay1 = delay1;
            Button0.IrisDelay0 = delay0;
            toDelayTime(e2p, 314, out delay1, out delay0);
            Button1.IrisDelay1 = delay1;
            Button1.IrisDelay0 = delay0;
            toDelayTime(e2p, 316, out delay1, out delay0);
            Button2.IrisDelay1 = delay1;
            Button2.IrisDelay0 = delay0;
            toDelayTime(e2p, 318, out delay1, out delay0);
            Button3.IrisDelay1 = delay1;
            Button3.IrisDelay0 = delay0;
        }

        /// <summary>
        /// Clamps val into rangemin..rangemax, checking the maximum first. The bounds are cast to
        /// sbyte, so they come out unchanged only within -128..127.
        /// </summary>
        public static sbyte limitByRange(sbyte val, int rangemin, int rangemax)
        {
            if (val > rangemax)
            {
                val = (sbyte)rangemax;
            }
            else if (val < rangemin)
            {
                val = (sbyte)rangemin;
            }
            return val;
        }

        /// <summary>
        /// Reads a UInt16 at startindex and splits it into hundreds (sec2), tens (sec1) and units
        /// (sec0). When the hundreds exceed MaxSec2, the result saturates to MaxSec2, 9, 9. Example
        /// with MaxSec2 of 9: 456 gives 4, 5, 6, while 1234 has 12 hundreds and gives 9, 9, 9.
        /// </summary>
        private static void toFocusTime(byte[] e2p, int startindex,
                                 out byte sec2, out byte sec1, out byte sec0)
        {
            uint val = BitConverter.ToUInt16(e2p, startindex);
            uint value = val / 100;
            if(value > BasicInfoViewModel.Current.MaxSec2)
            {
                sec2 = BasicInfoViewModel.Current.MaxSec2;
                sec1 = 9;
                sec0 = 9;
                return;
            }

            sec2 = (byte)value;
            sec1 = (byte)(val % 100 / 10);
            sec0 = (byte)(val % 10);
        }

        /// <summary>
        /// Splits a UInt16 into tens and units. val / 10 is integer division, so any value of 100
        /// or more saturates to 9, 9, and 99 still gives 9, 9 by the normal path.
        /// </summary>
        private static void toDelayTime(byte[] e2p, int startindex,
                                         out byte sec1, out byte sec0)
        {
            uint val = BitConverter.ToUInt16(e2p, startindex);
            if (val / 10 > 9.9)
            {
                sec1 = 9;
                sec0 = 9;
                return;
            }

            sec1 = (byte)(val % 100 / 10);
            sec0 = (byte)(val % 10);
        }

        /// <summary>
        /// Splits a UInt16 into four decimal digits, sec[3] for thousands down to sec[0] for units,
        /// writing into and returning the caller's buffer. Values above 9999 saturate to all nines.
        /// Example: 305 gives 0, 3, 0, 5.
        /// </summary>
        private static byte[] toFourDigitsNumber(byte[] e2p, int startindex, byte[] sec)
        {
            uint val = BitConverter.ToUInt16(e2p, startindex);
            if (val > 9999)
            {
                sec[3] = 9;
                sec[2] = 9;
                sec[1] = 9;
                sec[0] = 9;
                return sec;
            }

            sec[3] = (byte)(val / 1000 % 10);
            sec[2] = (byte)(val / 100 % 10);
            sec[1] = (byte)(val / 10 % 10);
            sec[0] = (byte)(val % 10);
            return sec;
        }

        /// <summary>
        /// Returns movecount0, or 1 when all four digits are zero.
        /// </summary>
        private int checkMoveCountNot0(int movecount3, int movecount2,int movecount1, int movecount0)
        {
            if(movecount3 == 0 && movecount2 == 0 && movecount1 == 0 && movecount0 == 0)
            {
                 movecount0 = 1;
            }
            return movecount0;
        }
    }
}
