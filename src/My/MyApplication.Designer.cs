namespace GMStudio_Cleanup.My
{
    using System.Diagnostics;

    internal class MyApplication
    {
        [DebuggerHidden()]
        public MyApplication() : base()
        {
        }
    }
}
