using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxTeeChart;
using Xunit;

namespace TSG.Tests
{
    public sealed partial class App
    {
        /// <summary>Writes a data file where a demo-preset button looks for it.</summary>
        public void Demo(string relative, IEnumerable<string> lines)
        {
            File.WriteAllLines(DataPath(relative), lines);
        }

        /// <summary>Opens a function panel and presses one of its buttons.</summary>
        public void Press(int function, string array, int index)
        {
            Click(Get<Button[]>("btnFunction")[function]);
            Click(Button(array, index));
        }

        /// <summary>How many message boxes so far contained the words.</summary>
        public int Count(string words)
        {
            // The count is taken under a lock on the Messages list.
            lock (Messages) return Messages.Count(m => m.Contains(words));
        }

        /// <summary>Ticks a check box as a mouse click does.</summary>
        public void Tick(string name)
        {
            // OnClick is raised rather than setting Checked, so the CheckBox toggles itself and
            // fires its handlers as it does for a mouse click.
            Do(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<CheckBox>(name), new object[] { EventArgs.Empty }));
        }

        /// <summary>The mark text the program gives point i of the constellation.</summary>
        public string Mark(int i)
        {
            var chart = Get<AxTChart>("tchConstellation");
            // The mark text starts empty and is filled in by the program's handler.
            var e = new ITChartEvents_OnGetSeriesMarkEvent(i, "");
            ((Delegate)typeof(AxTChart).GetField("OnGetSeriesMark", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart)).DynamicInvoke(chart, e);
            return e.markText;
        }

        /// <summary>Points (x, y) of series s of a chart.</summary>
        public List<Tuple<double, double>> Points(AxTChart chart, int s)
        {
            // The count and every X and Y value are read within one Do.
            return Do(() => Enumerable.Range(0, chart.Series(s).Count).Select(i => Tuple.Create(chart.Series(s).XValues.get_Value(i), chart.Series(s).YValues.get_Value(i))).ToList());
        }
    }

    public class FileTests
    {
        const string F2 = "btnSencond_Function_Button_F2", F6 = "btnSencond_Function_Button_F6", F7 = "btnSencond_Function_Button_F7",
                     F8 = "btnSencond_Function_Button_F8", F9 = "btnSencond_Function_Button_F9";

        static IEnumerable<string> Hops(int n)
        {
            // n values starting at 150000000, each 100000 higher than the last. Hops(3) gives
            // 150000000, 150100000 and 150200000.
            return Enumerable.Range(0, n).Select(k => (150000000 + k * 100000).ToString());
        }

        /// <summary>A pattern file: symbol k's sample j is I = 100k + 10j + 1, Q = 50k + j.</summary>
        static IEnumerable<string> PatternFile(int r, string bits, int s, int p, int c, int length)
        {
            // The r and bits arguments form the Pattern line; s and p form Format; c forms Coding.
            yield return "Pattern," + r + "," + bits;
            yield return "Format," + s + "," + p;
            yield return "Coding," + c;
            for (int k = 0; k < 1 << p; k++)
            {
                string index = Convert.ToString(k, 2).PadLeft(p, '0');
                yield return "I" + index + string.Concat(Enumerable.Range(0, length).Select(j => "," + (100 * k + 10 * j + 1)));
                yield return "Q" + index + string.Concat(Enumerable.Range(0, length).Select(j => "," + (50 * k + j)));
            }
        }

        static uint Word(int k, int j)
        {
            // For example, Word(3, 1) = 311 << 16 | 151.
            return (uint)(100 * k + 10 * j + 1) << 16 | (uint)(50 * k + j);
        }

        /// <summary>Opens the generator with the I/Q panels enabled (I&amp;Q Sel: Internal).</summary>
        static App IQApp()
        {
            var app = new App();
            app.WaitForGenerator();
            // The caller owns the returned App and disposes of it.
            app.Press(5, "btnSencond_Function_Button_F5", 1);
            return app;
        }

        [Fact]
        public void Hopping_PresetLoadsUploadsAndShowsTheTable()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                app.Press(0, "btnSencond_Function_Button_F0", 2);
                app.Press(2, F2, 1);
                // Pressing the preset before its file exists raises exactly one "don't exist"
                // message.
                Assert.Equal(1, app.Count("Flight Mode don't exist"));

                app.Demo(@"Hopping/Flight Mode.txt", Hops(20));
                app.Click(app.Button(F2, 1));

                Assert.Equal(Hops(20).Select(uint.Parse), app.Device.Hopping);
                app.Do(() =>
                {
                    var grid = app.Get<DataGridView>("dgvHopping");
                    // The grid repeats Seq/Value/Unit column triples, and blocks is the number of
                    // triples.
                    int blocks = grid.ColumnCount / 3;
                    Assert.Equal("100.00% uploaded", app.Get<Label>("lblMessage").Text);
                    Assert.True(app.Get<Panel[]>("pnlFunction_Area_Details")[1].Visible);
                    Assert.Equal("Hopping number:20", app.Get<Label>("lblHopping_Count").Text);
                    Assert.Equal("Flight Mode", app.Get<Label[]>("lblFileName")[0].Text);
                    Assert.Equal(new[] { "Seq.", "Value", "Unit" }, grid.Columns.Cast<DataGridViewColumn>().Take(3).Select(c => c.HeaderText));
                    // Rows are the rounded-up quotient 20 / blocks; 4 blocks give 5 rows.
                    Assert.Equal((20 + blocks - 1) / blocks, grid.RowCount);
                    // 150000000 is shown as 1.5 GHz.
                    Assert.Equal(1.5, Convert.ToDouble(grid.Rows[0].Cells[1].Value));
                    Assert.Equal("GHz", grid.Rows[0].Cells[2].Value);
                    // Entries run across a row before wrapping to the next. Row 1, block 1 is
                    // entry blocks + 2 (1-based), whose value is 1.5 + 0.001 × (blocks + 1) GHz.
                    Assert.Equal(blocks + 2, grid.Rows[1].Cells[3].Value);
                    Assert.Equal(1.5 + 0.001 * (blocks + 1), Convert.ToDouble(grid.Rows[1].Cells[4].Value), 6);
                });
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void Hopping_BadLineEmptyFileOrTooManyLinesSendNothing()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                app.Press(0, "btnSencond_Function_Button_F0", 5);
                app.Click(app.Get<Button[]>("btnFunction")[2]);
                var before = app.Device.Hopping;
                // The four bad files are: a line with 600000001, a line carrying a unit, an empty
                // file, and 1025 lines.
                var files = new[] { Hops(3).Concat(new[] { "600000001" }), Hops(2).Concat(new[] { "1.5GHz" }), new string[0], Hops(1025) };
                foreach (var lines in files)
                {
                    app.Demo(@"Hopping/Cell Search.txt", lines);
                    app.Click(app.Button(F2, 2));
                }
                Assert.Equal(4, app.Count("Cell Search 's format has error"));
                // None of the rejected files changed the generator's hopping list.
                Assert.Equal(before, app.Device.Hopping);

                app.Demo(@"Hopping/Cell Search.txt", Hops(1024));
                app.Click(app.Button(F2, 2));
                // 1024 lines is accepted in full.
                Assert.Equal(1024, app.Device.Hopping.Count);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void AnalogModAndLFOutput_RawFileLoadsUploadsAndShows()
        {
            var app = IQApp();
            using (app)
            {
                var lines = Enumerable.Range(0, 30).Select(k => (1000 + 10 * k) + "," + (2000 - 3 * k)).ToList();
                var words = Enumerable.Range(0, 30).Select(k => (uint)(1000 + 10 * k) << 16 | (uint)(2000 - 3 * k)).ToList();
                app.Press(6, F6, 1);
                Assert.Equal(1, app.Count("LTE don't exist"));
                // Loading a pattern first fills the pattern charts and group list, so the test can
                // check that an analog load clears them.
                app.Demo(@"Digital Mod/802.11b.txt", PatternFile(1, "000001", 1, 3, 1, 2));
                app.Press(7, F7, 1);

                app.Demo(@"Analog Mod/LTE.txt", lines);
                app.Press(6, F6, 1);
                Assert.Equal(words, app.Device.IQ);
                var raw = app.Get<AxTChart>("tchIQRawData");
                Assert.Equal(words.Select((w, i) => Tuple.Create((double)i, (double)(w >> 16))), app.Points(raw, 0));
                Assert.Equal(words.Select((w, i) => Tuple.Create((double)i, (double)(w & 0xFFFF))), app.Points(raw, 1));
                Assert.Equal(30, app.Points(app.Get<AxTChart>("tchConstellation"), 0).Count);
                app.Do(() =>
                {
                    // The axis lies 8 outside the data's extremes, 1000 and 2000.
                    Assert.Equal(992, raw.Axis.Left.Minimum);
                    Assert.Equal(2008, raw.Axis.Left.Maximum);
                    Assert.All(app.Get<AxTChart[]>("tchPattern"), c => Assert.True(c.Series(0).Count == 0 && c.Header.Text.Count == 0));
                    Assert.Empty(app.Get<ComboBox>("cboPatternGroup").Items);
                    Assert.True(app.Get<Panel[]>("pnlFunction_Area_Details")[2].Visible);
                    Assert.Equal("LTE", app.Get<Label[]>("lblFileName")[1].Text);
                    Assert.Equal("12.00KHz", app.Get<Label>("lblIQTime").Text);
                });

                var full = Enumerable.Range(0, 4096).Select(k => k + "," + (4095 - k)).ToList();
                app.Demo(@"LF Output/BT 1.0.txt", full);
                app.Press(9, F9, 2);
                var sent = app.Device.IQ;
                // The first line, 0,4095, gives 4095; the last, 4095,0, gives 4095 << 16. So 4096
                // lines is accepted.
                Assert.Equal(new[] { 4095u, 4095u << 16 }, new[] { sent[0], sent[4095] });
                Assert.Equal("BT 1.0", app.Do(() => app.Get<Label[]>("lblFileName")[3].Text));

                // The bad files are 4097 lines and a line with three fields.
                foreach (var bad in new[] { full.Concat(new[] { "0,0" }), lines.Take(3).Concat(new[] { "1,2,3" }) })
                {
                    app.Demo(@"LF Output/BT 1.0.txt", bad);
                    app.Click(app.Button(F9, 2));
                }
                // A sample value of 4096 is out of range.
                app.Demo(@"Analog Mod/LTE.txt", lines.Take(3).Concat(new[] { "4096,1" }));
                app.Press(6, F6, 1);
                Assert.Equal(2, app.Count("BT 1.0 's format has error"));
                Assert.Equal(1, app.Count("LTE 's format has error"));
                // After three rejected files the generator still holds the last accepted data.
                Assert.Equal(sent, app.Device.IQ);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void DigitalMod_PatternFileBuildsStreamFilesAndCharts()
        {
            var app = IQApp();
            using (app)
            {
                // ASK, binary, three bits a symbol: symbols 3, 4, 7, 0, 5.
                app.Demo(@"Digital Mod/802.11b.txt", PatternFile(1, "011100111000101", 1, 3, 1, 2));
                app.Press(7, F7, 1);

                var symbols = new[] { 3, 4, 7, 0, 5 };
                // Bits 011 100 111 000 101 give symbols 3, 4, 7, 0 and 5, each sent as its two
                // samples.
                Assert.Equal(symbols.SelectMany(k => new[] { Word(k, 0), Word(k, 1) }), app.Device.IQ);
                Assert.Equal(symbols.SelectMany(k => new[] { Word(k, 0), Word(k, 1) }).Select(w => (w >> 16) + "," + (w & 0xFFFF)),
                             File.ReadAllLines(app.DataPath(@"Digital Mod/802.11b_rawdata.txt")));
                // The _A0_P0 file is also written.
                Assert.True(File.Exists(app.DataPath(@"Digital Mod/802.11b_rawdata_A0_P0.txt")));
                Assert.Equal("180.00KHz", app.Do(() => app.Get<Label>("lblIQTime").Text));

                var charts = app.Get<AxTChart[]>("tchPattern");
                var group = app.Get<ComboBox>("cboPatternGroup");
                app.Do(() =>
                {
                    Assert.Equal(new object[] { "Group 0", "Group 1" }, group.Items.Cast<object>());
                    // Four charts form a group, so chart i of group g shows symbol 4g + i: chart 1
                    // shows 001, and in group 1 it shows 101.
                    Assert.Equal("001", charts[1].Header.Text[0]);
                    group.SelectedIndex = 1;
                    Assert.Equal("101", charts[1].Header.Text[0]);
                });
                Assert.Equal(new[] { Tuple.Create(0.0, 501.0), Tuple.Create(1.0, 511.0) }, app.Points(charts[1], 0));
                Assert.Equal(new[] { Tuple.Create(0.0, 250.0), Tuple.Create(1.0, 251.0) }, app.Points(charts[1], 1));

                var constellation = app.Get<AxTChart>("tchConstellation");
                // Mode 1 plots all 8 symbols × 2 samples with marks. Only each symbol's first
                // sample carries its code: (601, 300) is symbol 6's first sample and is marked
                // "110".
                app.Do(() => app.Get<ComboBox>("cboConstellationMode").SelectedIndex = 1);
                var points = app.Points(constellation, 0);
                Assert.Equal(16, points.Count);
                Assert.True(app.Do(() => constellation.Series(0).Marks.Visible));
                Assert.Equal("110", app.Do(() => app.Mark(points.IndexOf(Tuple.Create(601.0, 300.0)))));
                Assert.Equal("", app.Do(() => app.Mark(points.IndexOf(Tuple.Create(611.0, 301.0)))));
                app.Do(() => app.Get<ComboBox>("cboConstellationMode").SelectedIndex = 0);
                // Mode 0 plots the stream's 5 symbols × 2 samples.
                Assert.Equal(10, app.Points(constellation, 0).Count);
                Assert.False(app.Do(() => constellation.Series(0).Marks.Visible));

                // A phase shift that takes symbol 0's samples below zero holds them at 0.
                app.Click(app.Get<Button[]>("btnSystem")[1]);
                app.Enter("S1", 2, "10", 4);
                app.Press(7, F7, 1);
                // Symbol 0 is the fourth in the stream, so its samples are words 6 and 7.
                Assert.Equal(new[] { 0u, 0u }, app.Device.IQ.Skip(6).Take(2));
                Assert.True(File.Exists(app.DataPath(@"Digital Mod/802.11b_rawdata_A0_P10.txt")));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void PatternFile_SymbolStreamFollowsRepetitionModulationAndCoding()
        {
            var app = IQApp();
            using (app)
            {
                var cases = new[]
                {
                    Tuple.Create(PatternFile(2, "01", 2, 2, 2, 1), new[] { 0, 2 }),          // PSK, R 2, Gray: 00 11 -> 0 2
                    Tuple.Create(PatternFile(1, "0011", 3, 2, 1, 1), new[] { 1, 1 }),        // QPSK takes bits half the stream apart: 01 01
                    Tuple.Create(PatternFile(1, "10", 3, 2, 1, 1), new[] { 2 }),             // QPSK of two bits: 10
                    Tuple.Create(PatternFile(1, "110", 4, 3, 1, 1), new[] { 5, 6, 1 }),      // MSK from state 00: 101 110 001
                    Tuple.Create(PatternFile(1, "10", 4, 5, 3, 1), new[] { 9, 20 }),         // GMSK of MSK 000 101 000: 01001 10100
                };
                // Function panel 7 is opened once, and every case then reloads through its button
                // 2.
                app.Click(app.Get<Button[]>("btnFunction")[7]);
                foreach (var c in cases)
                {
                    app.Demo(@"Digital Mod/802.11g.txt", c.Item1);
                    app.Click(app.Button(F7, 2));
                    Assert.Equal(c.Item2.Select(k => Word(k, 0)), app.Device.IQ);
                }
                // No case produced a format message.
                Assert.Equal(0, app.Count("format"));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void PhaseMod_OneSamplePerSymbolOnly_AndBadPatternFilesSendNothing()
        {
            var app = IQApp();
            using (app)
            {
                app.Demo(@"Phase Mod/802.16e-WiMAX.txt", PatternFile(1, "0110", 2, 2, 1, 1));
                app.Press(8, F8, 1);
                // Bits 01 and 10 give symbols 1 and 2, one sample each.
                Assert.Equal(new[] { Word(1, 0), Word(2, 0) }, app.Device.IQ);
                Assert.Equal("802.16e-WiMAX", app.Do(() => app.Get<Label[]>("lblFileName")[2].Text));

                var good = PatternFile(1, "0110", 2, 2, 1, 2).ToList();
                var bad = new[]
                {
                    good,                                                            // two samples a symbol
                    new[] { "Patern,1,0110" }.Concat(good.Skip(1)),                   // wrong header
                    good.Take(good.Count - 1),                                        // a row missing
                    good.Take(3).Concat(new[] { "I01,1,2" }).Concat(good.Skip(4)),    // rows out of order
                    good.Take(good.Count - 1).Concat(new[] { "Q11,4096,1" }),         // sample out of range
                    new[] { good[0], "Format,5,2" }.Concat(good.Skip(2)),             // no such modulation
                };
                foreach (var lines in bad)
                {
                    app.Demo(@"Phase Mod/802.16e-WiMAX.txt", lines);
                    app.Click(app.Button(F8, 1));
                }
                Assert.Equal(6, app.Count("802.16e-WiMAX 's format has error"));
                // The first bad file, with two samples a symbol, is valid for digital mod, so only
                // five are retried there.
                foreach (var lines in bad.Skip(1))
                {
                    app.Demo(@"Digital Mod/802.11n.txt", lines);
                    app.Press(7, F7, 3);
                }
                Assert.Equal(5, app.Count("802.11n 's format has error"));
                // The phase-mod load is still what the generator holds.
                Assert.Equal(new[] { Word(1, 0), Word(2, 0) }, app.Device.IQ);
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void SetStepTime_GoesToTheGeneratorAndEveryPanelShowsIt()
        {
            var app = IQApp();
            using (app)
            {
                app.Press(8, F8, 4);
                // The text is set directly, without key events, before the Enter key (index 4)
                // commits it.
                app.Do(() => app.Get<TextBox>("txtInput").Text = "1234");
                app.Click(app.Get<Button[]>("btnEnter")[4]);

                // Bytes 25–28 of the configuration hold the step time.
                Assert.Equal(1234u, BitConverter.ToUInt32(app.Device.Configuration, 25));
                var captions = app.Do(() => new[] { app.Button(F6, 6), app.Button(F7, 4), app.Button(F8, 4), app.Button(F9, 4) }.Select(b => b.Text).ToList());
                Assert.All(captions, t => Assert.Equal("Set Step Time" + Environment.NewLine + "1234", t.TrimEnd()));
            }
            Assert.Empty(app.Errors);
        }

        [Fact]
        public void TabsSwitchPanels_StepBoxesMakeStairs()
        {
            var app = IQApp();
            using (app)
            {
                app.Demo(@"Digital Mod/802.11b.txt", PatternFile(1, "000001", 1, 3, 1, 2));
                app.Press(7, F7, 1);
                var tabs = app.Get<RadioButton[]>("rbtFunction");
                var panels = app.Get<Panel[]>("pnlFunction_Area_Details");
                for (int i = 0; i < tabs.Length; i++)
                {
                    app.Do(() => tabs[i].PerformClick());
                    // Each tab shows exactly its own panel.
                    Assert.Equal(Enumerable.Range(0, panels.Length).Select(k => k == i), app.Do(() => panels.Select(p => p.Visible).ToList()));
                }

                var raw = app.Get<AxTChart>("tchIQRawData");
                var pattern = app.Get<AxTChart[]>("tchPattern");
                app.Tick("chkIQRawDataStairs");
                // The raw-data box switches stairs on both raw series and leaves the pattern
                // charts alone.
                Assert.True(app.Do(() => raw.Series(0).asLine.Stairs && raw.Series(1).asLine.Stairs && !pattern[0].Series(0).asLine.Stairs));
                app.Tick("chkPatternDataStairs");
                Assert.True(app.Do(() => pattern.All(c => c.Series(0).asLine.Stairs && c.Series(1).asLine.Stairs)));
                app.Tick("chkIQRawDataStairs");
                // Ticking the raw-data box a second time switches both series back off.
                Assert.False(app.Do(() => raw.Series(0).asLine.Stairs || raw.Series(1).asLine.Stairs));
            }
            Assert.Empty(app.Errors);
        }
    }
}
