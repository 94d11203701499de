/*
 * Defines five named status values numbered 0 to 4.
 */
namespace ToolsRoboDKSW
{
    public enum StatusUpdate
    {
        /// <summary>
        /// Zero, so an uninitialized StatusUpdate equals this value.
        /// </summary>
        NO_UPDATE = 0,
        UPDATE = 1,
        UPDATE_SIMULATE = 2,
        UPDATE_GENERATE = 3,
        UPDATE_SEND = 4,
    }
}
