/*
 * Exercises the System functions: saving and loading setting folders, presets and the last
 * setting, offline group files, manual calibration, calibration upload, serial change and screen
 * capture. Setting files are named after their folder, so folder "Setup" holds Setup_Mode.txt,
 * Setup_Hopping.txt and so on; the tests write such files and read back what the simulated
 * generator stored. ClickChoosing answers the folder or file dialog a button opens from a second
 * thread, so a test can pass a path without user input. Each test checks after disposal that App
 * recorded no errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TSG.Tests
{
    public sealed partial class App
    {
        /// <summary>
        /// Presses the button and answers the file or folder dialog it opens as a user would:
        /// the path is chosen (Mono's dialogs give it with "/") and OK pressed.
        /// </summary>
        public void ClickChoosing(Button button, string path)
        {
            // The dialog's chosen path and its owner are held in non-public instance fields, so
            // they are reached by reflection.
            const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // The answering thread starts before the click because the click opens a modal dialog;
            // it polls every 50 ms, up to 600 times (about 30 s).
            var answer = new Thread(() =>
            {
                bool done = false;
                for (int i = 0; i < 600 && !done; i++)
                {
                    Thread.Sleep(50);
                    // Invoke runs the search on the UI thread, which the modal dialog's message
                    // loop still serves, and returns only after the lambda, so the loop condition
                    // sees done.
                    Form.Invoke(new MethodInvoker(() =>
                    {
                        // Dialog windows are recognised by type name, and ToList takes a snapshot
                        // before any of them closes.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                        {
                            // The owner field leads from the window to the dialog object whose
                            // result the program reads.
                            object dialog = box.GetType().GetField("owner", Hidden).GetValue(box);
                            if (dialog is FolderBrowserDialog)
                            {
                                // A folder dialog takes the path as its selection, a file dialog
                                // as its only file name.
                                typeof(FolderBrowserDialog).GetField("selectedPath", Hidden).SetValue(dialog, path);
                            }
                            else
                            {
                                typeof(FileDialog).GetField("fileNames", Hidden).SetValue(dialog, new[] { path });
                                typeof(FileDialog).GetField("disable_form_closed_event", Hidden).SetValue(dialog, true);
                            }
                            // Setting DialogResult on a modal form closes it, and ShowDialog then
                            // returns OK to the program.
                            box.DialogResult = DialogResult.OK;
                            done = true;
                        }
                    }));
                }
            }) { IsBackground = true };
            answer.Start();
            Click(button);
            // Join makes the result visible to the test's next steps; if no dialog appears the
            // thread ends after its polls.
            answer.Join();
        }
    }

    public class SystemTests
    {
        [Fact]
        public void SaveSetting_WritesModeAndCopiesHopping()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                string hop = Path.Combine(app.Home, "hop.txt");
                // Two hopping frequencies, loaded in hopping mode (F0 button 2) through F2 button
                // 0.
                File.WriteAllText(hop, "150000000\n250000000\n");
                app.Click(app.Get<Button[]>("btnFunction")[0]);
                app.Click(app.Button("btnSencond_Function_Button_F0", 2));
                app.Click(app.Get<Button[]>("btnFunction")[2]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_F2", 0), hop);
                Assert.Equal(new uint[] { 150000000, 250000000 }, app.Device.Hopping);

                string folder = Path.Combine(app.Home, "Saved");
                Directory.CreateDirectory(folder);
                // A stale RawData file in the target folder that the save must remove.
                File.WriteAllText(Path.Combine(folder, "Saved_RawData.txt"), "1,2\n");
                app.Click(app.Get<Button[]>("btnSystem")[2]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S2", 0), folder);

                app.WaitForMessage("Files have been save");
                // The mode file has one line per entry of ModeNames, 14 in all.
                Assert.Equal(14, File.ReadAllLines(Path.Combine(folder, "Saved_Mode.txt")).Length);
                Assert.Equal(File.ReadAllText(hop), File.ReadAllText(Path.Combine(folder, "Saved_Hopping.txt")));
                Assert.False(File.Exists(Path.Combine(folder, "Saved_RawData.txt")));
            }
            Assert.Empty(app.Errors);
        }

        /// <summary>
        /// Mode keys in the order the program writes them; ModeFile pairs them with values by
        /// position.
        /// </summary>
        static readonly string[] ModeNames = { "Working Mode", "IQ Select", "Sync Switch", "Clock Select", "RF Switch", "Start Freq", "Step Freq",
                                               "Scan Points", "Pulse Period", "Pulse Width", "Pulse Delay", "Pulse Number", "Amplitude", "IQ Step Count" };

        /// <summary>A mode file as the program writes it: single frequency, RF on, the given start and amplitude.</summary>
        static string ModeFile(uint start, int amplitude)
        {
            // By position: working mode 0, RF switch 1, start at index 5 in 10 Hz units, amplitude
            // at index 12.
            int[] v = { 0, 0, 0, 0, 1, (int)start, 100, 1, 10000, 1000, 100, 1, amplitude, 200 };
            return string.Join("\n", ModeNames.Select((n, i) => n + "," + v[i])) + "\n";
        }

        /// <summary>
        /// Reads the start at configuration offset 1; BitConverter uses the machine's byte order,
        /// which matches App.Config's low-byte-first read on little-endian machines.
        /// </summary>
        static uint Start(App app) { return BitConverter.ToUInt32(app.Device.Configuration, 1); }

        [Fact]
        public void LoadSetting_UploadsAndShowsEachFile()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                string folder = Path.Combine(app.Home, "Setup");
                Directory.CreateDirectory(folder);
                // The first system parameter counts half dB, so 3 shows as Manual AMP Cal 1.5 dB.
                File.WriteAllText(Path.Combine(folder, "Setup_SystemPara.txt"), "3,1,2\n");
                File.WriteAllText(Path.Combine(folder, "Setup_Mode.txt"), ModeFile(234500000, 7));
                File.WriteAllText(Path.Combine(folder, "Setup_Hopping.txt"), "110000000\n120000000\n");
                File.WriteAllText(Path.Combine(folder, "Setup_RawData.txt"), "100,200\n300,400\n");
                app.Click(app.Get<Button[]>("btnSystem")[2]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S2", 1), folder);

                Assert.Equal(234500000u, Start(app));
                // Amplitude 7 goes into configuration byte 24 unchanged.
                Assert.Equal(7, app.Device.Configuration[24]);
                Assert.Equal(new uint[] { 110000000, 120000000 }, app.Device.Hopping);
                Assert.Equal(new uint[] { 100u << 16 | 200, 300u << 16 | 400 }, app.Device.IQ);
                // 234500000 in 10 Hz units is 2.345 GHz.
                Assert.Equal("Start Freq 2.345 GHz", app.Caption("btnSencond_Function_Button_F1", 0));
                Assert.Equal("Manual AMP Cal 1.5 dB", app.Caption("btnSencond_Function_Button_S1", 0));
                Assert.Equal("Setup_Hopping", app.Do(() => app.Get<Label[]>("lblFileName")[0].Text));
                Assert.Equal("Setup_RawData", app.Do(() => app.Get<Label[]>("lblFileName")[1].Text));
                // The loaded system parameters are also written to the generator's calibration
                // folder.
                Assert.Equal("3,1,2", File.ReadAllText(app.DataPath(@"Calibration/TG62800000/system_para.txt")).Trim());
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void PatternSetting_LoadsThenSavesWithSystemParameters()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                string folder = Path.Combine(app.Home, "Pat"), copy = Path.Combine(app.Home, "Copy");
                Directory.CreateDirectory(folder);
                Directory.CreateDirectory(copy);
                File.WriteAllText(Path.Combine(folder, "Pat_SystemPara.txt"), "4,0,0\n");
                File.WriteAllText(Path.Combine(folder, "Pat_Mode.txt"), ModeFile(123400000, 3));
                File.WriteAllText(Path.Combine(folder, "Pat_Pattern.txt"), "Pattern,1,10\nFormat,1,1\nCoding,1\nI0,100,200\nQ0,300,400\nI1,500,600\nQ1,700,800\n");
                // A leftover hopping file in the save target, which saving this setting must not
                // keep.
                File.WriteAllText(Path.Combine(copy, "Copy_Hopping.txt"), "110000000\n");
                app.Click(app.Get<Button[]>("btnSystem")[2]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S2", 1), folder);
                // Column k of I<n> pairs with column k of Q<n>, and here the I1/Q1 words come
                // before the I0/Q0 ones: 500<<16|700, 600<<16|800, then 100<<16|300, 200<<16|400.
                Assert.Equal(new uint[] { 500u << 16 | 700, 600u << 16 | 800, 100u << 16 | 300, 200u << 16 | 400 }, app.Device.IQ);
                Assert.Equal("Pat_Pattern", app.Do(() => app.Get<Label[]>("lblFileName")[1].Text));

                // Saving after the pattern load copies the pattern file unchanged and writes the
                // system parameters and the mode with the loaded start.
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S2", 0), copy);
                Assert.Equal(File.ReadAllText(Path.Combine(folder, "Pat_Pattern.txt")), File.ReadAllText(Path.Combine(copy, "Copy_Pattern.txt")));
                Assert.Equal("4,0,0", File.ReadAllText(Path.Combine(copy, "Copy_SystemPara.txt")).Trim());
                Assert.Contains("Start Freq,123400000", File.ReadAllLines(Path.Combine(copy, "Copy_Mode.txt")));
                Assert.False(File.Exists(Path.Combine(copy, "Copy_Hopping.txt")));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void LoadSetting_BadFiles_PresetModeIsWrittenAndBadHoppingStopsTheLoad()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                string folder = Path.Combine(app.Home, "Bad");
                Directory.CreateDirectory(folder);
                // A mode file with one line only ends up with the Preset1 mode file's content, as
                // the assertion below compares.
                File.WriteAllText(Path.Combine(folder, "Bad_Mode.txt"), "Working Mode,9\n");
                // The second hopping line is not a number, which raises the format error and stops
                // the load before the RawData file is uploaded.
                File.WriteAllText(Path.Combine(folder, "Bad_Hopping.txt"), "110000000\nfast\n");
                File.WriteAllText(Path.Combine(folder, "Bad_RawData.txt"), "7,8\n");
                // A copy of the IQ words before the load, to show that they are unchanged.
                uint[] iq = app.Device.IQ.ToArray();
                app.Click(app.Get<Button[]>("btnSystem")[2]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S2", 1), folder);

                app.WaitForMessage("Hopping File 's format has error !!!");
                Assert.Equal(File.ReadAllText(app.DataPath(@"Setting/Preset1/Preset1_Mode.txt")), File.ReadAllText(Path.Combine(folder, "Bad_Mode.txt")));
                // The generator ends at start 100000000, i.e. 1 GHz in 10 Hz units.
                Assert.Equal(100000000u, Start(app));
                Assert.Equal(iq, app.Device.IQ);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Preset_LoadsItsFolder_LastSettingIsKeptAndSavedOnClose()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                // Preset folders follow the same naming: Preset3 holds Preset3_Mode.txt, loaded by
                // S3 button 2.
                File.WriteAllText(app.DataPath(@"Setting/Preset3/Preset3_Mode.txt"), ModeFile(345600000, 5));
                app.Click(app.Get<Button[]>("btnSystem")[3]);
                app.Click(app.Button("btnSencond_Function_Button_S3", 2));
                Assert.Equal(345600000u, Start(app));

                // Button 6 switches Last_setting on and writes 1 to config.ini.
                app.Click(app.Button("btnSencond_Function_Button_S3", 6));
                Assert.Equal("Last_setting  ON", app.Caption("btnSencond_Function_Button_S3", 6));
                Assert.Equal("1", File.ReadAllText(app.DataPath(@"Setting/config.ini")).Trim());
            }
            Assert.Empty(app.Errors);
            // Checked after disposal because the last setting is written while the program closes,
            // carrying the preset's start.
            Assert.Contains("Start Freq,345600000", File.ReadAllLines(app.DataPath(@"Setting/Last_setting/Last_setting_Mode.txt")));
        }

        [Fact]
        public void LastSettingOn_GeneratorStartsFromIt()
        {
            // beforeStart runs before the form starts, so these files are in place when the
            // program reads them; the data folder comes from the form's private Default_Path
            // field.
            var app = new App(beforeStart: f =>
            {
                string setting = Path.Combine(f.GetType().GetField("Default_Path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f).ToString(), "Zenverix Tech", "TSG Signal Generator", "Setting");
                Directory.CreateDirectory(Path.Combine(setting, "Last_setting"));
                File.WriteAllText(Path.Combine(setting, "config.ini"), "1\n");
                File.WriteAllText(Path.Combine(setting, "Last_setting", "Last_setting_Mode.txt"), ModeFile(456700000, 6));
            });
            using (app)
            {
                app.WaitForGenerator();
                // With config.ini set to 1, the start comes from Last_setting_Mode.txt.
                Assert.Equal(456700000u, Start(app));
                Assert.Equal("Last_setting  ON", app.Caption("btnSencond_Function_Button_S3", 6));
            }
            Assert.Empty(app.Errors);
        }

        /// <summary>
        /// Group mode files extend the 14 mode keys by six more, 20 in all.
        /// </summary>
        static readonly string[] GroupNames = ModeNames.Concat(new[] { "Dwell Time", "Repeat Time", "Repeat Count", "Phase Modulation", "Amplitude Shift", "Phase Shift" }).ToArray();

        static void Group(string folder, int n, int iq, long startHz)
        {
            // startHz is a long because 2500000000 exceeds int.MaxValue; only a group with iq 1
            // gets a RawData file of three I,Q pairs.
            string dir = Path.Combine(folder, "Group" + n);
            Directory.CreateDirectory(dir);
            long[] v = { 0, iq, 0, 0, 1, startHz, 1000, 1, 10000, 1000, 100, 1, 5, 200, 10, 20, 3, 0, 0, 0 };
            File.WriteAllText(Path.Combine(dir, "Group" + n + "_Mode.txt"), string.Join("\n", GroupNames.Select((t, i) => t + "," + v[i])) + "\n");
            if (iq == 1) File.WriteAllText(Path.Combine(dir, "Group" + n + "_RawData.txt"), "1,2\n3,4\n5,6\n");
        }

        [Fact]
        public void LoadFiles_UploadsGroupsIqAndHopping()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                string folder = Path.Combine(app.Home, "Offline");
                Group(folder, 1, 0, 1500000000);
                Group(folder, 2, 1, 2500000000);
                File.WriteAllText(Path.Combine(folder, "hopping.txt"), "130000000\n140000000\n");
                app.Click(app.Get<Button[]>("btnSystem")[4]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S4", 0), folder);

                // Each group takes 38 bytes, so two groups give 76 and the second start sits at 38
                // + 1 = 39; starts are stored in 10 Hz units, 1500000000 Hz as 150000000.
                byte[] groups = app.Device.ConfigArray;
                Assert.Equal(76, groups.Length);
                Assert.Equal(150000000u, BitConverter.ToUInt32(groups, 1));
                Assert.Equal(250000000u, BitConverter.ToUInt32(groups, 39));
                Assert.Equal(new byte[] { 0, 0, 3, 0 }, groups.Skip(72).ToArray());
                // IQ comes from the group with iq 1, hopping from hopping.txt in the folder.
                Assert.Equal(new uint[] { 1u << 16 | 2, 3u << 16 | 4, 5u << 16 | 6 }, app.Device.IQ);
                Assert.Equal(new uint[] { 130000000, 140000000 }, app.Device.Hopping);

                string bad = Path.Combine(app.Home, "Broken");
                Group(bad, 1, 0, 1700000000);
                // Cutting the mode file to 19 lines drops Phase Shift; the load is then refused
                // and ConfigArray keeps the earlier bytes.
                File.WriteAllLines(Path.Combine(bad, "Group1", "Group1_Mode.txt"), File.ReadAllLines(Path.Combine(bad, "Group1", "Group1_Mode.txt")).Take(19));
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S4", 0), bad);
                Assert.Equal(groups, app.Device.ConfigArray);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void ManualCal_StoredInSystemParaAndReadBack()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                app.Click(app.Get<Button[]>("btnSystem")[1]);
                app.Click(app.Button("btnSencond_Function_Button_S1", 0));
                app.Do(() => app.Get<TextBox>("txtInput").Text = "-2");
                // Enter button 4 confirms the plain number typed into the input box.
                app.Click(app.Get<Button[]>("btnEnter")[4]);
                app.Click(app.Button("btnSencond_Function_Button_S1", 1));
                app.Do(() => app.Get<TextBox>("txtInput").Text = "2");
                app.Click(app.Get<Button[]>("btnEnter")[4]);
                Assert.Equal("Manual AMP Cal -2 dB", app.Caption("btnSencond_Function_Button_S1", 0));
                string para = app.DataPath(@"Calibration/TG62800000/system_para.txt");
                // The first value is stored in half-dB steps, -2 dB as -4, and the second value 2
                // as entered.
                Assert.Equal("-4,2,0", File.ReadAllText(para).Trim());
                Assert.Equal("-2dBm", app.Do(() => app.Get<Label>("lblAmplitude").Text));

                // The file is reread only on reconnect: emptying the device list drops the
                // generator, restoring it brings it back, and 6 half-dB steps show as 3 dB.
                File.WriteAllText(para, "6,0,0\n");
                File.WriteAllText(app.DeviceList, "");
                app.WaitFor(() => app.Get<ComboBox>("cboTSG_SN").Items.Count == 0, "the generator to go");
                File.WriteAllText(app.DeviceList, App.DefaultDevices);
                app.WaitForGenerator();
                Assert.Equal("Manual AMP Cal 3 dB", app.Caption("btnSencond_Function_Button_S1", 0));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void SendCalFile_SendsThreePackets_WrongFileIsRefused()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                // 69 values cycling through 0..39.
                string values = string.Join(",", Enumerable.Range(0, 69).Select(i => i % 40));
                string good = Path.Combine(app.Home, "good.dat"), other = Path.Combine(app.Home, "other.dat"), shorter = Path.Combine(app.Home, "short.dat");
                // The first line must name the generator: good.dat matches, other.dat names
                // another, short.dat has too few values, and both bad files are refused with a
                // format error.
                File.WriteAllText(good, "TG62800000\n" + values + "\n");
                File.WriteAllText(other, "TG62800009\n" + values + "\n");
                File.WriteAllText(shorter, "TG62800000\n1,2,3\n");
                app.Click(app.Get<Button[]>("btnSystem")[1]);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S1", 3), good);
                byte[] cal = app.Device.Calibration;
                // The stored calibration holds the ten header characters at the start and the 69
                // values from byte 19 on.
                Assert.Equal("TG62800000", System.Text.Encoding.ASCII.GetString(cal, 0, 10));
                Assert.Equal(Enumerable.Range(0, 69).Select(i => (byte)(i % 40)), cal.Skip(19));
                Assert.Equal("100.00% uploaded", app.Do(() => app.Get<Label>("lblMessage").Text));

                app.ClickChoosing(app.Button("btnSencond_Function_Button_S1", 3), other);
                app.ClickChoosing(app.Button("btnSencond_Function_Button_S1", 3), shorter);
                app.WaitFor(() => app.Messages.Count(m => m.Contains("of the calibration 's format has error")) == 2, "two format errors");

                // S1 button 5 shows the version number.
                app.Click(app.Button("btnSencond_Function_Button_S1", 5));
                Assert.StartsWith("Version Number: ", app.Do(() => app.Get<Label>("lblMessage").Text));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void ChangeSerial_PasswordThenSendSN()
        {
            var app = new App("TSG TG62800000077\n");
            using (app)
            {
                app.WaitForGenerator();
                app.Click(app.Get<Button[]>("btnSystem")[1]);
                app.Click(app.Button("btnSencond_Function_Button_S1", 4));
                // Password button 1 cancels and hides the password panel.
                app.Click(app.Get<Button[]>("btnPassword")[1]);
                Assert.False(app.Do(() => app.Get<Panel>("pnlPassword").Visible));
                app.Click(app.Button("btnSencond_Function_Button_S1", 4));
                app.Do(() => app.Get<TextBox>("txtPassword").Text = "guess");
                app.Click(app.Get<Button[]>("btnPassword")[0]);
                // A wrong password only shows a message; the right one opens the serial panel with
                // the device type and the current serial filled in.
                app.WaitForMessage("Password is wrong!!!");
                app.Do(() => app.Get<TextBox>("txtPassword").Text = "Service2012");
                app.Click(app.Get<Button[]>("btnPassword")[0]);
                Assert.True(app.Do(() => app.Get<Panel>("pnlSetSN").Visible && !app.Get<Panel>("pnlPassword").Visible));
                Assert.Equal("VSG6G1", app.Do(() => app.Get<ComboBox>("cboDevice").Text));
                Assert.Equal("TG62800000077", app.Do(() => app.Get<TextBox>("txtNewSN").Text));

                // A serial one character shorter is refused; the 13-character one is sent to the
                // generator and stored as its NewSerial.
                app.Do(() => app.Get<TextBox>("txtNewSN").Text = "TG6280000078");
                app.Click(app.Get<Button[]>("btnSendSN")[0]);
                app.WaitForMessage("Serial number is wrong!!!");
                app.Do(() => app.Get<TextBox>("txtNewSN").Text = "TG62800000078");
                app.Click(app.Get<Button[]>("btnSendSN")[0]);
                Assert.Equal("TG62800000078", Stubs.Devices.Generator("TG62800000077").NewSerial);
                Assert.Equal("TSG Command uploaded", app.Do(() => app.Get<Label>("lblMessage").Text));
                // SendSN button 1 closes the serial panel.
                app.Click(app.Get<Button[]>("btnSendSN")[1]);
                Assert.False(app.Do(() => app.Get<Panel>("pnlSetSN").Visible));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void HardCopy_SavesCentrePanelImage()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                // System button 5 captures the centre panel to a single file in Hardcopy.
                app.Click(app.Get<Button[]>("btnSystem")[5]);
                app.WaitForMessage("Screen capture has been compeleted");
                string image = Directory.GetFiles(app.DataPath("Hardcopy")).Single();
                using (var bitmap = new System.Drawing.Bitmap(image))
                {
                    Assert.Equal(app.Do(() => app.Get<Panel>("pnlCenter").Size), bitmap.Size);
                    // More than two colours along one row shows that the controls were drawn, not
                    // just a plain background.
                    Assert.True(Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, bitmap.Height / 8)).Distinct().Count() > 2, "the panel's controls are in the picture");
                }
            }
            Assert.Empty(app.Errors);
        }
    }
}
