using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TSG;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TSG.Tests
{
    /// <summary>
    /// Test helper: starts frmMain as Program.Main does, on a UI thread of its own, with its data
    /// folder and simulated device list in a new temporary folder. Message boxes the program shows
    /// are closed and their texts kept in Messages; exceptions on the UI thread go to Errors.
    /// </summary>
    public sealed partial class App : IDisposable
    {
        public const string DefaultDevices = "TSG TG62800000001\nTSA TA41800000001\nATT AT90000001001\n";
        public const string Generator = "TG62800000001";

        public frmMain Form;
        public readonly string Home;
        public readonly string DeviceList;
        public readonly List<string> Messages = new List<string>();
        public readonly List<Exception> Errors = new List<Exception>();
        readonly Thread ui;
        readonly Thread watcher;
        volatile bool closing;

        public App(string devices = DefaultDevices, Action<frmMain> beforeStart = null)
        {
            Home = Path.Combine(Path.GetTempPath(), "tsg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            DeviceList = Path.Combine(Home, "devices.txt");
            File.WriteAllText(DeviceList, devices);
            Environment.SetEnvironmentVariable(Stubs.Devices.ListVariable, DeviceList);

            var shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => { lock (Errors) Errors.Add(e.Exception); };
                Form = new frmMain();
                Set("Default_Path", Home);
                beforeStart?.Invoke(Form);
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(TimeSpan.FromSeconds(60)), "the main window did not open");

            watcher = new Thread(CloseMessageBoxes) { IsBackground = true };
            watcher.Start();
        }

        /// <summary>Closes every message box as a user pressing OK would, keeping its text.</summary>
        void CloseMessageBoxes()
        {
            while (!closing)
            {
                Thread.Sleep(50);
                try
                {
                    Form.BeginInvoke(new MethodInvoker(() =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                            lock (Messages) Messages.Add(text);
                            box.DialogResult = DialogResult.OK;
                        }
                    }));
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public void Do(Action action)
        {
            Form.Invoke(new MethodInvoker(action));
        }

        public T Do<T>(Func<T> func)
        {
            T result = default(T);
            Form.Invoke(new MethodInvoker(() => result = func()));
            return result;
        }

        /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
        public void WaitFor(Func<bool> condition, string what, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Do(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits until the program shows a message box whose text contains the words.</summary>
        public void WaitForMessage(string words, int seconds = 20)
        {
            WaitFor(() => { lock (Messages) return Messages.Any(m => m.Contains(words)); }, "message \"" + words + "\"", seconds);
        }

        /// <summary>A field of the form, by its name in frmMain.</summary>
        public T Get<T>(string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        /// <summary>Presses a button as a user does.</summary>
        public void Click(Button button)
        {
            Do(() => button.PerformClick());
        }

        /// <summary>The button of a panel (btnSencond_Function_Button_F0 ... S4), by index.</summary>
        public Button Button(string array, int index)
        {
            return Get<Button[]>(array)[index];
        }

        /// <summary>Opens the generator's panels: waits until the scan has listed and selected it.</summary>
        public void WaitForGenerator()
        {
            WaitFor(() => Get<ComboBox>("cboTSG_SN").SelectedIndex == 0 && Get<Label[]>("lblLink_Status")[0].Text == "Connected", "the generator to be listed");
        }

        public Stubs.GeneratorDevice Device
        {
            get { return Stubs.Devices.Generator(Generator); }
        }

        public string DataPath(string relative)
        {
            return Path.Combine(Home, "Zenverix Tech", "TSG Signal Generator", relative);
        }

        public void Dispose()
        {
            if (ui.IsAlive)
            {
                Form.BeginInvoke(new MethodInvoker(Form.Close));
                ui.Join(TimeSpan.FromSeconds(60));
            }
            closing = true;
        }
    }
}
