using SolidWorks.Interop.swpublished;

namespace SwRoboDKCmd
{
    /// <summary>
    /// Callback object of the add-in's PropertyManager page, handed to SolidWorks when the page
    /// is created.
    /// </summary>
    public class PMPHandler : IPropertyManagerPage2Handler9
    {
        public PMPHandler(SwAddin addin)
        {
        }
    }
}
