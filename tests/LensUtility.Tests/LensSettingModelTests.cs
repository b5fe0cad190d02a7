/*
 * Checks that LensSettingModel.SetData splits a hand-built 512-byte settings image into the ring,
 * switch and button models. The expected values depend on the limits set on
 * BasicInfoViewModel.Current before SetData runs: a focus speed of at most 5, a tens digit of time
 * of at most 3, and a ring angle from 0 to 7. Every byte the test does not set stays 0.
 */
using System;
using LensUtility.Models;
using LensUtility.ViewModels;
using Xunit;

namespace LensUtility.Tests
{
    public class LensSettingModelTests
    {
        private static void PutShort(byte[] image, int offset, int value)
        {
            // The cast to ushort keeps the value in two bytes, and 10000 fits.
            BitConverter.GetBytes((ushort)value).CopyTo(image, offset);
        }

        [Fact]
        public void SettingsImageIsReadIntoTheModels()
        {
            // These limits cap the values read below, so they must be set before SetData.
            var basic = BasicInfoViewModel.Current;
            basic.FocusSpeedMax = 5;
            basic.MaxSec2 = 3;
            basic.RingAngleMin = 0;
            basic.RingAngleMax = 7;

            var image = new byte[512];
            image[0] = (byte)RingFunction.ManualIris;
            image[1] = (byte)RingDirection.Reverse;
            image[2] = (byte)RingResponse.Linear;
            // A ring angle of 9 is above RingAngleMax 7, so model.Ring.RingAngle comes back as 7.
            image[3] = 9;
            // The switch and Button0 both read their AF limit from offset 16, while Button1 reads
            // its limit from offset 224.
            image[16] = 0x31;
            image[224] = 0x52;
            image[64] = (byte)SwitchFunc.MULTI_SELECT;
            image[80] = (byte)ButtonFunc.FOCUS_PRESET;
            image[83] = (byte)ButtonFunc.AB_FOCUS_TIME;
            // 1234 splits into digits (1, 2, 3, 4), thousands first. 10000 at offset 86 needs five
            // digits, so it comes back as (9, 9, 9, 9).
            PutShort(image, 84, 1234);
            PutShort(image, 86, 10000);
            image[99] = 9;
            // 257 comes back as (2, 5, 7). 400 needs a tens digit of 4, which is over MaxSec2 3,
            // so it becomes (3, 9, 9).
            PutShort(image, 288, 257);
            PutShort(image, 290, 400);
            // 45 comes back as (0, 4, 5), with a zero tens digit.
            PutShort(image, 298, 45);
            // 78 becomes the two delay digits (7, 8). 1000 at offset 318 does not fit in two
            // digits, so it becomes (9, 9).
            PutShort(image, 304, 78);
            PutShort(image, 318, 1000);

            var model = new LensSettingModel();
            model.SetData(image);

            Assert.Equal((RingFunction.ManualIris, RingDirection.Reverse, RingResponse.Linear), (model.Ring.Function, model.Ring.Direction, model.Ring.RingResponse));
            Assert.Equal(7, model.Ring.RingAngle);
            Assert.Equal((0x31, 0x31, 0x52), (model.Switch.AFLimit.Limit1, model.Button0.AFLimit.Limit1, model.Button1.AFLimit.Limit1));
            Assert.Equal(SwitchFunc.MULTI_SELECT, model.Switch.Function);
            Assert.Equal((ButtonFunc.FOCUS_PRESET, ButtonFunc.AB_FOCUS_TIME), (model.Button0.Function, model.Button3.Function));

            // Four-digit counts, and 9999 for a value that does not fit; a move count is never 0.
            Assert.Equal((1, 2, 3, 4), (model.Button0.SkipCount3, model.Button0.SkipCount2, model.Button0.SkipCount1, model.Button0.SkipCount0));
            Assert.Equal((9, 9, 9, 9), (model.Button1.SkipCount3, model.Button1.SkipCount2, model.Button1.SkipCount1, model.Button1.SkipCount0));
            Assert.Equal(1, model.Button0.MoveCount0);

            // Times in hundredths of a second as tens, units and tenths, capped by the lens's maximum.
            Assert.Equal((2, 5, 7), (model.Button0.FocusSec2, model.Button0.FocusSec1, model.Button0.FocusSec0));
            Assert.Equal((3, 9, 9), (model.Button1.FocusSec2, model.Button1.FocusSec1, model.Button1.FocusSec0));
            Assert.Equal((0, 4, 5), (model.Button1.IrisSec2, model.Button1.IrisSec1, model.Button1.IrisSec0));
            Assert.Equal((7, 8), (model.Button0.FocusDelay1, model.Button0.FocusDelay0));
            Assert.Equal((9, 9), (model.Button3.IrisDelay1, model.Button3.IrisDelay0));

            // Offset 99 holds 9, which is over FocusSpeedMax 5, so Button3.FocusSpeed reads 5.
            Assert.Equal(5, model.Button3.FocusSpeed);
        }
    }
}
