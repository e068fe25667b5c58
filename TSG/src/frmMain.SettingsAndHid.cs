/*
 * Saves the instrument's current panel state, with its hopping, IQ pattern and IQ raw data files,
 * into a settings folder; writes default preset files; and keeps a one-line config.ini flag that
 * is rewritten as 0 whenever it is missing or malformed. frmMain_Load creates the working folders,
 * reads that flag, builds and sizes the controls, fills Preset_Para, writes any missing preset
 * files and then starts a background thread that polls for USB HID devices. That thread compares
 * the plug-and-play device list with the TSGDongle, TSADongle and ATTDongle lists and, when they
 * differ, rebuilds the list by SetupAPI enumeration in Get_Hid_Handle and posts a combo-box
 * refresh to the UI thread. On closing, the settings go to the seventh preset folder when a serial
 * is selected, and after close the polling thread is stopped and joined before the measurement is
 * aborted.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxTeeChart;
using TeeChart;
using System.Management;
using System.Threading;
using System.Diagnostics;
using System.Drawing.Drawing2D;
namespace TSG
{
public partial class frmMain
        {
        /// <summary>
        /// Writes the mode file into FolderPath and brings the companion files in line with the
        /// current paths: a hopping, IQ pattern or IQ raw data file is copied in when its path is
        /// set, and its old copy is removed when the path is empty. Every file is named after the
        /// last folder segment plus a suffix from ConfigFileSuffixName, so a folder ending in Demo
        /// gets Demo plus ConfigFileSuffixName[0] as its mode file. The caller must pass a folder
        /// that exists, since nothing here creates it.
        /// </summary>
        private void Save_Setting_File(string FolderPath, string strTSG_SN_Text)
            {
            // Takes the text after the last slash or backslash, so both separators work. A path
            // ending in a separator gives an empty FolderName, and every file name is then just
            // its suffix.
            string FolderName = FolderPath.Substring(FolderPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            // The suffix-4 file is deleted first and only recreated in the IQ pattern branch
            // below. A save without an IQ pattern therefore leaves no such file in the folder.
            File.Delete(FolderPath + "\\" + FolderName + ConfigFileSuffixName[4]);
            Save_Mode_To_File(FolderPath + "\\" + FolderName + ConfigFileSuffixName[0]);
            if (HoppingFile_Path != "")
            {
                // When the stored path already points at the target in this folder, for example
                // when saving back into the folder the settings were loaded from, the copy is
                // skipped rather than copying a file onto itself.
                if (HoppingFile_Path != FolderPath + "\\" + FolderName + ConfigFileSuffixName[1])
                    {
                    // Overwrite is true, so a file left from an earlier save is replaced.
                    File.Copy(HoppingFile_Path, FolderPath + "\\" + FolderName + ConfigFileSuffixName[1], true);
                    }
            }
            else
            {
                // File.Delete does not throw when the file is absent, so clearing a file that was
                // never saved is harmless.
                File.Delete(FolderPath + "\\" + FolderName + ConfigFileSuffixName[1]);
            }    
            if (IQPattern_Path != "")
            {
                if (IQPattern_Path != FolderPath + "\\" + FolderName + ConfigFileSuffixName[2])
                    {
                    File.Copy(IQPattern_Path, FolderPath + "\\" + FolderName + ConfigFileSuffixName[2], true);
                    }
                // Copies system_para.txt from the calibration folder named by strTSG_SN_Text. It
                // runs on every save that has an IQ pattern, even when the pattern copy was
                // skipped, and it throws when that serial has no calibration file.
                File.Copy(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Calibration\\" + strTSG_SN_Text + "\\system_para.txt", FolderPath + "\\" + FolderName + ConfigFileSuffixName[4],true);
            }
            else
            {
                // Removes every file in FolderPath whose name contains FolderName plus the suffix
                // cut at its last dot, so the file goes whatever extension it has. The suffix must
                // contain a dot, or the Substring length is -1.
                DeleteDir(FolderPath, FolderName + ConfigFileSuffixName[2].Substring(0, ConfigFileSuffixName[2].LastIndexOf(".")));
            }                
            if (IQRawData_Path != "")
            {
                if (IQRawData_Path != FolderPath + "\\" + FolderName + ConfigFileSuffixName[3])
                    {
                    File.Copy(IQRawData_Path, FolderPath + "\\" + FolderName + ConfigFileSuffixName[3], true);
                    }
            }
            else
            {
                DeleteDir(FolderPath, FolderName + ConfigFileSuffixName[3].Substring(0, ConfigFileSuffixName[3].LastIndexOf(".")));
            }
            }
        /// <summary>
        /// Builds a save dialog that starts in Path and shows only .txt files. The caller owns the
        /// dialog and shows it.
        /// </summary>
        private SaveFileDialog SaveFileDialog_Initial(string Path)
            {
            SaveFileDialog SaveFileDialog_temp = new SaveFileDialog();
            SaveFileDialog_temp.InitialDirectory = Path;
            SaveFileDialog_temp.Filter = "Text File|*.txt";
            SaveFileDialog_temp.RestoreDirectory = false;
            SaveFileDialog_temp.FilterIndex = 1;
            return SaveFileDialog_temp;
            }

        /// <summary>
        /// Both ref arguments change only when the user presses OK. SaveDirPath becomes the folder
        /// part of the chosen name, cut at the last backslash, so the next call opens where the
        /// user last saved.
        /// </summary>
        private void Save_File(ref string SaveDirPath, ref string File_Path)
            {
            SaveFileDialog SaveFileDlg = SaveFileDialog_Initial(SaveDirPath);
            if (SaveFileDlg.ShowDialog() == DialogResult.OK)
                {
                File_Path = SaveFileDlg.FileName;
                SaveDirPath = SaveFileDlg.FileName.Substring(0, SaveFileDlg.FileName.LastIndexOf(@"\"));
                }
            }
        /// <summary>
        /// Writes fourteen lines of the form name,value, in Mode_Name order 0 to 13, read from the
        /// current control state. Save_Preset_To_File writes the same layout from Preset_Para, so
        /// both produce files of one format. The StreamWriter replaces any existing file.
        /// </summary>
        private void Save_Mode_To_File(string SaveFilePath)
            {
            StreamWriter objStreamWriter = new StreamWriter(SaveFilePath);
            objStreamWriter.WriteLine(Mode_Name[0] + "," + Get_Second_Function_Button_Selected_Index(pnlFunction_Button[0]));
            objStreamWriter.WriteLine(Mode_Name[1] + "," + Get_Second_Function_Button_Selected_Index(pnlFunction_Button[5]));
            // A switch is stored as 0 or 1 through Convert.ToInt16 of its bool status.
            objStreamWriter.WriteLine(Mode_Name[2] + "," + System.Convert.ToInt16((btnSencond_Function_Button_F11[0].Tag as Switch).Status));
            objStreamWriter.WriteLine(Mode_Name[3] + "," + Get_Second_Function_Button_Selected_Index(pnlFunction_Button[10]));
            // The value comes from the text of the last btnSystem button, passed through
            // Return_Switch_Button_Byte with 0.
            objStreamWriter.WriteLine(Mode_Name[4] + "," + Return_Switch_Button_Byte(btnSystem[btnSystem.GetUpperBound(0)].Text, 0));
            objStreamWriter.WriteLine(Mode_Name[5] + "," + ((Value)btnSencond_Function_Button_F1[0].Tag).Num);
            // When the F1[2] control is disabled its value is not used, and 100 is written
            // instead. That matches the Step_Freq default in Para_Preset, so the file always holds
            // a number on this line.
            uint lngTemp = 100;
            if (btnSencond_Function_Button_F1[2].Enabled)
                {
                lngTemp = (btnSencond_Function_Button_F1[2].Tag as Value).Num;
                }
            objStreamWriter.WriteLine(Mode_Name[6] + "," + lngTemp);
            // Falls back to 1, the Scan_Points default, when F1[3] is disabled. The cast to ushort
            // keeps only the low 16 bits of the stored Num.
            ushort shortTemp = 1;
            if (btnSencond_Function_Button_F1[3].Enabled)
                {
                shortTemp = (ushort)(btnSencond_Function_Button_F1[3].Tag as Value).Num;
                }
            objStreamWriter.WriteLine(Mode_Name[7] + "," + shortTemp);
            objStreamWriter.WriteLine(Mode_Name[8] + "," + ((Value)btnSencond_Function_Button_F3[0].Tag).Num);
            objStreamWriter.WriteLine(Mode_Name[9] + "," + ((Value)btnSencond_Function_Button_F3[1].Tag).Num);
            lngTemp = 100;
            uint lngTemp1 = 1;
            if ((btnSencond_Function_Button_F3[2].Tag as Switch).Status)
                {
                lngTemp = (btnSencond_Function_Button_F3[3].Tag as Value).Num;
                lngTemp1 = (btnSencond_Function_Button_F3[4].Tag as Value).Num;
                }
            objStreamWriter.WriteLine(Mode_Name[10] + "," + lngTemp);
            objStreamWriter.WriteLine(Mode_Name[11] + "," + lngTemp1);
            objStreamWriter.WriteLine(Mode_Name[12] + "," + ((Value)btnSencond_Function_Button_F4[0].Tag).Num);
            objStreamWriter.WriteLine(Mode_Name[13] + "," + ((Value)btnSencond_Function_Button_F7[btnSencond_Function_Button_F7.GetUpperBound(0)].Tag).Num);
            objStreamWriter.Close();
            }
        private void Save_Preset_To_File(string SaveFilePath)
            {
            StreamWriter objStreamWriter = new StreamWriter(SaveFilePath);
            objStreamWriter.WriteLine(Mode_Name[0] + "," + System.Convert.ToString(Preset_Para.Working_Mode));
            objStreamWriter.WriteLine(Mode_Name[1] + "," + System.Convert.ToString(Preset_Para.IQ_Mode));
            objStreamWriter.WriteLine(Mode_Name[2] + "," + System.Convert.ToInt16(Preset_Para.System_Switch.Status));
            objStreamWriter.WriteLine(Mode_Name[3] + "," + Preset_Para.Clock_Mode);
            objStreamWriter.WriteLine(Mode_Name[4] + "," + System.Convert.ToInt16(Preset_Para.System_Switch.Status));
            objStreamWriter.WriteLine(Mode_Name[5] + "," + System.Convert.ToString(Preset_Para.Start_Freq.Num));
            objStreamWriter.WriteLine(Mode_Name[6] + "," + System.Convert.ToString(Preset_Para.Step_Freq.Num));
            objStreamWriter.WriteLine(Mode_Name[7] + "," + System.Convert.ToString(Preset_Para.Scan_Points.Num));
            objStreamWriter.WriteLine(Mode_Name[8] + "," + System.Convert.ToString(Preset_Para.Pulse_Period.Num));
            objStreamWriter.WriteLine(Mode_Name[9] + "," + System.Convert.ToString(Preset_Para.Pulse_Width.Num));
            objStreamWriter.WriteLine(Mode_Name[10] + "," + System.Convert.ToString(Preset_Para.Pulse_Delay.Num));
            objStreamWriter.WriteLine(Mode_Name[11] + "," + System.Convert.ToString(Preset_Para.Pulse_Number.Num));
            objStreamWriter.WriteLine(Mode_Name[12] + "," + System.Convert.ToString(Preset_Para.Amplitude.Num));
            objStreamWriter.WriteLine(Mode_Name[13] + "," + System.Convert.ToString(Preset_Para.IQ_Step_Count.Num));
            objStreamWriter.Close();
            }
        /// <summary>
        /// Configures a folder dialog for "Load" or "Save". Any other mode string gives a dialog
        /// with only RootFolder set.
        /// </summary>
        private FolderBrowserDialog FolderBrowserDialog_Initial(string FolderBrowserDialogMode)
            {
            FolderBrowserDialog FolderBrowserDialog_temp = new FolderBrowserDialog();
            FolderBrowserDialog_temp.RootFolder = Environment.SpecialFolder.MyComputer;
            if (FolderBrowserDialogMode == "Load")
            {
                // Loading starts in the folder the user last picked through
                // Return_Selected_Folder, and otherwise in the setting folder under Default_Path.
                if(DefaultFolderPath != "")
                    { 
                    FolderBrowserDialog_temp.SelectedPath =  DefaultFolderPath;
                    }
                else
                    {
                    FolderBrowserDialog_temp.SelectedPath = Default_Path + Setting_Path;
                    }
                FolderBrowserDialog_temp.ShowNewFolderButton = false;
                FolderBrowserDialog_temp.Description = "Select TSG configuration folder to load";
            }
            else if (FolderBrowserDialogMode == "Save")
            {
                // Saving always starts in the demo settings folder, whatever was picked before,
                // and allows a new folder to be created.
                FolderBrowserDialog_temp.SelectedPath = Default_Path + Setting_DemoPath;
                FolderBrowserDialog_temp.ShowNewFolderButton = true;
                FolderBrowserDialog_temp.Description = "Select TSG configuration folder to save";
            }
            return FolderBrowserDialog_temp;
            }


        /// <summary>
        /// Returns the chosen folder and records it in DefaultFolderPath, so the next Load dialog
        /// opens there. On cancel it returns an empty string and leaves DefaultFolderPath as it
        /// was.
        /// </summary>
        private string Return_Selected_Folder(string FolderBrowserDialogMode )
            {
            FolderBrowserDialog FolderBrowserDialog_temp = FolderBrowserDialog_Initial(FolderBrowserDialogMode);
            if (FolderBrowserDialog_temp.ShowDialog() == DialogResult.OK)
                {
                DefaultFolderPath = FolderBrowserDialog_temp.SelectedPath;
                    return FolderBrowserDialog_temp.SelectedPath;
                }
            else
                {
                return "";
                }
            }
        /// <summary>
        /// Returns the full path of the first file whose name contains the suffix anywhere in it,
        /// not only at the end, or an empty string when none does. Which file is first follows the
        /// order of DirectoryInfo.GetFiles when several match, and a missing folder throws
        /// DirectoryNotFoundException.
        /// </summary>
        private string If_Config_File_Exist(string _Folder,string _ConfigFileSuffixName)
            {
            DirectoryInfo di = new DirectoryInfo(_Folder);
            foreach (FileInfo fi in di.GetFiles())
                {
                if(fi.Name.Contains(_ConfigFileSuffixName))
                    {
                    return fi.FullName;
                    }
                }
            return "";
            }
        /// <summary>
        /// Reads config.ini into LastSetting. A valid file has exactly one line, either "0" or "1".
        /// A missing file, an empty file, another value or more than one line sets LastSetting to
        /// false and rewrites the file as "0".
        /// </summary>
        private void Read_Setting_Config_File()
            {
            bool bln_Compliant = true;
            if (System.IO.File.Exists(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\config.ini") == false)
                {
                bln_Compliant = false;
                }
            else
                {
                int Line_Count = 0;
                string strLine;
                StreamReader objStreamReader = new StreamReader(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\config.ini");
                                        // The do-while reads at least once. For an empty file
                                        // ReadLine returns null, which fails both comparisons and
                                        // marks the file as not compliant.
                                        do
                                            {
                                            strLine = objStreamReader.ReadLine();
                                            // The two accepted strings are "0" and "1", built from
                                            // Convert.ToInt16 of false and true.
                                            if (strLine != ("" + System.Convert.ToInt16(false)) && strLine != ("" + System.Convert.ToInt16(true)))
                                                {
                                                bln_Compliant = false;
                                                }
                                            else
                                                {
                                                if (strLine == ("" + System.Convert.ToInt16(false)))
                                                    {
                                                    LastSetting = false;
                                                    }
                                                else
                                                    {
                                                    LastSetting = true;
                                                    }
                                                }
                                            // Counts every line read. A file holding "1" and then
                                            // "1" gives Line_Count 2, so LastSetting, already set
                                            // to true, is reset to false by the rewrite below.
                                            Line_Count++;
                                            } while (objStreamReader.EndOfStream == false);
                                        objStreamReader.Close();
                                        if (Line_Count != 1)
                                            {
                                            bln_Compliant = false;
                                            }
                }
            // Rewriting the file leaves a valid single-line file for the next start, so the repair
            // happens once.
            if (bln_Compliant == false)
                {
                LastSetting = false;
                StreamWriter objStreamWriter = new StreamWriter(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\config.ini");
                objStreamWriter.WriteLine("" + System.Convert.ToInt16(false));
                objStreamWriter.Close();
                }
            }

        /// <summary>
        /// Overwrites config.ini with LastSetting as a single "0" or "1", the only form
        /// Read_Setting_Config_File accepts.
        /// </summary>
        private void Write_Setting_Config_File()
            {                 
                    StreamWriter objStreamWriter = new StreamWriter(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\config.ini");
                    objStreamWriter.WriteLine("" + System.Convert.ToInt16(LastSetting));
                    objStreamWriter.Close();
            }

        /// <summary>
        /// Pushes one parameter set into the thirteen second-function panels, F0 to F11 and then
        /// S1. Each panel is found as the parent of the first button in its array. The last system
        /// button's text is then updated from the System_Switch status.
        /// </summary>
        private void Refresh_All_Second_Function_Panel(DonglePara dlpPara)
            {
            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F0[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F1[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F2[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F3[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F4[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F5[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F6[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F7[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F8[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F9[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F10[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_F11[0].Parent);

            Write_Para_To_Panel(dlpPara, (Panel)btnSencond_Function_Button_S1[0].Parent);

            btnSystem[btnSystem.GetUpperBound(0)].Text = Set_Switch_Button_Text(btnSystem[btnSystem.GetUpperBound(0)].Text,dlpPara.System_Switch.Status);
            }
        /// <summary>
        /// DirectoryInfo.Create also creates missing parent folders and does nothing when a folder
        /// already exists, so every start can call it. Each of these folders lies under
        /// Default_Path.
        /// </summary>
        private void Creat_Directory()
            {
            DirectoryInfo My_Dir = new DirectoryInfo(Default_Path + Hopping_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Hardcopy_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Calibration_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Analog_Mod_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Digital_Mod_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Phase_Mod_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + LF_Output_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Freq_Shift_Path);
            My_Dir.Create();
            My_Dir = new DirectoryInfo(Default_Path + Setting_DemoPath);
            My_Dir.Create();
            // Creates one folder for every entry of Setting_PresetPath, from its lower to its
            // upper bound.
            for (int i = Setting_PresetPath.GetLowerBound(0); i <= Setting_PresetPath.GetUpperBound(0); i++)
                {
                My_Dir = new DirectoryInfo(Default_Path + Setting_PresetPath[i]);
                My_Dir.Create();
                }
            }
        /// <summary>
        /// Creates the calibration folder for one serial, the same folder from which
        /// Save_Setting_File copies system_para.txt.
        /// </summary>
        private void Create_Cal_Directory(string Dir_Name)
            {
            DirectoryInfo My_Dir = new DirectoryInfo(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Calibration\\" + Dir_Name);
            My_Dir.Create();
            }
        /// <summary>
        /// For each preset folder, writes a mode file from Preset_Para only when none exists, so a
        /// preset already on disk keeps its content. It needs Creat_Directory to have made the
        /// folders and Para_Preset to have filled Preset_Para first.
        /// </summary>
        private void Create_Preset_Files()
            {
            for (int i = Setting_PresetPath.GetLowerBound(0); i <= Setting_PresetPath.GetUpperBound(0); i++)
                {
                string SavePath = Default_Path+ Setting_PresetPath[i];
                // Splits at the last backslash only, unlike Save_Setting_File, which accepts
                // either separator. That gives the same name for these Default_Path-based paths.
                string FolderName = SavePath.Substring(SavePath.LastIndexOf(@"\") + 1);
                if (File.Exists(SavePath + "\\" + FolderName + ConfigFileSuffixName[0]) == false)
                    {
                    Save_Preset_To_File(SavePath + "\\" + FolderName + ConfigFileSuffixName[0]);
                    }

                }
            }
        /// <summary>
        /// Empties a folder but keeps the folder itself: top-level files first, then each subfolder
        /// with all of its content. It returns true when the folder does not exist, and false after
        /// any exception, with the message written to debug output. Anything deleted before the
        /// failure stays deleted.
        /// </summary>
        private bool DeleteDir(string strPath)
            {
            try
                {
                strPath = strPath.Trim();
                if (Directory.Exists(strPath) == true)
                    {
                    string[] csDirList = Directory.GetDirectories(strPath);
                    string[] csFileList = Directory.GetFiles(strPath);

                    foreach (string csFile in csFileList)
                        {
                        File.Delete(csFile);
                        }

                    foreach (string csDir in csDirList)
                        {
                        Directory.Delete(csDir, true);
                        }
                    }
                return true;
                }
            catch (Exception ex)
                {
                System.Diagnostics.Debug.Write(ex.Message);
                return false;
                }
            }
        /// <summary>
        /// Deletes only top-level files whose name contains PartFileName and leaves subfolders
        /// alone. It returns true or false on the same terms as the one-argument overload.
        /// </summary>
        private bool DeleteDir(string strPath,string PartFileName)
            {
            try
                {
                strPath = strPath.Trim();
                if (Directory.Exists(strPath) == true)
                    {
                    string[] csFileList = Directory.GetFiles(strPath);

                    foreach (string csFile in csFileList)
                        {
                        // Only the file-name part, from the last separator on, is matched, so
                        // folder names in the path cannot cause a match.
                        if(csFile.Substring(csFile.LastIndexOfAny(new[] { '\\', '/' })).Contains(PartFileName))
                            {
                            File.Delete(csFile);
                            }
                        }
                    }
                return true;
                }
            catch (Exception ex)
                {
                System.Diagnostics.Debug.Write(ex.Message);
                return false;
                }
            }
        /// <summary>
        /// Creates the folders first, so the later steps that read or write files find them.
        /// Para_Preset must run before Create_Preset_Files, which writes Preset_Para out.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
            {
            Creat_Directory();
            Read_Setting_Config_File();
            Windows_Para();
            All_Controls_Initialize();
            // Raises the size index while the font still fits, then uses the last size that did.
            // If sizes 1 to 3 fit and 4 does not, Size_Index ends at 4 and size 3 is applied. If
            // size 1 does not fit, 0 is passed.
            int Size_Index = 1;
            while(If_Suitable_Font(Size_Index))
                {
                Size_Index = Size_Index + 1;
                }
            Set_Controls_Font(Size_Index - 1);
            Set_Controls_Size_And_Location();
            Set_Controls_Color();
            Controls_Default();
            Link_Panel_Default();
            Measurement_Para_Init();
            Para_Preset();

            ATTDongleArray_Init();
            Create_Preset_Files();
            Create_TSA_Amp_Cal_File();
            // The polling thread starts last, once the controls and dongle lists exist, because
            // each pass may post a combo-box rebuild to the form.
            Find_HID_Start();
            }
        /// <summary>
        /// Saves only when a serial is selected, because Save_Setting_File reads the calibration
        /// file of the serial in cboTSG_SN.Text. Setting_PresetPath must have at least seven
        /// entries for index 6.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
            {
            if(cboTSG_SN.SelectedIndex != -1)
            {    
                  Save_Setting_File(Default_Path + Setting_PresetPath[6], cboTSG_SN.Text);
            }
            }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
            {
            // Join blocks until the polling thread ends its current pass, so no new device scan
            // starts during Measuremen_Abort.
            Find_HID_Stop();
            Measuremen_Abort();
            }
        /// <summary>
        /// Resets the attenuator entry to switch off and value 0 in dB_Unit[0].
        /// </summary>
        private void ATTDongleArray_Init()
            {
            ATTDongleArray.Var_Att_90dB_Switch = new Switch(false, Switch_Para_Title[2]); ;
            ATTDongleArray.Var_Att_90dB_Value = new Value(0, dB_Unit[0], Value_Para_Title[(int)ValueIndex.ATT_90dB_Val]);
            }

        /// <summary>
        /// Rebuilds DongleArray and TSGDongle in enumeration order while keeping each device's
        /// stored parameters with its serial. The two lists stay the same length, index for index.
        /// For stored A,B and found B,A, the entry for B is found at index 1, so parameters 0 and 1
        /// are swapped through a temporary, and both lists end as B,A with their own parameters. A
        /// device not found is inserted at its index with Preset_Para values.
        /// </summary>
        private void Make_TSG_Dongle_Para_Array()
            {                          
            IntPtr[] lngDevHandle = new IntPtr[HID_Max_Count];
            String[] strDevSerial = new String[HID_Max_Count];
            uint uintDevCount = Get_Hid_Handle(Vendor_ID[0], Product_ID[0], ref lngDevHandle, ref strDevSerial);
            bool bln_Exist = false;
            for (int i = 0; i < uintDevCount; i++)
                {
                bln_Exist = false;
                for (int j = 0; j < DongleArray.Count; j++)
                    {
                    if(strDevSerial[i] == TSGDongle[j].Serial_Number)
                        {
                        bln_Exist = true;
                        DonglePara dlpPara;
                        // Only a device found at a different index needs the three-step swap
                        // through the temporary dlpPara.
                        if (i != j)
                            {
                            dlpPara = new DonglePara();
                            DonglePara_Clone(DongleArray[i], dlpPara);
                            DonglePara_Clone(DongleArray[j], DongleArray[i]);
                            DonglePara_Clone(dlpPara, DongleArray[j]);
                            }
                        // Swaps the serials to match the parameter swap above. The entry at i then
                        // gets the live handle and serial.
                        TSGDongle[j].Serial_Number = TSGDongle[i].Serial_Number;
                        TSGDongle[i].Device_Handle = lngDevHandle[i];
                        TSGDongle[i].Serial_Number = strDevSerial[i];
                        // Stops at the first stored match, so each found device is matched once.
                        break;
                        }
                    }
                
                // Inserts a new entry at index i by appending a slot and moving every later entry
                // down one. For stored A and found C,A, the list goes A, then A,A, then C,A, with
                // C getting Preset_Para values.
                if(!bln_Exist)
                    {
                        DongleArray.Add(new DonglePara());
                        TSGDongle.Add(new USBDongle());
                        for(int ii = DongleArray.Count - 1; ii > i; ii--)
                            {
                            DonglePara_Clone(DongleArray[ii-1], DongleArray[ii]);
                            TSGDongle[ii].Device_Handle = TSGDongle[ii - 1].Device_Handle;
                            TSGDongle[ii].Serial_Number = TSGDongle[ii - 1].Serial_Number;
                            }
                        DonglePara_Clone(Preset_Para, DongleArray[i]);
                        TSGDongle[i].Device_Handle = lngDevHandle[i];
                        TSGDongle[i].Serial_Number = strDevSerial[i];
                    }
                }
            // Found devices now occupy the front of both lists, so the entries beyond the found
            // count belong to serials no longer present, and they are removed from the end. For
            // stored A,B,C and found B alone, two entries are removed, leaving B.
            int Stored_Count = DongleArray.Count;
            for (int k = 0; k < (int)(Stored_Count - uintDevCount); k++)
                {
                TSGDongle.Remove(TSGDongle[TSGDongle.Count - 1]);
                DongleArray.Remove(DongleArray[DongleArray.Count - 1]);
                }
            }
        /// <summary>
        /// Copies field by field into the existing Destination instead of replacing it, so
        /// Destination keeps its identity and shares no object with Source afterwards.
        /// </summary>
        private void Value_Clone(Value Source,Value Destination)
            {
            Destination.Num = Source.Num;
            Destination.Unit = Source.Unit;
            Destination.Title = Source.Title;
            }
        private void Switch_Clone(Switch Source, Switch Destination)
            {
            Destination.Status = Source.Status;
            Destination.Title = Source.Title;
            }
        /// <summary>
        /// Copies every Value, Switch and mode member. Destination must already hold non-null Value
        /// and Switch members, since each clone writes into them. Make_TSG_Dongle_Para_Array relies
        /// on this when it swaps entries in place.
        /// </summary>
        private void DonglePara_Clone(DonglePara Source, DonglePara Destination)
            {
            Value_Clone(Source.AMP_Cal, Destination.AMP_Cal);
            Value_Clone(Source.Amplitude, Destination.Amplitude);
            Value_Clone(Source.Freq_Cal, Destination.Freq_Cal);
            Value_Clone(Source.IQ_Step_Count, Destination.IQ_Step_Count);
            Value_Clone(Source.Pulse_Delay, Destination.Pulse_Delay);
            Value_Clone(Source.Pulse_Number, Destination.Pulse_Number);
            Value_Clone(Source.Pulse_Period, Destination.Pulse_Period);
            Value_Clone(Source.Pulse_Width, Destination.Pulse_Width);
            Value_Clone(Source.Scan_Points, Destination.Scan_Points);
            Value_Clone(Source.Start_Freq, Destination.Start_Freq);
            Value_Clone(Source.Step_Freq, Destination.Step_Freq);
            Value_Clone(Source.Stop_Freq, Destination.Stop_Freq);

            Value_Clone(Source.IQ_Amplitude_Shift, Destination.IQ_Amplitude_Shift);
            Value_Clone(Source.IQ_Phase_Shift, Destination.IQ_Phase_Shift);

            Switch_Clone(Source.Fix_Att_30dB_Switch, Destination.Fix_Att_30dB_Switch);
            Switch_Clone(Source.Multiple_Pulse_Switch, Destination.Multiple_Pulse_Switch);
            Switch_Clone(Source.System_Switch, Destination.System_Switch);
            Switch_Clone(Source.Syn_Mode, Destination.Syn_Mode);
            Destination.Analog_Mode = Source.Analog_Mode;
            Destination.Clock_Mode = Source.Clock_Mode;
            Destination.Digital_Mode = Source.Digital_Mode;
            Destination.Hopping_Mode = Source.Hopping_Mode;
            Destination.IQ_Mode = Source.IQ_Mode;
            Destination.LF_Output = Source.LF_Output;
            Destination.Phase_Mode = Source.Phase_Mode;
            Destination.Working_Mode = Source.Working_Mode;
            }
        /// <summary>
        /// Sets the defaults that new devices and the preset files start from. Step_Freq 100,
        /// Scan_Points 1, Pulse_Delay 100 and Pulse_Number 1 are the same values Save_Mode_To_File
        /// writes when their controls are unused. The modes set to 255 are Hopping, Analog,
        /// Digital, Phase and LF_Output.
        /// </summary>
        private void Para_Preset()
            {
            Preset_Para.Working_Mode = 0;
            // Start and stop frequency both begin at Step_Max_Value.
            Preset_Para.Start_Freq = new Value(Step_Max_Value, Freq_Unit[1], Value_Para_Title[(int)ValueIndex.Start_Freq]);
            Preset_Para.Stop_Freq = new Value(Step_Max_Value, Freq_Unit[1], Value_Para_Title[(int)ValueIndex.Stop_Freq]);
            Preset_Para.Step_Freq = new Value(100, Freq_Unit[1], Value_Para_Title[(int)ValueIndex.Freq_Scan_Step]);
            Preset_Para.Scan_Points = new Value(1, "", Value_Para_Title[(int)ValueIndex.Freq_Scan_Points]);
            Preset_Para.Hopping_Mode = 255;

            Preset_Para.Pulse_Period = new Value(10000, Time_Unit[2], Value_Para_Title[(int)ValueIndex.Pulse_Period]);
            Preset_Para.Pulse_Width = new Value(1000, Time_Unit[2], Value_Para_Title[(int)ValueIndex.Pulse_Width]);
            Preset_Para.Multiple_Pulse_Switch = new Switch(false, Switch_Para_Title[0]);
            Preset_Para.Pulse_Number = new Value(1, "", Value_Para_Title[6]);
            Preset_Para.Pulse_Delay = new Value(100, Time_Unit[2], Value_Para_Title[(int)ValueIndex.Delay_Time]);
            Preset_Para.Amplitude = new Value(10, Amp_Unit[0], Value_Para_Title[(int)ValueIndex.Amplitude]);
            Preset_Para.Fix_Att_30dB_Switch = new Switch(false, Switch_Para_Title[1]);

            Preset_Para.IQ_Mode = 0;
            Preset_Para.Analog_Mode = 255;
            Preset_Para.Digital_Mode = 255;
            Preset_Para.Phase_Mode = 255;
            Preset_Para.LF_Output = 255;
            Preset_Para.IQ_Step_Count = new Value(200, "", Value_Para_Title[(int)ValueIndex.IQ_Step_Time]);
                     
            Preset_Para.Clock_Mode = 0;
            Preset_Para.System_Switch = new Switch(false, "");    
            Preset_Para.Syn_Mode = new Switch(false, Switch_Para_Title[3]);
            Preset_Para.Freq_Cal = new Value(0, Freq_Unit[2], Value_Para_Title[(int)ValueIndex.Freq_Cal]);
            Preset_Para.AMP_Cal= new Value(0, dB_Unit[0], Value_Para_Title[(int)ValueIndex.AMP_Cal]);

            Preset_Para.IQ_Amplitude_Shift = new Value(0, "", Value_Para_Title[(int)ValueIndex.IQ_Amp]);
            Preset_Para.IQ_Phase_Shift = new Value(0, "", Value_Para_Title[(int)ValueIndex.IQ_Phase]);
            }
        /// <summary>
        /// Replaces the whole list with the devices found now, in enumeration order. Unlike the TSG
        /// list, no per-device parameters are kept, so only handle and serial are stored.
        /// </summary>
        private void Make_USB_Dongle_Para_Array(UInt16 uVID ,UInt16 uPID, List<USBDongle> _USBDongle )
        {
            IntPtr[] lngDevHandle = new IntPtr[HID_Max_Count];
            String[] strDevSerial = new String[HID_Max_Count];
            uint uintDevCount = Get_Hid_Handle(uVID, uPID, ref lngDevHandle, ref strDevSerial);
            _USBDongle.Clear();
            for (int i = 0; i < uintDevCount; i++)
                {
                _USBDongle.Add(new USBDongle());
                _USBDongle[i].Device_Handle = lngDevHandle[i];
                _USBDongle[i].Serial_Number = strDevSerial[i];
                }
          }
    

        /// <summary>
        /// Enumerates present HID interfaces and fills DevHandle and DevSerial with open handles
        /// and serials of devices matching uVID and uPID. It returns how many it found. Both arrays
        /// hold HID_Max_Count slots, and that many matches is the upper limit.
        /// </summary>
        private uint Get_Hid_Handle(UInt16 uVID, UInt16 uPID, ref  IntPtr[] DevHandle, ref string[] DevSerial)
            {
            bool noMoreItems = false;
            uint uiDevCount = 0;

            // Gets the HID class GUID, then a device info set of the HID interfaces that are
            // present now.
            Guid HIDGuid = System.Guid.Empty;
            API.USB.HidD_GetHidGuid(ref HIDGuid);
            IntPtr hDevInfo = API.USB.SetupDiGetClassDevs( ref HIDGuid, null, IntPtr.Zero, API.USB.DIGCF.DIGCF_PRESENT | API.USB.DIGCF.DIGCF_DEVICEINTERFACE);
            API.USB.SP_DEVICE_INTERFACE_DATA structDeviceInterfaceData = new API.USB.SP_DEVICE_INTERFACE_DATA();
            structDeviceInterfaceData.cbSize = Marshal.SizeOf(structDeviceInterfaceData);
            bool bln_status = false; 
           uint uiDevIndex = 0;
            // Tries interface indexes 0, 1, 2 and so on until SetupDiEnumDeviceInterfaces returns
            // false, which ends the loop after that pass.
            do
                {
                bln_status = API.USB.SetupDiEnumDeviceInterfaces(hDevInfo, IntPtr.Zero, ref HIDGuid, uiDevIndex,ref structDeviceInterfaceData);
                if (bln_status == false)
                    {
                    noMoreItems = true;
                    }
                if (bln_status == true)
                    {
                        int iBufferSize = 0;
                        API.USB.SP_DEVINFO_DATA sp_devinfo_data = new API.USB.SP_DEVINFO_DATA();
                        // The first call passes a null buffer and size 0 only to learn the
                        // required size in iBufferSize; the second call fills a buffer of that
                        // size.
                        API.USB.SetupDiGetDeviceInterfaceDetail(hDevInfo, ref structDeviceInterfaceData,IntPtr.Zero, 0, ref iBufferSize, sp_devinfo_data);
                        IntPtr pBuffer = Marshal.AllocHGlobal(iBufferSize);
                        // Writes cbSize into the buffer before the second call, since the detail
                        // structure must carry its size.
                        Marshal.StructureToPtr(new API.USB.SP_DEVICE_INTERFACE_DETAIL_DATA() {cbSize = Marshal.SizeOf(typeof(API.USB.SP_DEVICE_INTERFACE_DETAIL_DATA))}, pBuffer, false);
                        API.USB.SetupDiGetDeviceInterfaceDetail(hDevInfo, ref structDeviceInterfaceData, pBuffer, iBufferSize, ref iBufferSize, sp_devinfo_data);
                        // SP_DEVICE_INTERFACE_DETAIL_DATA begins with a 4-byte cbSize field, so
                        // the device path string starts 4 bytes into the buffer. The pointer is
                        // cast through long, so this arithmetic holds in a 64-bit process too.
                        IntPtr pDevicePathName = (IntPtr)((long)pBuffer + 4);
                        string strDevicePath = Marshal.PtrToStringAuto(pDevicePathName);
                        Marshal.FreeHGlobal(pBuffer);

                        // Opens the device for shared read and write. The handle stays open only
                        // when vendor and product match, and it is stored in DevHandle; any other
                        // handle is closed below.
                        IntPtr ptrDevHandle = API.USB.CreateFile(strDevicePath, API.USB.GENERIC_READ | API.USB.GENERIC_WRITE, API.USB.FILE_SHARE_READ | API.USB.FILE_SHARE_WRITE, 0, API.USB.OPEN_EXISTING, 128, IntPtr.Zero);
                        API.USB.HIDD_ATTRIBUTES HIDAttr = new API.USB.HIDD_ATTRIBUTES();
                        HIDAttr.Size = Marshal.SizeOf(typeof(API.USB.HIDD_ATTRIBUTES));
                        API.USB.HidD_GetAttributes(ptrDevHandle, ref HIDAttr);
                        if (HIDAttr.VendorID == uVID && HIDAttr.ProductID == uPID)
                            {
                            DevHandle[uiDevCount] = ptrDevHandle;

                            // Gets the plug-and-play entries for this vendor and product, finds
                            // the entry whose last path segment occurs in the lower-cased device
                            // path, and takes the serial from the last segment of the entry just
                            // before it.
                            Splash.IO.PORTS.PnPEntityInfo[] PnP_Entities = Splash.IO.PORTS.USB.WhoUsbDevice(uVID, uPID);
                            strDevicePath = strDevicePath.ToLower();
                            for (int j = PnP_Entities.GetLowerBound(0); j <= PnP_Entities.GetUpperBound(0); j++)
                                {
                                string Serial_Number_Temp = PnP_Entities[j].PNPDeviceID.Substring(PnP_Entities[j].PNPDeviceID.LastIndexOf(@"\") + 1);
                                if (strDevicePath.Contains(Serial_Number_Temp.ToLower()))
                                    {
                                    DevSerial[uiDevCount] = PnP_Entities[j - 1].PNPDeviceID.Substring(PnP_Entities[j - 1].PNPDeviceID.LastIndexOf(@"\") + 1);
                                    break;
                                    }
                                }
                            uiDevCount++;
                            HIDAttr.VendorID = 0;
                            HIDAttr.ProductID = 0;
                            }
                        else
                            {
                            API.USB.CloseHandle(ptrDevHandle);
                            }
                        }
                uiDevIndex++;
            } while (noMoreItems == false);
            // Frees the device info set once enumeration ends, after every matching handle has
            // been recorded.
            API.USB.SetupDiDestroyDeviceInfoList(hDevInfo);
            return uiDevCount;
            }
        /// <summary>
        /// Returns true when the stored list no longer matches the plug-and-play devices for this
        /// vendor and product. With no entries, it rebuilds only if the list still holds devices.
        /// Otherwise the entries are counted as two per device: 4 entries and 2 stored devices pass
        /// the count check, and entries 0 and 2 are then checked for their serials.
        /// </summary>
        private bool If_Need_Create_HID(UInt16 uVID, UInt16 uPID, List<USBDongle> _USBDongle)
            {
            Splash.IO.PORTS.PnPEntityInfo[] PnP_Entities = Splash.IO.PORTS.USB.WhoUsbDevice(uVID, uPID);
            if (PnP_Entities == null)
                {
                if (_USBDongle.Count == 0)
                    {
                    return false;
                    }
                else
                    {
                    return true;
                    }
                }
            else
                {
                if (_USBDongle.Count != PnP_Entities.GetLength(0)/2)
                    {
                    return true;
                    }
                else
                    {
                    // Serials are read from every second entry, in line with Get_Hid_Handle, which
                    // takes the serial from the entry before the one it matches. One unknown
                    // serial is enough to force a rebuild.
                    for (int i = PnP_Entities.GetLowerBound(0); i <= PnP_Entities.GetUpperBound(0); i+=2)
                        {
                        string strTempSN = PnP_Entities[i].PNPDeviceID.Substring(PnP_Entities[i].PNPDeviceID.LastIndexOf(@"\") + 1);
                        bool SN_Found = false;
                        for (int j = 0; j < _USBDongle.Count; j++)
                            {
                            if (strTempSN == _USBDongle[j].Serial_Number)
                                {
                                SN_Found = true;
                                }
                            }
                        if (SN_Found ==  false)
                            {
                            return true;
                            }
                        }
                    return false;
                    }
                }
            }
        /// <summary>
        /// The flag must be true before Start, or the thread would stop after one pass. As a
        /// background thread it does not keep the process alive on exit.
        /// </summary>
        private void Find_HID_Start()
            {
            flgFind_HID = true;
            thdFind_HID = new Thread(Find_HID_Thread);
            thdFind_HID.IsBackground = true;
            thdFind_HID.Start();
            }
        /// <summary>
        /// Loops with no pause while flgFind_HID is true, checking the three device kinds each
        /// pass. The lists are rebuilt on this thread, and BeginInvoke only queues the combo-box
        /// rebuild on the UI thread without waiting for it.
        /// </summary>
        private void Find_HID_Thread()
            {            
            do
                {                
                if (If_Need_Create_HID(Vendor_ID[0], Product_ID[0], TSGDongle))
                {
                    Make_TSG_Dongle_Para_Array();
                    this.BeginInvoke(new MyInvoke(Remake_TSG_SN_ComboBox));
                }
                if (If_Need_Create_HID(Vendor_ID[1], Product_ID[1], TSADongle))
                {
                    Make_USB_Dongle_Para_Array(Vendor_ID[1], Product_ID[1], TSADongle);
                    this.BeginInvoke(new MyInvoke(Remake_TSA_SN_ComboBox));
                }
                if (If_Need_Create_HID(Vendor_ID[2], Product_ID[2], ATTDongle))
                {
                    Make_USB_Dongle_Para_Array(Vendor_ID[2], Product_ID[2], ATTDongle);
                    this.BeginInvoke(new MyInvoke(Remake_ATT_SN_ComboBox));
                }
            } while (flgFind_HID);
            }
        /// <summary>
        /// Clearing the flag lets the current pass end, and Join then waits for the thread.
        /// Find_HID_Start must have run first, since it creates thdFind_HID.
        /// </summary>
        private void Find_HID_Stop()
            {
            flgFind_HID = false;
            thdFind_HID.Join();
            }
        
        /// <summary>
        /// Always writes 65 bytes, so _TX_Buffer must hold at least 65.
        /// </summary>
        private void Send_Command_To_Dongle(IntPtr _Handle, byte[] _TX_Buffer)
            {
            UInt32 Bytes_Written = 0;
            API.USB.WriteFile(_Handle, _TX_Buffer, 65, ref Bytes_Written, IntPtr.Zero);
            }  
        /// <summary>
        /// ORs in the value Return_Switch_Button_Byte takes from the second-to-last system button
        /// with 15. Bits already set in _SubID always stay set, and the button can only add bits.
        /// </summary>
        private UInt16 Return_SubID(UInt16 _SubID)
            {
            return Convert.ToUInt16(_SubID | Return_Switch_Button_Byte(btnSystem[btnSystem.GetUpperBound(0) - 1].Text, 15));
            }        
        }
}
