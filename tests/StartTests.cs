/*
 * Starts the program with the default simulated devices and checks what start-up leaves behind:
 * setting, preset, last-setting and calibration files, the Hardcopy folder, and the device lists
 * and labels.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TSG.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_MakesDataFoldersAndListsTheDevices()
        {
            var app = new App();
            using (app)
            {
                app.WaitForGenerator();
                app.WaitFor(() => app.Get<ComboBox>("cboTSA_SN").Items.Count == 1 && app.Get<ComboBox>("cboATT_SN").Items.Count == 1, "the analyzer and attenuator lists");

                // DataPath resolves a path under the program's data folder, where start-up must
                // have created each file below.
                Assert.True(File.Exists(app.DataPath(@"Setting/config.ini")));
                Assert.True(File.Exists(app.DataPath(@"Setting/Preset1/Preset1_Mode.txt")));
                Assert.True(File.Exists(app.DataPath(@"Setting/Last_setting/Last_setting_Mode.txt")));
                Assert.True(Directory.Exists(app.DataPath("Hardcopy")));
                Assert.True(File.Exists(app.DataPath(@"Calibration/TG62800000/system_para.txt")));
                Assert.Equal("VSG6G1", app.Do(() => app.Get<Label[]>("lblDevice")[0].Text));
                Assert.Equal("Connected", app.Do(() => app.Get<Label[]>("lblLink_Status")[2].Text));
            }
            Assert.Empty(app.Errors);
        }
    }
}
