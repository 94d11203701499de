/*
 * Checks the round trip between FormSettings, the INI file under the test's own config folder and
 * Options.INI_LoadSettings. Edits confirmed with OK are written and shown again, closing the
 * window writes nothing, and Defaults then OK replaces the stored values. Loading with a unit or a
 * name alternative changes what is read in. EditSettings registers the answer before clicking the
 * menu item, because the dialog is modal and the click returns only after the answer has closed
 * it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SwRoboDKCmd;
using SwRoboDKCmd.Forms;
using ToolsRoboDKSW;
using Xunit;

public class SettingsTests : TestBase
{
    readonly SldWorks swApp = new SldWorks();

    public SettingsTests()
    {
        new SwAddin().ConnectToSW(swApp, 1);
    }

    /// <summary>
    /// Clicks the Settings menu item and lets answer act on the dialog that opens.
    /// </summary>
    void EditSettings(Action<FormSettings> answer)
    {
        Ui.WhenShown(answer);
        swApp.ClickMenuItem("Settings");
    }

    static Options Load()
    {
        // Loading with no arguments reads the stored values as they are, with no unit scaling and
        // no name alternative.
        Options opts = new Options(CompType.UNSET);
        opts.INI_LoadSettings();
        return opts;
    }

    [Fact]
    public void OkKeepsTheEditedSettingsAndTheDialogShowsThemAgain()
    {
        EditSettings(form =>
        {
            Ui.Find<TextBox>(form, "txtNameObject").Text = "Part7";
            Ui.Find<TextBox>(form, "txtNameRobot").Text = "UR10";
            Ui.Find<TextBox>(form, "txtNameProgram").Text = "Main Prog";
            Ui.Find<NumericUpDown>(form, "numScale").Value = 2.5m;
            Ui.Find<NumericUpDown>(form, "numPort").Value = 20600;
            Ui.Find<ComboBox>(form, "cmbUpdate").SelectedIndex = 3;
            Ui.Find<NumericUpDown>(form, "numToleranceMM").Value = 0.5m;
            Ui.Click(form, "btnOK");
        });
        // The program name is written with its space turned into an underscore, so the raw file
        // text is checked here.
        Assert.Contains("NameProgram=Main_Prog", File.ReadAllText(IniPath));
        Options opts = Load();
        Assert.Equal("Part7", opts.NameObject);
        Assert.Equal("UR10", opts.NameRobot);
        Assert.Equal(2.5, opts.Scale);
        Assert.Equal(20600, opts.RDK_COM);
        Assert.Equal(StatusUpdate.UPDATE_GENERATE, opts.UpdateLevel);
        Assert.Equal(0.5, opts.ToleranceMM);

        string robot = null;
        // Reopening the dialog reads back the saved robot name, showing that the form fills its
        // fields from the stored settings.
        EditSettings(form =>
        {
            robot = Ui.Find<TextBox>(form, "txtNameRobot").Text;
            form.Close();
        });
        Assert.Equal("UR10", robot);
    }

    [Fact]
    public void ClosingTheWindowWritesNothing()
    {
        EditSettings(form =>
        {
            Ui.Find<TextBox>(form, "txtNameRobot").Text = "UR10";
            form.Close();
        });
        // Only OK writes, and the config folder is new for each test, so after closing the window
        // no INI file exists at all.
        Assert.False(File.Exists(IniPath));
    }

    [Fact]
    public void SetDefaultsThenOkSavesTheDefaults()
    {
        new Options(CompType.UNSET) { NameRobot = "UR10", Scale = 3, RDK_COM = 20600 }.INI_SaveSettings();
        EditSettings(form =>
        {
            Ui.Click(form, "btnDefaults");
            Ui.Click(form, "btnOK");
        });
        Options opts = Load();
        // The defaults are an empty robot name, scale 1.0 and port -1, replacing the UR10, 3 and
        // 20600 saved above.
        Assert.Equal("", opts.NameRobot);
        Assert.Equal(1.0, opts.Scale);
        Assert.Equal(-1, opts.RDK_COM);
    }

    [Fact]
    public void LoadingWithoutAFileReturnsFalseAndKeepsEveryField()
    {
        Options opts = new Options(CompType.UNSET) { NameRobot = "UR10", Scale = 3 };
        // With no file to read, the call returns false and neither the unit nor the Alt
        // alternative touches any field, so NameObject stays empty.
        Assert.False(opts.INI_LoadSettings("in", "Alt"));
        Assert.Equal("UR10", opts.NameRobot);
        Assert.Equal("", opts.NameObject);
        Assert.Equal(3, opts.Scale);
    }

    [Fact]
    public void AUnitMultipliesTheLoadedScale()
    {
        new Options(CompType.UNSET) { Scale = 2 }.INI_SaveSettings();
        Options opts = new Options(CompType.UNSET);
        opts.INI_LoadSettings("in");
        // A scale saved as 2 and loaded with unit "in" becomes 2 × 25.4 = 50.8; the stored value
        // itself is unchanged, since the plain reload below gives 2 again.
        Assert.Equal(50.8, opts.Scale, 9);
        opts.INI_LoadSettings();
        Assert.Equal(2, opts.Scale);
    }

    [Fact]
    public void TheNameAlternativeFillsOnlyAMissingName()
    {
        new Options(CompType.UNSET) { NameObject = "Stored" }.INI_SaveSettings();
        Options opts = new Options(CompType.UNSET);
        opts.INI_LoadSettings("", "Alt");
        Assert.Equal("Stored", opts.NameObject);

        new Options(CompType.UNSET).INI_SaveSettings();
        opts = new Options(CompType.UNSET);
        // With no stored name, an empty alternative yields SWPart, while the null alternative
        // below leaves the name empty.
        opts.INI_LoadSettings("", "");
        Assert.Equal("SWPart", opts.NameObject);
        opts = new Options(CompType.UNSET);
        opts.INI_LoadSettings("", null);
        Assert.Equal("", opts.NameObject);
    }

    [Fact]
    public void OnlyTrueReadsAsTrue()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(IniPath));
        // Only the exact lower-case "true" reads as true: "True" and "1" both give false.
        File.WriteAllText(IniPath, "[Plugin-SolidWorks]\nInvertNormals=True\nCurveZigZag=true\nMapTopAsZ=1\n");
        Options opts = new Options(CompType.UNSET);
        Assert.True(opts.INI_LoadSettings());
        Assert.False(opts.InvertNormals);
        Assert.True(opts.CurveZigZag);
        Assert.False(opts.MapTopAsZ);
    }

    [Fact]
    public void BlockCommandOptionsDisablesTheCheckBoxYetOkKeepsCreatePoints()
    {
        Options opts = new Options(CompType.TO_RDK);
        FormSettings form = new FormSettings(opts);
        form.BlockCommandOptions();
        form.Show();
        Assert.False(Ui.Find<CheckBox>(form, "chkLoadPoints").Enabled);
        // The field is cleared after the form is shown, yet OK still yields true, so the blocked
        // point option cannot be switched off.
        opts.CreatePoints = false;
        Ui.Click(form, "btnOK");
        Assert.True(opts.CreatePoints);
    }
}
