using RoboDk.API;

namespace ToolsRoboDKSW
{
    public static class CommonTools
    {
        /// <summary>
        /// Startup argument that asks RoboDK for the SolidWorks theme (mouse and background).
        /// </summary>
        public const string RDK_ARG_SWTHEME = "/SOLIDWORKS_THEME";

        /// <summary>
        /// Starts RoboDK on this machine with the options' port and startup arguments, or attaches
        /// to the instance already running on that port. On failure it closes the connection, fills
        /// msg and returns null.
        /// percent tells how far it got: 0 before asking, 50 once asked, 100 when connected.
        /// </summary>
        public static RoboDK new_RoboDK(Options opts, ref double percent, ref string msg)
        {
            percent = 0.0;
            string args = opts.RDK_ARGS;
            if (opts.RDK_SWDefaults)
                args = (args + " " + RDK_ARG_SWTHEME).Trim();
            RoboDK RDK = new RoboDK("localhost", false, opts.RDK_COM, args, "");
            percent = 50.0;
            if (!RDK.Connected())
            {
                msg = "Could not start RoboDK on port " + opts.RDK_COM;
                RDK.Disconnect();
                return null;
            }
            percent = 100.0;
            return RDK;
        }
    }
}
