/*
 * Runs the S11,S21 measurement panel against a simulated generator and analyzer. Tests set the
 * panel's switches and values, then start the sweep on the form's MeasurementThread, which retunes
 * the generator point by point and plots the analyzer's readings on the chart. The helpers open
 * the panel once the generator is found and the analyzer selected, create the offset files the
 * sweep checks for before it starts, and read a chart series' Y values through Do. Each test
 * checks after disposal that App recorded no errors, so errors raised while closing also fail it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TSG.Tests
{
    /// <summary>The S11,S21 panel and the measurement sweep with the simulated analyzer.</summary>
    public class MeasurementTests
    {
        // No attenuator, so the levels do not depend on stages left by other tests.
        const string Devices = "TSG TG62800000001\nTSA TA41800000001\n";

        static Button F11(App app, int i)
        {
            // Every button of this panel is in the F11 group.
            return app.Button("btnSencond_Function_Button_F11", i);
        }

        static string Caption(App app, int i)
        {
            // Unlike App.Caption this does not trim, so a caption with a trailing space such as
            // "Cal Count 2 " is compared as shown.
            return app.Do(() => F11(app, i).Text.Replace(Environment.NewLine, " "));
        }

        /// <summary>Opens the panel, as the S11,S21 function button does.</summary>
        static void OpenPanel(App app)
        {
            app.WaitForGenerator();
            // The analyzer must be selected before the panel opens, so the wait is for index 0 of
            // cboTSA_SN.
            app.WaitFor(() => app.Get<ComboBox>("cboTSA_SN").SelectedIndex == 0, "the analyzer to be listed");
            // The function button is found by its caption rather than by index.
            app.Click(app.Get<Button[]>("btnFunction").First(b => b.Text == "S11,S21"));
        }

        /// <summary>The analyzer's offset files. The program only looks for them; the analyzer
        /// reads them, so their content does not matter here.</summary>
        static void MakeCalFiles(App app, string folder = @"Calibration/TSA2012")
        {
            // With an empty folder Path.Combine yields the analyzer's own folder, which
            // Closing_StopsTheSweep uses.
            string dir = Path.Combine(app.Home, "Zenverix Tech", "TSA Spectrum Analyzer", folder);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "amp_ofst.dat"), "");
            File.WriteAllText(Path.Combine(dir, "freq_ofst.dat"), "");
        }

        static double[] Trace(App app, int series)
        {
            var chart = app.Get<AxTeeChart.AxTChart>("tchSAChart");
            // Count and values are read in one Do, so both come from the same moment while the
            // sweep keeps plotting.
            return app.Do(() => Enumerable.Range(0, chart.Series(series).Count).Select(i => chart.Series(series).YValues.get_Value(i)).ToArray());
        }

        [Fact]
        public void Panel_SyncModeAndValuesFollowTheButtonsAndTheInputBox()
        {
            var app = new App("TSG TG62800000001\nTSA TA61800000001\n");
            using (app)
            {
                OpenPanel(app);

                app.Click(F11(app, 0));
                Assert.Equal("Synchronization ON", Caption(app, 0));
                // Synchronization ON leaves bit 0x20 of byte 0 clear, and OFF sets it.
                Assert.Equal(0, app.Device.Configuration[0] & 0x20);
                app.Click(F11(app, 0));
                Assert.Equal("Synchronization OFF", Caption(app, 0));
                Assert.Equal(0x20, app.Device.Configuration[0] & 0x20);

                app.Click(F11(app, 1));
                // The mode button cycles S21 with gain, S11, S21 with loss; only the gain mode
                // shows the -30 dB attenuator message, and S11 hides the message panel.
                Assert.Equal("Mode S21 with gain", Caption(app, 1));
                Assert.Equal("Please connect -30dB Att!", app.Label("lblMessage"));
                app.Click(F11(app, 1));
                Assert.Equal("Mode S11", Caption(app, 1));
                Assert.False(app.Do(() => app.Get<Panel>("pnlMessage").Visible));
                app.Click(F11(app, 1));
                Assert.Equal("Mode S21 with loss", Caption(app, 1));

                // Unit key 4 confirms plain numbers (dB, counts), key 0 GHz or dBm, key 1 MHz.
                app.Enter("F11", 2, "6", 4);
                app.Enter("F11", 3, "1.5", 0);
                app.Enter("F11", 4, "1800", 1);
                app.Enter("F11", 5, "-10", 0);
                app.Enter("F11", 7, "2", 4);
                Assert.Equal(new[] { "Loss Input 6 dB", "Center Freq 1.5 GHz", "Span 1800 MHz", "Amplitude -10 dBm", "Cal Count 2 " },
                             new[] { 2, 3, 4, 5, 7 }.Select(i => Caption(app, i)));

                // A 618 analyzer reads 20 dB higher from 5 GHz up: the amplitude caption follows a
                // new centre frequency.
                app.Enter("F11", 3, "5.5", 0);
                // The -10 dBm entered at 1.5 GHz shows as -10 + 20 = 10 once the centre passes 5
                // GHz; -10 entered there stays -10, and moving back to 4 GHz gives -10 - 20 = -30.
                Assert.Equal("Amplitude 10 dBm", Caption(app, 5));
                app.Enter("F11", 5, "-10", 0);
                Assert.Equal("Amplitude -10 dBm", Caption(app, 5));
                app.Enter("F11", 3, "4", 0);
                Assert.Equal("Amplitude -30 dBm", Caption(app, 5));
                app.Enter("F11", 5, "37", 1);
                // Unit keys 1 and 2 give dBmV and dBuV captions and keep the entered number.
                Assert.Equal("Amplitude 37 dBmV", Caption(app, 5));
                app.Enter("F11", 5, "97", 2);
                Assert.Equal("Amplitude 97 dBuV", Caption(app, 5));

                // Values outside the ranges are clamped: amplitude code 0..6, Cal Count 1..10.
                app.Enter("F11", 5, "30", 0);
                Assert.Equal("Amplitude 0 dBm", Caption(app, 5));
                app.Enter("F11", 7, "20", 4);
                Assert.Equal("Cal Count 10 ", Caption(app, 7));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Measure_SweepsThePointsWithTheAnalyzerAndStopsOnTheSecondPress()
        {
            var app = new App(Devices);
            using (app)
            {
                OpenPanel(app);
                // Without these files the sweep refuses to start, as
                // Measure_WithoutCalFilesOrWithStopAtStart_StartsNoSweep checks.
                MakeCalFiles(app);

                // Measure ON switches RF on, locks the function panel, the sync switch and the
                // second link panel, and puts the generator in single-frequency mode.
                app.Click(F11(app, 6));
                Assert.Equal("Measure ON", Caption(app, 6));
                Assert.Equal("RF ON", app.Do(() => app.Get<Button[]>("btnSystem").Last().Text));
                Assert.Equal(0x80, app.Device.Configuration[0] & 0x80);
                Assert.False(app.Do(() => app.Get<Panel>("pnlFunction").Enabled || F11(app, 0).Enabled || app.Get<Panel[]>("pnlLink")[1].Enabled));
                Assert.Equal("Single Freq w/o Pulse Mod", app.Label("lblMode"));

                // The sweep plots in the background, so the test waits for points.
                app.WaitFor(() => app.Get<AxTeeChart.AxTChart>("tchSAChart").Series(0).Count >= 20, "the sweep to plot 20 points");
                // The generator was retuned point by point: 1 GHz to 2 GHz in 250 steps of 4 MHz.
                uint start = BitConverter.ToUInt32(app.Device.Configuration, 1);
                Assert.InRange(start, 100000000u, 200000000u);
                // Starts are stored in 10 Hz units, so 1..2 GHz is 100000000..200000000 and a 4
                // MHz step is 400000; the sampled start must lie on that grid.
                Assert.Equal(0u, (start - 100000000u) % 400000u);
                // Each point plots the peak of the analyzer's trace: the generator's level, -20 dBm,
                // which lies on the reference line.
                Assert.All(Trace(app, 0), y => Assert.Equal(-20, y));
                // Series 1 has 251 points: 250 steps plus the start.
                Assert.Equal(Enumerable.Repeat(-20.0, 251), Trace(app, 1));
                Assert.Equal("-20dBm", app.Label("lblAmplitude"));
                // During the sweep the start label shows the current point in MHz.
                Assert.Matches(@"^1\d{3}MHz$", app.Label("lblStart_Freq"));

                app.Click(F11(app, 6));
                Assert.Equal("Measure OFF", Caption(app, 6));
                // The second press ends the thread; Join waits up to 5 s.
                var thread = app.Get<Thread>("MeasurementThread");
                Assert.True(thread.Join(5000), "the sweep did not stop");
                Assert.True(app.Do(() => app.Get<Panel>("pnlFunction").Enabled && F11(app, 0).Enabled && app.Get<Panel[]>("pnlLink")[1].Enabled));
                // The panels show the configuration queried back from the generator.
                Assert.Matches(@"^1(\.\d+)?GHz$", app.Label("lblStart_Freq"));
                Assert.Equal(app.Label("lblStart_Freq"), app.Label("lblStop_Freq"));
                Assert.Equal("-20dBm", app.Label("lblAmplitude"));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Calibrate_CorrectsEachPointTowardsTheReferenceThenSwitchesOff()
        {
            var app = new App(Devices);
            using (app)
            {
                OpenPanel(app);
                MakeCalFiles(app);
                // A 6 dB loss raises the generator by 6 dB: with nothing in between the analyzer
                // reads -14 dBm against the -20 dBm reference.
                app.Enter("F11", 2, "6", 4);
                app.Enter("F11", 7, "1", 4);
                app.Click(F11(app, 8));
                Assert.Equal("Calibrate ON", Caption(app, 8));

                app.Click(F11(app, 6));
                // The first pass plots only series 1, each point reading -20 + 6 = -14 dBm, while
                // series 0 stays empty.
                app.WaitFor(() => Trace(app, 1).Length >= 100, "the first calibration pass");
                Assert.All(Trace(app, 1).Take(100), y => Assert.Equal(-14, y));
                Assert.Empty(Trace(app, 0));

                // Cal Count 1: the second pass runs with the corrections and then the switch goes OFF.
                app.WaitFor(() => Caption(app, 8) == "Calibrate OFF", "the calibration to finish", 40);
                Assert.Equal(Enumerable.Repeat(-20.0, 251), Trace(app, 1));
                // Each of the 251 corrections is the reference minus the reading: -20 - (-14) =
                // -6.
                Assert.Equal(Enumerable.Repeat(-6.0, 251), app.Get<double[]>("FreqCal"));
                // Series 1 is hidden once calibration ends.
                Assert.False(app.Do(() => app.Get<AxTeeChart.AxTChart>("tchSAChart").Series(1).Active));

                // The trace now carries the corrections.
                app.WaitFor(() => Trace(app, 0).Length >= 10, "the corrected trace");
                Assert.All(Trace(app, 0), y => Assert.Equal(-20, y));
                // The label keeps the raised level, -20 + 6 = -14 dBm, while the corrected trace
                // reads -20.
                Assert.Equal("-14dBm", app.Label("lblAmplitude"));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Measure_WithoutCalFilesOrWithStopAtStart_StartsNoSweep()
        {
            var app = new App(Devices);
            using (app)
            {
                OpenPanel(app);
                // Without offset files the start fails with a message, and the second press
                // switches Measure off again.
                app.Click(F11(app, 6));
                Assert.Equal("TSA Cal File fail", app.Label("lblMessage"));
                app.Click(F11(app, 6));

                MakeCalFiles(app);
                // With the files present, a span entered as 1 with unit key 0 makes the frequency
                // setup fail instead.
                app.Enter("F11", 4, "1", 0);
                app.Click(F11(app, 6));
                Assert.Equal("Freq set fail", app.Label("lblMessage"));
                app.Click(F11(app, 6));

                // The pause gives a wrongly started thread time to appear; none may exist, nothing
                // is plotted and the panel stays unlocked.
                Thread.Sleep(500);
                Assert.Null(app.Get<Thread>("MeasurementThread"));
                Assert.Equal(0, app.Do(() => app.Get<AxTeeChart.AxTChart>("tchSAChart").Series(0).Count));
                Assert.True(app.Do(() => app.Get<Panel>("pnlFunction").Enabled));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Closing_StopsTheSweep()
        {
            var app = new App(Devices);
            Thread thread;
            using (app)
            {
                OpenPanel(app);
                // The program also takes the offset files from the analyzer's own folder.
                MakeCalFiles(app, "");
                app.Click(F11(app, 6));
                app.WaitFor(() => app.Get<AxTeeChart.AxTChart>("tchSAChart").Series(0).Count > 0, "the sweep to start");
                // The thread is taken while the form is still open; after disposal it must end
                // within 5 s.
                thread = app.Get<Thread>("MeasurementThread");
            }
            Assert.True(thread.Join(5000), "the sweep went on after closing");
            Assert.Empty(app.Errors);
        }
    }
}
