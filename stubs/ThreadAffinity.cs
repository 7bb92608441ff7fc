// Stand-in for the console's Thread.SetProcessorAffinity (hardware thread choice): does nothing.
namespace System.Threading
{
    public static class ThreadAffinity
    {
        public static void SetProcessorAffinity(this Thread thread, params int[] hardwareThreads)
        {
        }
    }
}
