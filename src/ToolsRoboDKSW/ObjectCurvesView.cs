namespace ToolsRoboDKSW
{
    /// <summary>
    /// Choices of "Display all object curves"; a value is the index of its item in the settings
    /// dialog, where FirstCurve is "Default".
    /// </summary>
    public enum ObjectCurvesView
    {
        FirstCurve = 0,
    }
}
