namespace GMStudio_Cleanup.My
{
    using System.ComponentModel;
    using System.Diagnostics;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
        [DebuggerHidden()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer() : base()
        {
        }
    }
}
