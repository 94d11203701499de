// Stand-in for the RoboDK client (RoboDk.API): the robot simulator does not run here, so this
// keeps one running station per port inside this process, for its whole life, and prints one
// line for each thing the simulator is asked to do, closing a connection included.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace RoboDk.API
{
    /// <summary>
    /// An item that a file added to the station.
    /// </summary>
    public class Item
    {
    }

    public class RoboDK
    {
        const int DEFAULT_PORT = 20500;

        /// <summary>
        /// Path of the station file open in the simulator on each port ("" where none is).
        /// </summary>
        static readonly Dictionary<int, string> stations = new Dictionary<int, string>();

        readonly int port;

        /// <summary>
        /// Set once Disconnect has closed this connection.
        /// </summary>
        bool closed;

        /// <summary>
        /// The simulator's process where this connection started it; null where it attached to a
        /// running one.
        /// </summary>
        public Process PROCESS;

        /// <summary>
        /// Starts the simulator on com_port (-1 for the default port), or attaches to the one
        /// running there. A port outside 1..65535 can't be reached.
        /// </summary>
        public RoboDK(string robodk_ip, bool start_hidden, int com_port, string args, string path)
        {
            port = com_port == -1 ? DEFAULT_PORT : com_port;
            if (!Connected())
            {
                Console.WriteLine("RoboDK: can't start on port " + port);
            }
            else if (stations.ContainsKey(port))
            {
                Console.WriteLine("RoboDK: attached to " + robodk_ip + ":" + port);
            }
            else
            {
                stations[port] = "";
                PROCESS = Process.GetCurrentProcess();
                Console.WriteLine("RoboDK: started on " + robodk_ip + ":" + port + " with arguments \"" + args + "\"");
            }
        }

        public bool Connected()
        {
            return !closed && port >= 1 && port <= 65535;
        }

        /// <summary>
        /// Closes this connection; the simulator and its station go on running.
        /// </summary>
        public void Disconnect()
        {
            closed = true;
            Console.WriteLine("RoboDK: disconnected from port " + port);
        }

        /// <summary>
        /// FILE_OPENSTATION gives the open station's path; other parameters are not set ("").
        /// </summary>
        public string getParam(string param)
        {
            return param == "FILE_OPENSTATION" ? stations[port] : "";
        }

        /// <summary>
        /// Opens a file that exists (an .rdk file becomes the open station); null for one that
        /// doesn't.
        /// </summary>
        public Item AddFile(string filename, Item parent)
        {
            if (!File.Exists(filename))
            {
                Console.WriteLine("RoboDK: no file " + filename);
                return null;
            }
            if (Path.GetExtension(filename).ToLowerInvariant() == ".rdk")
                stations[port] = filename;
            Console.WriteLine("RoboDK: opened " + filename);
            return new Item();
        }

        public void ShowRoboDK()
        {
            Console.WriteLine("RoboDK: shown");
        }

        public string License()
        {
            return "none (no licence is held)";
        }
    }
}
