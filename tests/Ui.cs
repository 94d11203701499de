using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Gives each test a config folder of its own (XDG_CONFIG_HOME, where Options keeps its INI
/// file) and records what the stand-ins print.
/// </summary>
public abstract class TestBase : IDisposable
{
    static int lastPort = 30000;
    readonly TextWriter console = Console.Out;
    protected readonly string ConfigDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    protected readonly StringWriter Output = new StringWriter();

    protected TestBase()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigDir);
        Console.SetOut(Output);
    }

    protected string IniPath
    {
        get { return Path.Combine(ConfigDir, "AltaVo", "Plugin-SolidWorks.ini"); }
    }

    /// <summary>
    /// A port that no other test has started the simulator on.
    /// </summary>
    protected static int NewPort()
    {
        return ++lastPort;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(ConfigDir))
            Directory.Delete(ConfigDir, true);
    }
}

/// <summary>
/// Acts on windows as a user would: finds controls by name, clicks buttons, answers the next
/// modal window once it shows.
/// </summary>
static class Ui
{
    public static T Find<T>(Control form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    public static void Click(Control form, string name)
    {
        Find<Button>(form, name).PerformClick();
    }

    public static string Status(Form form)
    {
        return Find<StatusStrip>(form, "menuBar").Items["menuBarStrip"].Text;
    }

    /// <summary>
    /// Runs answer on the next window of type T once its message loop is idle.
    /// </summary>
    public static void WhenShown<T>(Action<T> answer) where T : Form
    {
        WhenShown(typeof(T), form => answer((T)form));
    }

    /// <summary>
    /// Answers the next file dialog by typing path as its file name and pressing Open.
    /// </summary>
    public static void PickFile(string path)
    {
        const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        WhenShown(typeof(CommonDialog).GetNestedType("DialogForm", hidden), form =>
        {
            object dialog = form.GetType().GetField("owner", hidden).GetValue(form);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", hidden).GetValue(dialog)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", hidden).GetValue(dialog)).PerformClick();
        });
    }

    static void WhenShown(Type type, Action<Form> answer)
    {
        EventHandler onIdle = null;
        onIdle = delegate
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType() == type && f.Visible);
            if (form == null)
                return;
            Application.Idle -= onIdle;
            answer(form);
        };
        Application.Idle += onIdle;
    }
}
