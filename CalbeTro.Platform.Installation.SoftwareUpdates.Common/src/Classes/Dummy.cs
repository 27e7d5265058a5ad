////////////////////////////////////////////////////////////////////////////////
//DUMMY - Dummy.cs
//
//The COM visible placeholder class.
////////////////////////////////////////////////////////////////////////////////
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common.Classes
{
    /// <summary>
    /// An empty public class that has only a parameterless constructor; ComVisible together with a
    /// fixed Guid gives it the same COM class identifier on every build, so registering the
    /// assembly yields one stable COM entry.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("CB297CFF-6EA4-4a90-8A9F-67BBFAC909E4")]
    public class Dummy
    {
        #region Constructor(s)
        public Dummy()
        {
        }
        #endregion
    }
}
