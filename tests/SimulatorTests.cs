/*
 * Checks how the settings and project-setup windows start RoboDK, attach to it and load stations
 * into it, judged by their status bar text and the lines captured in Output. Each test takes a
 * fresh port from NewPort so it never attaches to an instance another test started. Port 70000
 * lies above the highest TCP port, 65535, and is used to force a start failure. Station files are
 * small files written into the test's config folder, which is deleted when the test ends.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RoboDk.API;
using SwRoboDKCmd.Forms;
using ToolsRoboDKSW;
using Xunit;

public class SimulatorTests : TestBase
{
    string NewStation(string name)
    {
        string path = Path.Combine(ConfigDir, name);
        Directory.CreateDirectory(ConfigDir);
        File.WriteAllText(path, "station");
        return path;
    }

    static FormSettings ShowSettings(Options opts)
    {
        FormSettings form = new FormSettings(opts);
        form.Show();
        return form;
    }

    int TimesOpened()
    {
        // Counting the opens lets tests check that picking or loading the same station again does
        // not reopen it.
        return Regex.Matches(Output.ToString(), "RoboDK: opened ").Count;
    }

    [Fact]
    public void OpenRoboDKStartsThenAttachesAndSaysWhenItCannotStart()
    {
        FormSettings form = ShowSettings(new Options(CompType.UNSET) { RDK_COM = NewPort() });
        Ui.Click(form, "btnOpenRDK");
        Assert.StartsWith("RoboDK started. License: ", Ui.Status(form));
        Assert.Contains("with arguments \"" + CommonTools.RDK_ARG_SWTHEME + "\"", Output.ToString());
        // The second click on the same port finds the running instance and attaches to it instead
        // of starting another.
        Ui.Click(form, "btnOpenRDK");
        Assert.StartsWith("RoboDK is already running. License: ", Ui.Status(form));
        Ui.Find<NumericUpDown>(form, "numPort").Value = 70000;
        Ui.Click(form, "btnOpenRDK");
        Assert.Equal("Could not start RoboDK on port 70000", Ui.Status(form));
        form.Close();
    }

    [Fact]
    public void SetProjectOpensThePickedStationOnce()
    {
        int port = NewPort();
        string station = NewStation("cell.rdk");
        FormSettings form = ShowSettings(new Options(CompType.UNSET) { RDK_COM = port });
        Ui.PickFile(station);
        Ui.Click(form, "btnSetRDK");
        Assert.Equal(station, Ui.Find<TextBox>(form, "txtNameRDK").Text);
        // Asks RoboDK itself, on the same port, which station it has open, so the check does not
        // rest on the text box alone.
        Assert.Equal(station, new RoboDK("localhost", false, port, "", "").getParam("FILE_OPENSTATION"));
        Ui.PickFile(station);
        Ui.Click(form, "btnSetRDK");
        Assert.Equal(1, TimesOpened());

        Ui.Find<NumericUpDown>(form, "numPort").Value = 70000;
        Ui.PickFile(station);
        Ui.Click(form, "btnSetRDK");
        Assert.Equal("Problems starting RoboDK", Ui.Status(form));
        form.Close();
    }

    [Fact]
    public void LoadProjectReachesTheSettingsAfterOk()
    {
        Options opts = new Options(CompType.UNSET) { RDK_COM = NewPort() };
        string station = NewStation("cell.rdk");
        FormSettings form = ShowSettings(opts);
        string status = null;
        // Registered before clicking btnOpenFile because the setup window is modal: the click
        // returns only after this answer has closed it.
        Ui.WhenShown<FormSetupRoboDK>(setup =>
        {
            Ui.Find<TextBox>(setup, "txtNameRDK").Text = station;
            Ui.Click(setup, "btnLoad");
            status = Ui.Status(setup);
            setup.Close();
        });
        Ui.Click(form, "btnOpenFile");
        Assert.Equal("Project loaded: " + station, status);
        // Loading in the setup window leaves the options untouched; the project name reaches
        // opts.NameRDK only when the settings dialog is confirmed with OK.
        Assert.Equal("", opts.NameRDK);
        Ui.Click(form, "btnOK");
        Assert.Equal(station, opts.NameRDK);
    }

    [Fact]
    public void LoadProjectReportsFailuresAndKeepsTheProject()
    {
        Options opts = new Options(CompType.UNSET) { RDK_COM = 70000, NameRDK = "old.rdk" };
        FormSetupRoboDK setup = new FormSetupRoboDK(opts);
        setup.Show();
        Ui.Click(setup, "btnLoad");
        Assert.Equal("Could not start RoboDK on port 70000", Ui.Status(setup));
        // With a working port, loading old.rdk still fails because that file was never written,
        // and the previous project name is kept.
        opts.RDK_COM = NewPort();
        Ui.Click(setup, "btnLoad");
        Assert.Equal("Could not load old.rdk", Ui.Status(setup));
        Assert.Equal("old.rdk", opts.NameRDK);
        setup.Close();
    }

    [Fact]
    public void LoadProjectDoesNotReopenTheOpenStation()
    {
        Options opts = new Options(CompType.UNSET) { RDK_COM = NewPort(), NameRDK = NewStation("cell.rdk") };
        FormSetupRoboDK setup = new FormSetupRoboDK(opts);
        setup.Show();
        Ui.Click(setup, "btnLoad");
        Ui.Click(setup, "btnLoad");
        Assert.Equal(1, TimesOpened());
        Assert.Equal("Project loaded: " + opts.NameRDK, Ui.Status(setup));
        setup.Close();
    }
}
