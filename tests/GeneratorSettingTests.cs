/*
 * Drives the generator's setting panels on the running form and checks three views of each change:
 * the captions and labels the user sees, the configuration bytes the simulated generator holds,
 * and the stage values a simulated attenuator received. The App helpers added here wrap the usual
 * key sequence. Enter presses a value button, types into the input box and presses a unit key.
 * Config reads a little-endian field of the stored configuration so it can be compared with the
 * entered value. Each test opens its own App, waits for the generator, then picks a function
 * before pressing the buttons of its group.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TSG.Tests
{
    public sealed partial class App
    {
        public Button Btn(string group, int index)
        {
            // The group picks the button array by name, so group "F1" selects
            // btnSencond_Function_Button_F1 and index chooses one of its buttons.
            return Button("btnSencond_Function_Button_" + group, index);
        }

        /// <summary>A button's caption on one line, e.g. "Stop Freq 3 GHz".</summary>
        public string Caption(Button button)
        {
            // A caption drawn over two lines has its line break replaced by a space and its ends
            // trimmed, so it compares as one string.
            return Do(() => button.Text.Replace(Environment.NewLine, " ").Trim());
        }

        public string Label(string name)
        {
            return Do(() => Get<Label>(name).Text);
        }

        public void Function(int index)
        {
            // The tests pair Function(n) with the second-panel buttons of group "F" + n, e.g.
            // Function(1) before Btn("F1", ...).
            Click(Get<Button[]>("btnFunction")[index]);
        }

        /// <summary>Presses a value button, puts the text in the input box and presses Enter button 0..4 (GHz/dBm/s ... Enter).</summary>
        public void Enter(string group, int index, string text, int unit)
        {
            // The value button goes first so the typed text and the unit key apply to that
            // setting: Enter("F1", 0, "2.5", 0) enters 2.5 as the start frequency with unit key 0
            // (GHz).
            Click(Btn(group, index));
            Do(() => Get<TextBox>("txtInput").Text = text);
            UnitKey(unit);
        }

        /// <summary>A little-endian field of the generator's stored configuration.</summary>
        public uint Config(int at, int size = 4)
        {
            byte[] c = Device.Configuration;
            uint v = 0;
            // Bytes are combined low byte first: 80 B2 E6 0E at offsets 1..4 give 0x0EE6B280 =
            // 250000000, the start stored for 2.5 GHz. The tests use sizes 1, 2 and 4, and at +
            // size must stay inside the array or the indexer throws.
            for (int i = 0; i < size; i++) v |= (uint)c[at + i] << (8 * i);
            return v;
        }

        public byte[] Stages(string serial)
        {
            // Reads the stage values the simulated attenuator with this serial last received, so a
            // test checks what reached the device rather than a caption.
            return Stubs.Devices.Attenuator(serial).Stages;
        }
    }

    public class GeneratorSettingTests
    {
        /// <summary>
        /// The attenuator whose stages are checked while the first entry of cboATT_SN is selected.
        /// </summary>
        const string Att = "AT90000001001";

        [Fact]
        public void Frequency_StartGoesAtOnceInSingleMode_StepAndPointsRecomputeStop_SendToDongle()
        {
            using (var app = new App())
            {
                app.WaitForGenerator();
                app.Function(1);
                // In the mode the generator starts in, the step button is disabled and a start
                // entry is sent at once: 2.5 GHz is stored as 250000000, i.e. in 10 Hz units, and
                // start and stop both show it.
                Assert.False(app.Do(() => app.Btn("F1", 2).Enabled));
                app.Enter("F1", 0, "2.5", 0);
                Assert.Equal(250000000u, app.Config(1));
                Assert.Equal(new[] { "2.5GHz", "2.5GHz", "-" }, new[] { app.Label("lblStart_Freq"), app.Label("lblStop_Freq"), app.Label("lblStep_Freq") });

                app.Function(0);
                app.Click(app.Btn("F0", 1));                 // Freq Sweeping: a new start waits for "Send to dongle"
                app.Function(1);
                app.Enter("F1", 0, "2", 0);
                // In sweep mode the entry only changes the panel, so the stored start stays at the
                // earlier 250000000 until Send to dongle.
                Assert.Equal(250000000u, app.Config(1));
                app.Enter("F1", 1, "3", 0);
                app.Enter("F1", 2, "100", 1);
                // With start 2 GHz, stop 3 GHz and step 100 MHz the point count is (3 - 2) GHz /
                // 100 MHz + 1 = 11, and the stop caption is unchanged.
                Assert.Equal("Scan Poins 11", app.Caption(app.Btn("F1", 3)));
                Assert.Equal("Stop Freq 3 GHz", app.Caption(app.Btn("F1", 1)));
                // Entering 21 points moves stop instead: 2 GHz + 20 × 100 MHz = 4 GHz.
                app.Enter("F1", 3, "21", 4);
                Assert.Equal("Stop Freq 4 GHz", app.Caption(app.Btn("F1", 1)));

                app.Click(app.Btn("F1", 4));
                // Button 4 sends the sweep: start 200000000 at offset 1, step 10000000 (100 MHz)
                // at offset 5, and the point count as a two-byte field at offset 9.
                Assert.Equal(new uint[] { 200000000, 10000000, 21 }, new[] { app.Config(1), app.Config(5), app.Config(9, 2) });
                Assert.Equal(new[] { "2GHz", "4GHz", "100MHz" }, new[] { app.Label("lblStart_Freq"), app.Label("lblStop_Freq"), app.Label("lblStep_Freq") });

                app.Function(0);
                app.Click(app.Btn("F0", 2));                 // hopping shows no sweep
                Assert.Equal(new[] { "-", "-", "-" }, new[] { app.Label("lblStart_Freq"), app.Label("lblStop_Freq"), app.Label("lblStep_Freq") });
            }
        }

        [Fact]
        public void Pulse_PeriodWidthMultiplePulseDelayNumber_SendToDongle()
        {
            using (var app = new App())
            {
                app.WaitForGenerator();
                app.Function(0);
                app.Click(app.Btn("F0", 3));                 // Single Freq with Pulse Mod
                app.Function(3);
                // Times are stored in microseconds: a 5 ms period with unit key 1 becomes 5000,
                // and a 2 ms width becomes 2000.
                app.Enter("F3", 0, "5", 1);
                app.Enter("F3", 1, "2", 1);
                // Delay and number stay disabled until Multiple Pulse is switched on with button
                // 2.
                Assert.False(app.Do(() => app.Btn("F3", 3).Enabled || app.Btn("F3", 4).Enabled));
                app.Click(app.Btn("F3", 2));
                Assert.Equal("Multiple Pulse ON", app.Caption(app.Btn("F3", 2)));
                Assert.True(app.Do(() => app.Btn("F3", 3).Enabled && app.Btn("F3", 4).Enabled));
                // The delay with unit key 2 is stored as 300, and the number is a plain count
                // confirmed with key 4.
                app.Enter("F3", 3, "300", 2);
                app.Enter("F3", 4, "3", 4);
                // Button 5 sends the pulse settings: four-byte fields at offsets 11, 15 and 19,
                // and a one-byte count at 23.
                app.Click(app.Btn("F3", 5));

                Assert.Equal(new uint[] { 5000, 2000, 300, 3 }, new[] { app.Config(11), app.Config(15), app.Config(19), app.Config(23, 1) });
                Assert.Equal("5ms", app.Label("lblRepeat_Time"));
                Assert.Equal("2ms", app.Label("lblDuration_Time"));
            }
        }

        [Fact]
        public void Pulse_SinglePulseSendsDefaultDelayAndNumber_CwModeLocksThePanel()
        {
            using (var app = new App())
            {
                app.WaitForGenerator();
                app.Function(0);
                app.Click(app.Btn("F0", 4));
                app.Function(3);
                // Multiple Pulse is switched on only so that a delay of 700 and a number of 9 can
                // be entered, which switching it off again must discard.
                app.Click(app.Btn("F3", 2));
                app.Enter("F3", 3, "700", 2);
                app.Enter("F3", 4, "9", 4);
                app.Click(app.Btn("F3", 2));                 // OFF again: delay and number go as 100 us and 1
                Assert.False(app.Do(() => app.Btn("F3", 3).Enabled));
                app.Click(app.Btn("F3", 5));
                Assert.Equal(new uint[] { 100, 1 }, new[] { app.Config(19), app.Config(23, 1) });

                app.Function(0);
                // Mode button 0 disables every F3 button and clears the width label to "-".
                app.Click(app.Btn("F0", 0));
                Assert.True(app.Do(() => app.Get<Button[]>("btnSencond_Function_Button_F3").All(b => !b.Enabled)));
                Assert.Equal("-", app.Label("lblDuration_Time"));
            }
        }

        [Fact]
        public void Amplitude_OutputLevelWithCalAndFixAtt_VarAttWrittenAndReadBack()
        {
            // A second attenuator is appended to the default devices so the serial combo box can
            // be switched between two devices.
            using (var app = new App(App.DefaultDevices + "ATT AT90000001002\n"))
            {
                app.WaitForGenerator();
                // The combo box fills only once both devices are found, so the test waits for two
                // entries.
                app.WaitFor(() => app.Get<ComboBox>("cboATT_SN").Items.Count == 2, "two attenuators");
                app.Function(4);
                app.Enter("F4", 0, "-5", 0);
                // The test expects -5 dBm to be stored as 15 in the one-byte field at offset 24.
                Assert.Equal(15u, app.Config(24, 1));
                Assert.Equal("-5dBm", app.Label("lblAmplitude"));
                // Fix Att lowers the shown level by 30 dB (-5 to -35), and the second press
                // switches it off again.
                app.Click(app.Btn("F4", 1));
                Assert.Equal("-35dBm", app.Label("lblAmplitude"));
                app.Click(app.Btn("F4", 1));
                app.Click(app.Get<Button[]>("btnSystem")[1]);
                app.Enter("S1", 0, "2", 4);                  // Manual AMP Cal 2 dB
                // The label adds the manual calibration: -5 + 2 = -3 dBm.
                Assert.Equal("-3dBm", app.Label("lblAmplitude"));

                app.Function(4);
                // Var Att stays disabled until the external attenuator is switched on with button
                // 2.
                Assert.False(app.Do(() => app.Btn("F4", 3).Enabled));
                app.Click(app.Btn("F4", 2));
                Assert.True(app.Do(() => app.Btn("F4", 3).Enabled));
                app.Enter("F4", 3, "20.5", 4);
                // The first stage counts half-dB steps: 20.5 dB = 41 × 0.5, and the other stages
                // stay 0.
                Assert.Equal(new byte[] { 41, 0, 0 }, app.Stages(Att));
                app.Enter("F4", 0, "1", 0);                  // the panel refresh keeps the attenuator's value
                Assert.Equal("Ex Var Att 90dB 20.5 dB", app.Caption(app.Btn("F4", 3)));

                // Changing the selected serial rereads the caption from that attenuator: the
                // second one shows 0 dB, the first still 20.5 dB.
                app.Do(() => app.Get<ComboBox>("cboATT_SN").SelectedIndex = 1);
                Assert.Equal("Ex Var Att 90dB 0 dB", app.Caption(app.Btn("F4", 3)));
                app.Do(() => app.Get<ComboBox>("cboATT_SN").SelectedIndex = 0);
                Assert.Equal("Ex Var Att 90dB 20.5 dB", app.Caption(app.Btn("F4", 3)));
            }
        }

        [Fact]
        public void VarAtt_SplitOverStages_ClampedByTheAttenuatorsStageCount()
        {
            using (var app = new App(App.DefaultDevices + "ATT AT90000003001\n"))
            {
                app.WaitForGenerator();
                app.WaitFor(() => app.Get<ComboBox>("cboATT_SN").Items.Count == 2, "two attenuators");
                app.Function(4);
                app.Click(app.Btn("F4", 2));
                app.Enter("F4", 3, "50.5", 4);
                // The first stage takes up to 63 half-dB steps (31.5 dB) and the others whole dB
                // up to 31: 50.5 = 31.5 + 19.
                Assert.Equal(new byte[] { 63, 19, 0 }, app.Stages(Att));
                app.Enter("F4", 3, "75", 4);
                // 75 dB is whole, so the first stage gives 62 × 0.5 = 31 and the rest 31 + 13,
                // totalling 75.
                Assert.Equal(new byte[] { 62, 31, 13 }, app.Stages(Att));
                app.Enter("F4", 3, "100", 4);
                // 100 dB is over the maximum 31.5 + 31 + 31 = 93.5, so the input box is rewritten
                // to 93.5 and every stage is full.
                Assert.Equal("93.5", app.Do(() => app.Get<TextBox>("txtInput").Text));
                Assert.Equal(new byte[] { 63, 31, 31 }, app.Stages(Att));

                app.Do(() => app.Get<ComboBox>("cboATT_SN").SelectedIndex = 1);   // one stage only: at most 31.5 dB
                app.Click(app.Btn("F4", 2));
                app.Enter("F4", 3, "50", 4);
                // With one stage the entry is cut to 31.5 dB, i.e. 63 steps, and the other values
                // stay 0.
                Assert.Equal("31.5", app.Do(() => app.Get<TextBox>("txtInput").Text));
                Assert.Equal(new byte[] { 63, 0, 0 }, app.Stages("AT90000003001"));
            }
        }

        [Fact]
        public void IQAndClockSel_HighlightThePressedButtonAndGoToTheGenerator()
        {
            using (var app = new App())
            {
                app.WaitForGenerator();
                // The highlight colour is read from the form, so the check does not depend on its
                // value.
                Color selected = app.Get<Color>("clrSelected");
                app.Function(5);
                app.Click(app.Btn("F5", 2));
                // IQ select is held in bits 3 and 4 of byte 0: button 2 gives 3, button 1 gives 2.
                Assert.Equal(3u, (app.Config(0, 1) >> 3) & 3);
                app.Click(app.Btn("F5", 1));
                Assert.Equal(2u, (app.Config(0, 1) >> 3) & 3);
                // Only the last pressed IQ button carries the highlight.
                Assert.Equal(new[] { false, true, false }, app.Do(() => Enumerable.Range(0, 3).Select(i => app.Btn("F5", i).BackColor == selected).ToArray()));

                app.Function(10);
                app.Click(app.Btn("F10", 1));
                // Clock button 1 sets bit 0x40 of byte 0, button 0 clears it, and the highlight
                // moves with the press.
                Assert.Equal(0x40u, app.Config(0, 1) & 0x40);
                Assert.True(app.Do(() => app.Btn("F10", 1).BackColor == selected && app.Btn("F10", 0).BackColor != selected));
                app.Click(app.Btn("F10", 0));
                Assert.Equal(0u, app.Config(0, 1) & 0x40);
            }
        }

        [Fact]
        public void RfAndFlash_ToggleCaptions_RfBitAndSubIdBit15()
        {
            using (var app = new App())
            {
                app.WaitForGenerator();
                // RF and Flash are system buttons 7 and 6, and each press toggles its caption.
                Button rf = app.Get<Button[]>("btnSystem")[7], flash = app.Get<Button[]>("btnSystem")[6];
                app.Click(rf);
                Assert.Equal("RF ON", app.Caption(rf));
                // RF ON sets bit 0x80 of configuration byte 0, and RF OFF clears it.
                Assert.Equal(0x80u, app.Config(0, 1) & 0x80);
                app.Click(flash);
                Assert.Equal("Flash ON", app.Caption(flash));
                app.Click(rf);
                Assert.Equal("RF OFF", app.Caption(rf));
                Assert.Equal(0u, app.Config(0, 1) & 0x80);
                // While Flash is on, byte 4 of the last packet sent carries bit 0x80, here on the
                // RF OFF command.
                Assert.Equal(0x80, app.Get<byte[]>("TX_Buffer")[4] & 0x80);
                app.Click(flash);
                app.Function(10);
                // After Flash is off, one more command (clock select) is sent so that the last
                // packet can be checked without the bit.
                app.Click(app.Btn("F10", 0));
                Assert.Equal(0, app.Get<byte[]>("TX_Buffer")[4] & 0x80);
            }
        }

        [Fact]
        public void SecondFunctionScroll_MovesAPanelWithMoreButtonsThanFit()
        {
            // A client area 600 pixels high leaves room for only part of the F11 panel's buttons.
            using (var app = new App(beforeStart: f => f.ClientSize = new Size(1280, 600)))
            {
                app.WaitForGenerator();
                Button up = app.Get<Button[]>("btnSencond_Function_Scroll")[0], down = app.Get<Button[]>("btnSencond_Function_Scroll")[1];
                Button[] f11 = app.Get<Button[]>("btnSencond_Function_Button_F11");
                int fit = app.Get<int>("Sencond_Function_Panel_Max_Button_Count");
                // fit is how many second-panel buttons show at once at this size.
                Assert.InRange(fit, 6, 8);
                app.Function(0);
                // Scrolling stays disabled for F0 but is enabled for F11.
                Assert.False(app.Do(() => up.Enabled));
                app.Function(11);
                Assert.True(app.Do(() => up.Enabled && down.Enabled));

                app.Click(up);
                // One press of up moves the buttons by one place: button 0 goes above the top and
                // button 1 reaches 0.
                Assert.Equal(new[] { true, true }, app.Do(() => new[] { f11[0].Top < 0, f11[1].Top == 0 }));
                for (int i = 0; i < 9; i++) app.Click(up);
                // Further presses stop once button 8 is fully shown, leaving button 9 - fit at the
                // top, e.g. button 2 when fit is 7.
                Assert.Equal(0, app.Do(() => f11[9 - fit].Top));
                Assert.True(app.Do(() => f11[8].Bottom <= f11[8].Parent.Height));
                for (int i = 0; i < 9; i++) app.Click(down);
                // The same number of down presses returns button 0 to the top.
                Assert.Equal(0, app.Do(() => f11[0].Top));
            }
        }
    }
}
