/*
 * Drives the running program's controls through the App test helper and checks device listing, the
 * last-setting reload, the working-mode buttons, the numeric input box and the knob. The helpers
 * raise Control's protected key and mouse handlers by reflection inside Do, so input goes through
 * the program's own handlers much as real typing or dragging would. Each test rewrites the device
 * list file, waits until the lists and link labels show the change, then reads labels, button
 * captions, data files and the stub generator's configuration bytes. The App is created outside
 * its using block so that its Errors can still be checked after disposal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TSG.Tests
{
    public sealed partial class App
    {
        /// <summary>
        /// Finds a non-public instance method of Control that takes exactly one parameter of the
        /// given type. GetMethod returns null when no such method exists, and Invoke then throws,
        /// so names must match the WinForms handler names exactly.
        /// </summary>
        static MethodInfo Protected(string name, Type args)
        {
            return typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args }, null);
        }

        /// <summary>Types characters on the keyboard into the input box: its KeyPress, then the box's own edit.</summary>
        public void TypeKeys(string chars)
        {
            // Each character gets its own Do call, and the box is fetched again for each one.
            foreach (char c in chars)
                Do(() =>
                {
                    TextBox box = Get<TextBox>("txtInput");
                    var e = new KeyPressEventArgs(c);
                    // KeyPress handlers run first and may set Handled to refuse a character.
                    // Control characters such as '\r' (13) and Esc (27) are below ' ', so only the
                    // handlers ever see them, and nothing is inserted for them.
                    Protected("OnKeyPress", typeof(KeyPressEventArgs)).Invoke(box, new object[] { e });
                    // An unhandled printable character replaces the selection at the caret, as the
                    // TextBox would do for a real key. For example, if the handler refuses 'x',
                    // then typing "2x" into "1" leaves "12".
                    if (!e.Handled && c >= ' ')
                        box.SelectedText = c.ToString();
                });
        }

        /// <summary>Presses keys of the on-screen keypad, by caption, one a string.</summary>
        public void Keypad(params string[] captions)
        {
            // Captions are compared exactly, so a two-line caption needs Environment.NewLine, as
            // in "Back" + NewLine + "Space". First throws InvalidOperationException when no key
            // has that caption.
            foreach (string caption in captions)
                Click(Get<Button[]>("btnKey").First(b => b.Text == caption));
        }

        /// <summary>Presses a unit key: 0 GHz/dBm/s, 1 MHz/dBmV/ms, 2 KHz/dBuV/us, 3 Hz, 4 Enter.</summary>
        public void UnitKey(int index)
        {
            Click(Get<Button[]>("btnEnter")[index]);
        }

        /// <summary>The input box's text, or null while it is closed.</summary>
        public string Input
        {
            // Visibility and text are read in the same Do, so a closed box gives null rather than
            // stale text.
            get { return Do(() => Get<TextBox>("txtInput").Visible ? Get<TextBox>("txtInput").Text : null); }
        }

        /// <summary>A button's caption on one line.</summary>
        public string Caption(string array, int index)
        {
            return Caption(Button(array, index));
        }

        /// <summary>Drags the knob with the mouse through the given dial positions (0..19, clockwise from the bottom).</summary>
        public void TurnKnob(params int[] positions)
        {
            Do(() =>
            {
                Control knob = Get<Control>("knbControl");
                // The radius is 40% of the shorter side, which keeps every point inside the
                // control. A 100×80 knob gives r = 32.
                double r = Math.Min(knob.Width, knob.Height) / 2.5;
                // The loop runs Length + 1 times. i = 0 presses at the first position, the middle
                // passes move, and the last pass releases. Math.Min repeats the final position for
                // the release, so the button comes up where the last move ended. For example,
                // TurnKnob(0, 2) presses at 0, moves to 2 and releases at 2.
                for (int i = 0; i <= positions.Length; i++)
                {
                    // Each position is 18° and 20 positions make 360°. Position 0 is at 90°, where
                    // cos = 0 and sin = 1, which puts it straight below the centre because screen
                    // y grows downward. Rising positions go clockwise on screen.
                    double a = (90 + 18 * positions[Math.Min(i, positions.Length - 1)]) * Math.PI / 180;
                    var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(knob.Width / 2.0 + r * Math.Cos(a)), (int)Math.Round(knob.Height / 2.0 + r * Math.Sin(a)), 0);
                    Protected(i == 0 ? "OnMouseDown" : i == positions.Length ? "OnMouseUp" : "OnMouseMove", typeof(MouseEventArgs)).Invoke(knob, new object[] { e });
                }
            });
        }

        /// <summary>Waits until the default generator, analyzer and attenuator are all listed, so no list rebuild closes the input box later.</summary>
        public void WaitForAllDevices()
        {
            WaitForGenerator();
            // Status labels 2 and 3 are the analyzer and the attenuator; the generator's label,
            // index 0, is covered by WaitForGenerator.
            WaitFor(() => Get<Label[]>("lblLink_Status")[2].Text == "Connected" && Get<Label[]>("lblLink_Status")[3].Text == "Connected", "analyzer and attenuator");
        }

        public bool Selected(Button button)
        {
            // A button counts as selected only while its back colour is exactly Color.Orange.
            return Do(() => button.BackColor == Color.Orange);
        }
    }

    public class DeviceAndInputTests
    {
        /// <summary>
        /// A device list with two generators and two analyzers and no attenuator line.
        /// </summary>
        const string Two = "TSG TG42800000002\nTSG TG62800000001\nTSA TA61800000002\nTSA TA41800000001\n";

        [Fact]
        public void Devices_ListedUnpluggedAndSelected()
        {
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                // Device labels 0, 2 and 3 name the generator, the analyzer and the attenuator.
                Assert.Equal(new[] { "VSG6G1", "TSA4G1", "Attenuator" }, app.Do(() => new[] { 0, 2, 3 }.Select(i => app.Get<Label[]>("lblDevice")[i].Text).ToArray()));
                // Selects working mode 4, so the test can check later that the selection survives
                // the list rebuild.
                app.Click(app.Button("btnSencond_Function_Button_F0", 4));

                // A generator and an analyzer plugged in ahead of the selected ones and the
                // attenuator unplugged: the selected devices stay selected, with their settings.
                File.WriteAllText(app.DeviceList, Two);
                // Waits on both combo lists and on the attenuator's status turning to "-", which
                // shows that the whole list has been applied.
                app.WaitFor(() => app.Get<ComboBox>("cboTSG_SN").Items.Count == 2 && app.Get<ComboBox>("cboTSA_SN").Items.Count == 2 && app.Get<Label[]>("lblLink_Status")[3].Text == "-", "the new lists");
                // The serials selected before stay selected even though the new entries come ahead
                // of them.
                Assert.Equal("TG62800000", app.Do(() => app.Get<ComboBox>("cboTSG_SN").Text));
                Assert.Equal("TA41800000", app.Do(() => app.Get<ComboBox>("cboTSA_SN").Text));
                Assert.True(app.Selected(app.Button("btnSencond_Function_Button_F0", 4)));

                // Choosing index 0 switches to the other generator; its title, calibration file,
                // mode and amplitude are then checked.
                app.Do(() => app.Get<ComboBox>("cboTSG_SN").SelectedIndex = 0);
                Assert.Equal("TSG4G1 Signal Generator", app.Do(() => app.Get<Label>("lblMain_Title").Text));
                Assert.True(File.Exists(app.DataPath("Calibration/TG42800000/system_para.txt")));
                Assert.Equal("Single Freq w/o Pulse Mod", app.Do(() => app.Get<Label>("lblMode").Text));
                Assert.Equal("-10dBm", app.Do(() => app.Get<Label>("lblAmplitude").Text));

                // The TSG4G1's limit: 5 GHz is clamped to 4 GHz.
                app.Click(app.Get<Button[]>("btnFunction")[1]);
                // Opens the Start Freq input, clears it, types 5 and commits with the GHz key.
                // This model's limit clamps the value to 4 GHz.
                app.Click(app.Button("btnSencond_Function_Button_F1", 0));
                app.Keypad("Back" + Environment.NewLine + "Space", "5");
                app.UnitKey(0);
                Assert.Equal("4", app.Input);
                // Bytes 1–4 of the stub's configuration hold the start frequency as a UInt32. 4
                // GHz arrives as 400000000, the same figure that is later stored in the
                // last-setting file.
                Assert.Equal(400000000u, BitConverter.ToUInt32(Stubs.Devices.Generator("TG42800000002").Configuration, 1));

                // The shown generator unplugged: its settings, not the next one's, are kept as the last setting.
                File.WriteAllText(app.DeviceList, "TSG TG62800000001\nTSA TA41800000001\n");
                app.WaitFor(() => app.Get<ComboBox>("cboTSG_SN").Items.Count == 1, "the generator list");
                // The saved Start Freq is the removed generator's clamped 4 GHz value, not the
                // remaining generator's.
                Assert.Contains("Start Freq,400000000", File.ReadAllLines(app.DataPath("Setting/Last_setting/Last_setting_Mode.txt")));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Devices_ReplugLoadsLastSettingOnlyWhileOn()
        {
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                // System button 3 opens the panel whose button 6 toggles Last_setting. Turning it
                // on writes "1" to config.ini.
                app.Click(app.Get<Button[]>("btnSystem")[3]);
                app.Click(app.Button("btnSencond_Function_Button_S3", 6));
                Assert.Equal("Last_setting ON", app.Caption("btnSencond_Function_Button_S3", 6).Replace("  ", " "));
                Assert.Equal("1", File.ReadAllText(app.DataPath("Setting/config.ini")).Trim());
                app.Click(app.Get<Button[]>("btnFunction")[0]);
                // Working mode button 3, "Single Freq with Pulse Mod", is the state that should
                // come back on replug.
                app.Click(app.Button("btnSencond_Function_Button_F0", 3));

                // The first pass runs with Last_setting on and expects mode 3 back. The pass then
                // switches it off, so the second pass expects the preset mode instead.
                foreach (string expected in new[] { "Single Freq with Pulse Mod", "Single Freq w/o Pulse Mod" })
                {
                    File.WriteAllText(app.DeviceList, "TSA TA41800000001\nATT AT90000001001\n");
                    app.WaitFor(() => app.Get<Label[]>("lblLink_Status")[0].Text == "-", "the generator to go");
                    // While no generator is connected, the function panel is disabled.
                    Assert.False(app.Do(() => app.Get<Panel>("pnlFunction").Enabled));
                    File.WriteAllText(app.DeviceList, App.DefaultDevices);
                    app.WaitForGenerator();
                    Assert.Equal(expected, app.Do(() => app.Get<Label>("lblMode").Text));

                    // Switched off after the first pass: the next replug loads Preset1.
                    app.Click(app.Get<Button[]>("btnSystem")[3]);
                    app.Click(app.Button("btnSencond_Function_Button_S3", 6));
                }
                // The mode file still holds mode 3 because the pass run with the setting off did
                // not overwrite it.
                Assert.Contains("Working Mode,3", File.ReadAllText(app.DataPath("Setting/Last_setting/Last_setting_Mode.txt")));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void WorkingMode_ButtonsSendTheModeAndSetThePanels()
        {
            // The mode code sent for each working-mode button index: for example, k = 1 sends 2
            // and k = 3 sends 4. It is compared with the low three bits of configuration byte 0.
            byte[] codes = { 0, 2, 1, 4, 6, 5 };
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                for (int k = 5; k >= 0; k--)
                {
                    app.Click(app.Button("btnSencond_Function_Button_F0", k));
                    // After each click, exactly button k is selected and the other five are not.
                    Assert.Equal(Enumerable.Range(0, 6).Select(i => i == k), Enumerable.Range(0, 6).Select(i => app.Selected(app.Button("btnSencond_Function_Button_F0", i))));
                    Assert.Equal(codes[k], app.Device.Configuration[0] & 7);
                    Assert.Equal(app.Caption("btnSencond_Function_Button_F0", k), app.Do(() => app.Get<Label>("lblMode").Text));
                    // Which parameter buttons are enabled follows k % 3, and the F3 button is
                    // disabled only for k = 0. For example, k = 4 gives k % 3 = 1: both F1 buttons
                    // are enabled, F2 button 0 is disabled and F3 button 0 is enabled.
                    Assert.Equal(new[] { k % 3 != 2, k % 3 == 1, k % 3 == 2, k != 0 }, app.Do(() => new[] {
                        app.Button("btnSencond_Function_Button_F1", 0).Enabled, app.Button("btnSencond_Function_Button_F1", 1).Enabled,
                        app.Button("btnSencond_Function_Button_F2", 0).Enabled, app.Button("btnSencond_Function_Button_F3", 0).Enabled }));
                }
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void InputBox_TakesDigitsPointMinusUnitsArrowsAndEsc()
        {
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                app.Click(app.Button("btnSencond_Function_Button_F0", 1));
                app.Click(app.Get<Button[]>("btnFunction")[1]);
                // Step Freq opens the box holding "1" with KHz as its unit.
                app.Click(app.Button("btnSencond_Function_Button_F1", 2));
                Assert.Equal("1", app.Input);
                Assert.Equal("KHz", app.Do(() => app.Get<Label>("lblUnit").Text));

                // '2' is appended and 'x' is refused, giving "12". The keypad then adds ".5", and
                // "-" puts a sign in front: "-12.5".
                app.TypeKeys("2x");
                app.Keypad(".", "5", "-");
                Assert.Equal("-12.5", app.Input);
                app.Do(() => app.Get<TextBox>("txtInput").SelectionStart = 0);
                // Typing two minus signs with the caret at the front leaves the text unchanged.
                app.TypeKeys("--");
                Assert.Equal("-12.5", app.Input);
                app.Do(() => app.Get<TextBox>("txtInput").SelectionStart = 5);
                app.TypeKeys("-");
                // The MHz key commits. The caption shows the magnitude, 12.5 MHz, after the minus
                // typed at the end.
                app.UnitKey(1);
                Assert.Equal("Step Freq 12.5 MHz", app.Caption("btnSencond_Function_Button_F1", 2));

                // ↑ steps the last digit, so 12.5 becomes 12.6 and is committed at once.
                app.Keypad("↑");
                Assert.Equal("Step Freq 12.6 MHz", app.Caption("btnSencond_Function_Button_F1", 2));
                // → appends a digit place, giving 12.60, and ↓ then borrows: 12.60 − 0.01 = 12.59.
                app.Keypad("→", "↓");
                Assert.Equal("12.59", app.Input);
                Assert.Equal("Step Freq 12.59 MHz", app.Caption("btnSencond_Function_Button_F1", 2));
                // Five Lefts move the caret past the first digit, and the last Left pads a zero in
                // front.
                app.Keypad("←", "←", "←", "←", "←");
                Assert.Equal("012.59", app.Input);

                // '7' is typed, then Esc closes the box without committing, so the caption keeps
                // 12.59.
                app.TypeKeys("7\x1b");
                Assert.Null(app.Input);
                Assert.Equal("Step Freq 12.59 MHz", app.Caption("btnSencond_Function_Button_F1", 2));
            }
            Assert.Empty(app.Errors);
        }
        [Fact]
        public void InputBox_RefusesSecondPointStepsOnlyDigitsAndClamps()
        {
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                app.Click(app.Button("btnSencond_Function_Button_F0", 1));
                app.Click(app.Get<Button[]>("btnFunction")[1]);

                // Hz and Enter are no units of a frequency: nothing is committed.
                app.Click(app.Button("btnSencond_Function_Button_F1", 0));
                // The box starts at "1". The first point is taken, the second is refused, and Hz
                // and '\r' commit nothing, so the box stays open at "1.5".
                app.Keypad(".", "5", ".");
                app.UnitKey(3);
                app.TypeKeys("\r");
                Assert.Equal("1.5", app.Input);
                Assert.Equal("Start Freq 1 GHz", app.Caption("btnSencond_Function_Button_F1", 0));

                // Right after the point there is no digit to step; at the first digit Left pads a
                // zero, also behind a minus sign; Up then commits, clamped to 6 GHz.
                app.Keypad("←", "↑");
                Assert.Equal("1.5", app.Input);
                app.Keypad("←", "-", "←");
                Assert.Equal("-01.5", app.Input);
                // This ↑ commits the value, clamped to the 6 GHz upper limit.
                app.Keypad("↑");
                Assert.Equal("6", app.Input);
                Assert.Equal("Start Freq 6 GHz", app.Caption("btnSencond_Function_Button_F1", 0));

                // An empty box commits as 0, clamped to 1 MHz.
                app.Keypad("Back" + Environment.NewLine + "Space");
                app.UnitKey(1);
                Assert.Equal("1", app.Input);
                Assert.Equal("Start Freq 1 MHz", app.Caption("btnSencond_Function_Button_F1", 0));

                // Values without a unit take Enter and Hz.
                app.Click(app.Button("btnSencond_Function_Button_F1", 3));
                // Scan points has no unit, so '\r' commits. The box starts at "1", making 17.
                app.TypeKeys("7\r");
                Assert.Equal("Scan Poins 17", app.Caption("btnSencond_Function_Button_F1", 3));
                app.TypeKeys("9999");
                app.UnitKey(3);
                // "179999" committed with the Hz key is clamped to 50000.
                Assert.Equal("50000", app.Input);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Knob_StepsTheDigitLeftOfTheCaretAcrossTheDialsEnd()
        {
            var app = new App();
            using (app)
            {
                app.WaitForAllDevices();
                app.Click(app.Button("btnSencond_Function_Button_F0", 1));
                app.Click(app.Get<Button[]>("btnFunction")[1]);
                app.Click(app.Button("btnSencond_Function_Button_F1", 3));
                // The box becomes "15".
                app.TypeKeys("5");

                // Two clockwise steps raise the digit left of the caret twice: 15 to 17.
                app.TurnKnob(0, 2);
                Assert.Equal("Scan Poins 17", app.Caption("btnSencond_Function_Button_F1", 3));
                // From 2 back through the dial's end to 19 is three steps down: 17 to 14. Crossing
                // between 19 and 0 counts as one step.
                app.TurnKnob(2, 19);
                Assert.Equal("Scan Poins 14", app.Caption("btnSencond_Function_Button_F1", 3));
                // Two steps up across the end: 14 to 16.
                app.TurnKnob(19, 1);
                Assert.Equal("16", app.Input);
                app.Keypad("←");
                // With the caret moved left one place, the step lands on the tens digit: 16 to 26.
                app.TurnKnob(1, 2);
                Assert.Equal("Scan Poins 26", app.Caption("btnSencond_Function_Button_F1", 3));
            }
            Assert.Empty(app.Errors);
        }
    }
}
