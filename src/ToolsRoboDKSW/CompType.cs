namespace ToolsRoboDKSW
{
    /// <summary>
    /// The kind of component an Options object belongs to. It decides whether points are created
    /// and which groups of the settings dialog are enabled.
    /// </summary>
    public enum CompType
    {
        UNSET,
        TO_RDK,
        FROM_CURVE,
        NO_SKETCH,
    }
}
