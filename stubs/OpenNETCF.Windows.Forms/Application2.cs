// Stand-in for OpenNETCF.Windows.Forms (not served by any package registry): the message-loop
// helpers and the delegate the terminal calls, carried out by System.Windows.Forms.
namespace OpenNETCF.Windows.Forms
{
    public delegate void MethodInvoker();

    public static class Application2
    {
        /// <summary>Processes the window messages waiting in the queue.</summary>
        public static void DoEvents()
        {
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Ends the message loops and closes the program's windows.</summary>
        public static void Exit()
        {
            System.Windows.Forms.Application.Exit();
        }
    }
}
